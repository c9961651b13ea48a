// Project class (written from its callers SGamePlayer and the sibling attack state controllers): the skill attack state of a fighter.
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// Skill keys 1 to 8 start the skill at that index of the data mediator's skill list; a
    /// SkillAttackParams activation names the skill itself. A skill does not chain into the next
    /// one.
    /// </summary>
    public class SkillAttackStateController : BaseAttackStateController
    {
        public static readonly int[] SkillKeys = new int[]
        {
            PlayerControlKeyCodeDefine.SKILL_01,
            PlayerControlKeyCodeDefine.SKILL_02,
            PlayerControlKeyCodeDefine.SKILL_03,
            PlayerControlKeyCodeDefine.SKILL_04,
            PlayerControlKeyCodeDefine.SKILL_05,
            PlayerControlKeyCodeDefine.SKILL_06,
            PlayerControlKeyCodeDefine.SKILL_07,
            PlayerControlKeyCodeDefine.SKILL_08,
        };

        public SkillAttackStateController() : this(PlayerStateDefine.SKILLS)
        {
        }

        protected SkillAttackStateController(uint stateID) : base(stateID)
        {
            m_behaviors.Add(PlayerBehaviorDefine.SKILL01);
            m_behaviors.Add(PlayerBehaviorDefine.SKILL02);
            m_behaviors.Add(PlayerBehaviorDefine.SKILL03);
            m_behaviors.Add(PlayerBehaviorDefine.SKILL04);
            m_behaviors.Add(PlayerBehaviorDefine.SKILL05);
            m_behaviors.Add(PlayerBehaviorDefine.SKILL06);
            m_behaviors.Add(PlayerBehaviorDefine.SKILL07);
            m_behaviors.Add(PlayerBehaviorDefine.SKILL08);
            m_behaviors.Add(PlayerBehaviorDefine.SKILL09);
            m_behaviors.Add(PlayerBehaviorDefine.SKILL10);
        }

        protected virtual List<int> getSkillList()
        {
            return ((PlayerDataMediator)m_activityDataMediator).getSkillAttackList();
        }

        protected override int getAttackSkillIDByIndex(int index)
        {
            List<int> skills = getSkillList();
            if (skills != null && index >= 0 && index < skills.Count)
            {
                return skills[index];
            }
            return -1;
        }

        protected override int getAttackListLength()
        {
            List<int> skills = getSkillList();
            return skills != null ? skills.Count : 0;
        }

        protected override bool tryDoNextAttack()
        {
            m_needDoNextAttack = false;
            return false;
        }

        protected override void processKeyStateEventInner(IActivityKeyStateObjectManager activityKeyStateObjectManager)
        {
            processKeyStateInner(activityKeyStateObjectManager);
            if (isMyState())
            {
                return;
            }
            int count = getAttackListLength();
            for (int i = 0; i < SkillKeys.Length && i < count; i++)
            {
                if (activityKeyStateObjectManager.isKeyPressed(SkillKeys[i]))
                {
                    // The receiver starts the skill's cooldown and takes its MP; a skill it refuses does not start.
                    if (m_skillAttackReceiver != null && !m_skillAttackReceiver.canReleaseSkillAttack(getAttackSkillIDByIndex(i)))
                    {
                        return;
                    }
                    m_currentAttackIndex = i;
                    activeImmediately();
                    return;
                }
            }
        }
    }
}
