/// <summary>
/// Callback pair around one behavior; each call gets the player and its DoBehaviorParams.
/// </summary>
public interface IPlayerDoBehaviorEventListener
{
    void onPlayerDoBehaviorStart(IPlayer player, DoBehaviorParams behaviorParam);
    void onPlayerDoBehaviorEnd(IPlayer player, DoBehaviorParams behaviorParam);
}
