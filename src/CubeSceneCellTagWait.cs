/// <summary>
/// A wait tag whose time is parsed by create. clone copies the time and the priority.
/// </summary>
public class CubeSceneCellTagWait : CubeSceneCellTag
{
    public float time = 0;

    public override CubeSceneCellTag clone()
    {
        CubeSceneCellTagWait tag = new CubeSceneCellTagWait();
        tag.time = time;
        tag.priority = priority;
        return tag;
    }
}
