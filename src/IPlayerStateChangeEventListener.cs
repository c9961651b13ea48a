/// <summary>
/// Callbacks on a character's state: general change, behavior start and end with DoBehaviorParams,
/// logical invisibility, carrier gears and gear cooldown (time left and total), battle buffs
/// starting, executing or ending, and buff libraries activating, deactivating or cooling down.
/// </summary>
public interface IPlayerStateChangeEventListener
{
    void onStateChange();
    void onStateDoBehaviorStart(DoBehaviorParams newBehaviorParam);
    void onStateDoBehaviorEnd(DoBehaviorParams oldBehaviorParam);
    void onInvisibleInLogicChanged(bool value);
    void onCarrierGearsChanged(int gears);
    void onCarrierAccGearsCDChanged(float cdLeft, float cdTotal);
    void onBattleBuffStart(BattleBuffData buffData);
    void onBattleBuffExecute(BattleBuffData buffData);
    void onBattleBuffEnd(BattleBuffData buffData);

    void onBattleBuffLibraryActive(BattleBuffDataLibrary buffLib);
    void onBattleBuffLibraryDeactive(BattleBuffDataLibrary buffLib);
    void onBattleBuffLibraryCD(BattleBuffDataLibrary buffLib);
}
