// Project class (written from its caller BattleMediator): the kinds of simulated-player challenge (the type ConfigDataManagerCenter.getSimNpcConfig takes).
namespace CyviDor
{
    /// <summary>
    /// getSimNpcConfig reads type 0 from table 119, 1 from table 120 and 2 from table 267.
    /// </summary>
    public class BattleChallengeType
    {
        public const int PK_MATCH = 0;
        public const int EXPEDITION = 1;
        public const int PK_SCORE = 2;
    }
}
