/// <summary>
/// A Wait or Continue result enum, and an interface notified on block and unblock.
/// </summary>
public enum UIResult : int
{
    Wait = 0,
    Continue,
};

public interface IUIBlock
{
    void onBlock();
    void onUnBlock();
}
