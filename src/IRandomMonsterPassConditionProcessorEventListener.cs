/// <summary>
/// Callbacks for a random-monster copy: one when its boss appears, one on death.
/// </summary>
public interface IRandomMonsterPassConditionProcessorEventListener
{
    void onRandomMonsterCopyBossShow(IPlayer player);
    void onRandomMonsterDead();
}
