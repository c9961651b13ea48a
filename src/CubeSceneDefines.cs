/// <summary>
/// Holds the CellType enum. CubeSceneCell.type defaults to Move.
/// </summary>
public class CubeSceneDefines
{
    //cell类型定义
    public enum CellType
    {
        Move,
        Block,
        Dynamic,
        Danger,
        Trigger,
        Max
    }
}
