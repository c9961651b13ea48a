// Game class missing from the sources: tweener queue ids of the battle window (BattlePF).
namespace CyviDor
{
    public class BattleViewUITweenEventListener
    {
        public const int USE_MAGIC_INCOPY_START = 20;

        public const int USE_MAGIC_INCOPY_END = 21;

        public const int START_USE_MAGIC_INCOPY = 22;

        public const int END_USE_MAGIC_INCOPY = 23;

        public const int SHOW_BAT_BOSS_HPBAR = 24;
    }
}
