/// <summary>
/// Callback that receives the new control mode as an integer.
/// </summary>
public interface IPlayerControlModeChangeEventListener
{
    void onPlayControlModeChange(int mode);
}
