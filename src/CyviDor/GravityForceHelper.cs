/*
 * Force helper whose acceleration is always ActivityCommonSetting.ms_g().
 */
namespace CyviDor
{
	public class GravityForceHelper : AForceHelper
	{
		public GravityForceHelper() : base()
		{
		}
		
		protected override double getA()
		{
			return ActivityCommonSetting.ms_g();
		}
	}
}
