// Project enum (written from its caller PlayerDataMediator): scene types (getSceneType) that BaseCopyConfigData does not name.
namespace CyviDor
{
    /// <summary>
    /// Follows the scene types the files name elsewhere (BaseCopyConfigData up to 11, CommonHead 12
    /// and 13, TerrainApplicationController 14 to 16).
    /// </summary>
    public enum ESceneTypeDefine
    {
        TYPE_SPACE = 17,
    }
}
