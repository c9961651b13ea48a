/*
 * Runs a stand-alone monster AI with its own idle, run and attack states, ticked in LateUpdate
 * once StartAI sets the flag. The hero is taken lazily from the player controller. Within 20 units
 * the monster chases it; otherwise the monster may wander every 10 seconds. The run state watches
 * the distance to m_dest_pos to switch to idle or attack, and the attack state hits with skill 101
 * in range or heads back to m_orgin_pos when the hero is idle or far.
 */
using System;
using UnityEngine;

namespace CyviDor
{
    public class SimpleMonsterAI : AIBase
    {
        public const int STATE_IDLE = 0;
        public const int STATE_RUN = 1;
        public const int STATE_ATTACK = 2;
        public const int STATE_DONOTHING = 3;//停止动作

        public const int AI_THINK_TIME = 10;
        public const int AI_ATTACK_DISTANCE = 1;
        public const int AI_CHASE_DISTANCE = 20;

        /// <summary>
        /// nNowState, m_hero and m_self hide the same-named AIBase members, so base-class code
        /// keeps reading its own copies rather than these.
        /// </summary>
        private int nNowState = STATE_IDLE;
        public IPlayer m_hero = null;
        private float nLastThinkTime = 0f;
        public IPlayer m_self;
        private Vector3 m_orgin_pos;//出生点
        private bool m_wandering = false;
        private Vector3 m_dest_pos;//AI寻路的目的点   
        private bool m_start_ai=false;
        public SimpleMonsterAI()
            : base()
        { }

        void Start()
        {
            nNowState = 0;
            m_start_ai = false;
            // m_orgin_pos starts at the spawn position; each wander later moves it to where that
            // wander began.
            m_orgin_pos = this.transform.position;
        }

        public void SetIPlayer(IPlayer ip)
        {
            m_self = ip;
        }

        public override void StartAI()
        {
            m_start_ai = true;
        }
        public override void StopAI()
        {
            m_start_ai = false;
        }

        public void DoAI()
        {
            if (m_hero == null)
            {
                // The hero is fetched once and kept; the handlers below dereference it without a
                // null check.
                m_hero = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
            }

            switch (nNowState)
            {
                case STATE_IDLE:
                    HandleIdleState();
                    break;
                case STATE_RUN:
                    HandleRunState();
                    break;
                case STATE_ATTACK:
                    HandleAttackState();
                    break;
                case STATE_DONOTHING:
                    break;
                default:
                    break;
            }
        }

        void LateUpdate()
        {
            if (m_start_ai)
            {
                DoAI();
            }
        }

        private void HandleIdleState()
        {
            float now = Time.time;
            Transform herotransform = m_hero.getVisualObject().transform;
            // The distance is truncated to an int before comparing, so 19.9 becomes 19 and the
            // monster still chases.
            int length = (int)Vector3.Distance(this.transform.position, herotransform.position);
            if (length < AI_CHASE_DISTANCE) //一定距离，追赶主人
            {
                ChaseHero();
            }
            else if (nLastThinkTime + AI_THINK_TIME < now) //待机太久，思考下
            {
                nLastThinkTime = now;
                // Integer Range(0, 101) yields 0 to 100: 0-29 stays idle, 30-59 wanders, and
                // 60-100 does nothing until the next think.
                int action = UnityEngine.Random.Range(0, 101); // 0 ~ 100
                if (action < 30) //30%概率保持IDLE状态，休息
                {

                }
                else if (action < 60)//30%概率 随机移动
                {
                    // Integer Range(1, 4) yields 1 to 3, so the wander point lies 1 to 3 units in
                    // the positive x and z directions, at y 0.
                    float x = this.transform.position.x + UnityEngine.Random.Range(1, 4);
                    float z = this.transform.position.z + UnityEngine.Random.Range(1, 4);
                    m_orgin_pos = this.transform.position;
                    MoveAction moveaction = new MoveAction();
                    moveaction.moveState = (uint)ActivityStateDefine.STATE_RUN;
                    moveaction.origin = this.transform.position;
                    moveaction.dest.x = x;
                    moveaction.dest.y = 0;
                    moveaction.dest.z = z;
                    m_wandering = true;
                    moveaction.timeDelay = 0;
                    moveaction.needBounce = false;
                    moveaction.used = false;
                    nNowState = 1;
                    m_dest_pos = moveaction.dest;
                    m_self.getFighter().doAction(moveaction);
                }
            }
        }

