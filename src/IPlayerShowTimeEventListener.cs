/// <summary>
/// Listener passed to IPlayer.showTime and showTimeWith; it is given the player that finished.
/// </summary>
public interface IPlayerShowTimeEventListener
{
    void onPlayerShowTimeComplete(IPlayer player);
}
