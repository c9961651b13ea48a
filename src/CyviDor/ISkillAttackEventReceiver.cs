namespace CyviDor
{
    public interface ISkillAttackEventReceiver
    {
        //start attack skill
        void onStartSkillAttack(int skillID);
        /// <summary>
        /// Each canRelease check runs before its start call, and a false result stops the skill.
        /// The checks are split by skill category.
        /// </summary>
        bool canReleaseSkillAttack(int skillID);

        bool canReleaseUniqueSkillAttack(int skillID);

        bool canReleaseCallSkillAttack(int skillID);

        bool canReleaseMagicSkillAttack(int skillID);

        bool canReleaseDodgeSkillAttack(int skillID);

        //unique skill event
        void onStartUniqueSkillAttack(int skillID);

        //unique skill event with section support
        void onStartUniqueSkillAttackWithSection(int section, int state, object param = null);
    }
}
