/// <summary>
/// Minimal contract with a single close call and nothing else.
/// </summary>
public interface IUIAnimationAssist
{
    void close();
}
