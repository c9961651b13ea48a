// Project class (written from its caller STerrainItemProcessor): scene types (getSceneType) of the login city and the skill demo scene, where players are kept hidden.
namespace CyviDor
{
	/// <summary>
	/// Follows the scene types the files name elsewhere (BaseCopyConfigData up to 16, ESceneTypeDefine 17,
	/// MapDefineConst 18 and 19).
	/// </summary>
	public class SceneData
	{
		public const int SCENE_TYPE_LOGINCITY = 20;
		public const int SCENE_TYPE_SKILLDEMO = 21;
	}
}
