/*
 * Provides a lightweight component AI that stays disabled until StartAI. Then, each LateUpdate, it
 * finds its fighter through the RoleSpriteConfig on the same object, pushes the public target into
 * that fighter's role data and runs subclass behaviour. MiniAttackAI builds on it by issuing an
 * attack with its skill list every attackInterval seconds, with at most one attack in flight.
 */
using UnityEngine;

namespace CyviDor
{
    public class MiniAI : MonoBehaviour,IAIBase
    {

        IPlayer m_miniPlayer = null;
        public int target = -1;

        void Awake()
        {
            // Disabling the component stops LateUpdate until StartAI enables it.
            enabled = false;
        }

        void LateUpdate()
        {
            doGetMiniPlayer();
            doUpdateTargetPlayer();
            onUpdateAIBehavior(Time.deltaTime);
        }

        protected virtual void onUpdateAIBehavior(float deltaTime) { }

        protected void doGetMiniPlayer()
        {
            // The lookup repeats each frame until a player is found, and the result is then
            // cached.
            if (m_miniPlayer == null)
            {
                global::RoleSpriteConfig player = gameObject.GetComponent<global::RoleSpriteConfig>();
                if (player != null)
                {
                    m_miniPlayer = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(player.uniqueID);
                }
            }
        }

        protected void doUpdateTargetPlayer()
        {
            if (m_miniPlayer != null)
            {
                m_miniPlayer.getRoleData().setMainAttackTarget(target);
            }
        }

        protected bool doAction(BaseFightAction action)
        {
            if (m_miniPlayer != null)
            {
                m_miniPlayer.getFighter().doAction(action);
                return true;
            }
            return false;
        }

        public void StartAI()
        {
            enabled = true;
        }

        public void StopAI()
        {
            enabled = false;
        }

        public void ResetAI()
        {
        }

        public void ResetAIState()
        {
        }
    }

    public class MiniAttackAI : MiniAI , IFightActionEventListener
    {
        public float attackInterval = 0;
        float m_attackWait = 0;
        bool m_attacking = false;

        public System.Collections.Generic.List<int> skillList = new System.Collections.Generic.List<int>();

        protected override void onUpdateAIBehavior(float deltaTime)
        {
            base.onUpdateAIBehavior(deltaTime);

            // With attackInterval 2, the first frame attacks and later frames count the 2 seconds
            // down. When the wait reaches zero or less it is reset and an attack is tried, which
            // is dropped if one is still running.
            if (m_attackWait <= 0)
            {
                m_attackWait = attackInterval;
                doAttack();
            }
            else
            {
                m_attackWait -= deltaTime;
            }
        }

        protected void doAttack()
        {
            if (m_attacking) { return; }

            m_attacking = true;
            AttackAction atkAction = new AttackAction();
            atkAction.m_skillIDList = skillList;
            atkAction.setActionEventListener(this);
            if (!doAction(atkAction))
            {
                // Clears the flag when there is no player, so later ticks can retry.
                m_attacking = false;
            }
        }

        public void onActionCompleted(IFightPlayer player, IFightAction action = null)
        {
            m_attacking = false;
        }
    }
}
