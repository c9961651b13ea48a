// Project enum (written from its caller DayEnergyItemWrapper): const-table row ids (read with getConstConfig) that ConstConfigData does not name.
namespace CyviDor
{
	/// <summary>
	/// Follows the row ids of ConstConfigData (up to 172).
	/// </summary>
	public enum ConstData
	{
		GANG_MY_DAILY_AWARD = 173,
	}
}
