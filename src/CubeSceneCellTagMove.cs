/// <summary>
/// A move tag that CubeSceneCellTag.create builds from text codes: direction 1–4, judge type ±1 or
/// ±2, a distance, key type 1–2 and a stop flag. clone copies all of these together with priority.
/// </summary>
public class CubeSceneCellTagMove : CubeSceneCellTag
{
    public int moveDir = 0;
    public int judgeType = 0;
    public float judgeDist = 0;
    public int keyType = 0;
    public bool stopOnEnd = false;


    public override CubeSceneCellTag clone()
    {
        CubeSceneCellTagMove tag = new CubeSceneCellTagMove();
        tag.moveDir = moveDir;
        tag.judgeType = judgeType;
        tag.judgeDist = judgeDist;
        tag.keyType = keyType;
        tag.stopOnEnd = stopOnEnd;
        tag.priority = priority;
        return tag;
    }
}
