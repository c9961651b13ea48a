// Project class (written from its caller PlayerWithTerrainMediator): entry point of the PK match copy, used as the building part of the saved scene position.
namespace CyviDor
{
	public class EntryPointConfigData
	{
		/// <summary>
		/// 0 like the building type loadScenePosition reads by default, so the position saved on entering
		/// the PK match copy is found again on the way back.
		/// </summary>
		public const int PK_MATCH_COPY_PART_ID = 0;
	}
}
