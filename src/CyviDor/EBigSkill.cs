// Project class (written from its caller BigSkillAttackStateController): the sections and steps of a big skill passed to ISkillAttackEventReceiver.onStartUniqueSkillAttackWithSection.
namespace CyviDor
{
    /// <summary>
    /// Values as SGamePlayer.onStartUniqueSkillAttackWithSection reads them: section 1 (change in
    /// or out, steps 0 and 1), section 2 (attack, steps 0 to 2) and section -1 (end).
    /// </summary>
    public class EBigSkill
    {
        public const int EBS_NONE = -1;
        public const int EBS_CHANGEINOUT = 1;
        public const int EBS_ATTACK = 2;

        public const int EBSS_TRIKEIN = 0;
        public const int EBSS_TRIKEOUT = 1;

        public const int EBSS_ATTACK_INIT = 0;
        public const int EBSS_ATTACK_START = 1;
        public const int EBSS_AFTER_ATTACK = 2;

        public const int EBSS_ATTACK_END = 0;
    }
}