        private void HandleRunState()
        {
            Transform herotransform = m_hero.getVisualObject().transform;
            // Truncation makes any distance under 1 count as 0 and end the run in idle. Distances
            // from 1 up to under 2, such as 1.7, count as 1, so the monster stops and switches to
            // attack.
            int length = (int)Vector3.Distance(this.transform.position, m_dest_pos);
            if (length == 0)
            {
                nNowState = STATE_IDLE;
                nLastThinkTime = Time.time;
            }

            else if (length <= AI_ATTACK_DISTANCE) //到达目的地
            {
                DoStop(this.transform.position.x, 0, this.transform.position.z);
                nNowState = STATE_ATTACK;
            }
            else if (!m_wandering && Vector3.Distance(this.transform.position,herotransform.position) >= AI_CHASE_DISTANCE)
            {
                MoveAction moveaction = new MoveAction();
                moveaction.moveState = (uint)ActivityStateDefine.STATE_RUN;
                moveaction.origin = this.transform.position;
                moveaction.dest = m_orgin_pos;
                moveaction.timeDelay = 0;
                moveaction.needBounce = false;
                moveaction.used = false;
                nNowState = STATE_RUN;
                m_dest_pos = moveaction.dest;
                m_self.getFighter().doAction(moveaction);
            }
        }

        private void DoStop(float x, float y, float z)
        {
            // m_destX and m_destY take x and z truncated to int; the y argument is not read.
            StopAction stopaction = new StopAction(-1, -1, -1);
            stopaction.m_destX = (int)x;
            stopaction.m_destY = (int)z;
            m_self.getFighter().doAction(stopaction);
        }

        private void HandleAttackState()
        {
            //攻击逻辑
            Transform herotransform = m_hero.getVisualObject().transform;
            uint state = m_hero.getFighter().getState();
            // A hero in the IDLE state makes the monster give up and run back to its return point.
            if (state == PlayerStateDefine.IDLE)
            {
                MoveAction moveaction = new MoveAction();
                moveaction.moveState = (uint)ActivityStateDefine.STATE_RUN;
                moveaction.origin = this.transform.position;
                moveaction.dest = m_orgin_pos;
                moveaction.timeDelay = 0;
                moveaction.needBounce = false;
                moveaction.used = false;
                nNowState = 1;
                m_dest_pos = moveaction.dest;
                m_self.getFighter().doAction(moveaction);
            }
            else
            {
                int length = (int)Vector3.Distance(this.transform.position, herotransform.position);
                // Attacks with skill 101, facing the hero, on each tick the hero is within range
                // and alive; at zero HP the monster stops and idles.
                if (length <= AI_ATTACK_DISTANCE) //主人的攻击距离之内
                {
                    if (m_hero.getFighter().getPlayerData().getCurrentHP() <= 0)
                    {
                        DoStop(this.transform.position.x, this.transform.position.y, this.transform.position.z);
                        nNowState = STATE_IDLE;

                    }
                    else
                    {

                        AttackAction atkaction = new AttackAction();
                        atkaction.setAttackType((uint)PlayerStateDefine.COMMON_ATTACK);
                        atkaction.m_skillIDList = new System.Collections.Generic.List<int>();
                        atkaction.m_skillIDList.Add(101);
                        atkaction.faceTarget = m_hero.getFighter();
                        m_self.getFighter().doAction(atkaction);
                    }
                }
                else if (length >= AI_CHASE_DISTANCE)
                {
                    // At 20 or more units the monster heads home; below 20 it keeps chasing.
                    MoveAction moveaction = new MoveAction();
                    moveaction.moveState = (uint)ActivityStateDefine.STATE_RUN;
                    moveaction.origin = this.transform.position;
                    moveaction.dest = m_orgin_pos;
                    moveaction.timeDelay = 0;
                    moveaction.needBounce = false;
                    moveaction.used = false;
                    nNowState = 1;
                    m_dest_pos = moveaction.dest;
                    m_self.getFighter().doAction(moveaction);
                }
                else if (length < AI_CHASE_DISTANCE) //一定距离，追赶主人
                {
                    ChaseHero();
                }
                else
                {
                    nNowState = STATE_IDLE;
                }
            }
        }

        private void ChaseHero()
        {
            Transform herotransform = m_hero.getVisualObject().transform;
            MoveAction moveaction = new MoveAction();
            moveaction.moveState = (uint)ActivityStateDefine.STATE_RUN;
            moveaction.origin = this.transform.position;
            moveaction.dest = herotransform.position;
            // The target point is offset by 1 on x and z from the hero's position.
            moveaction.dest.x++;
            moveaction.dest.z++;
            moveaction.timeDelay = 0;
            moveaction.needBounce = false;
            moveaction.used = false;
            nNowState = 1;
            m_dest_pos = moveaction.dest;
            m_wandering = false;
            // Unlike the other moves, this one goes through gotoPosition on m_self. It also clears
            // m_wandering, so the run state may send the monster home when the hero is far.
            m_self.gotoPosition(moveaction.dest, null);
        }

    }
}
