// Project class (written from its caller ControlPanelView): scene types (getSceneType) of the question scenes, which count as city scenes.
namespace CyviDor
{
	/// <summary>
	/// Follows the scene types the files name elsewhere (BaseCopyConfigData up to 16, ESceneTypeDefine 17).
	/// </summary>
	public class MapDefineConst
	{
		public const int TYPE_QUESTION = 18;
		public const int TYPE_QUESTIONCITY = 19;
	}
}
