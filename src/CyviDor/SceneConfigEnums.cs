/*
 * Holds only nested enums for scene setup, such as AI aiming, camera actions and locks, triggers,
 * audio, achievements and facing, and nothing in this file reads them. Members without an explicit
 * value are numbered from 0 in declaration order, so the first member of each enum is also its
 * default value.
 */
using System;

namespace CyviDor
{
    public class SceneConfigEnums
    {
        /// <summary>
        /// None is 0, so an unset field of this type reads as None, and Direction is 4.
        /// </summary>
        public enum AITriggerAimType
        {
            None,
            Target,
            TargetAlways,
            Point,
            Direction
        }

        /// <summary>
        /// Ids are consecutive, starting at 0xc350 (50000). NONE is 0, so the values in between are
        /// unused.
        /// </summary>
        public enum AchievementIDs
        {
            NONE,
            SeaBorder = 0xc350,
            FirstSkill = 0xc351,
            FallDown = 0xc352,
            WoodenSpikeTrap = 0xc353,
            AirPlace = 0xc354,
            BeFrozonByWitch = 0xc355,
            BeHurtByBat = 0xc356,
            AlmostDead = 0xc357,
            SecretComb = 0xc358
        }

        /// <summary>
        /// This enum has no None member, so an unset value reads as Jump (0). Normal is the last
        /// member, at 5.
        /// </summary>
        public enum ActionTriggerType
        {
            Jump,
            Climb,
            Fall,
            Move,
            Custom,
            Normal
        }

        public enum AgentState
        {
            Default,
            Freeze,
            Deactivate,
            Close
        }

        public enum AudioCtrlType
        {
            None,
            Play,
            Stop
        }

        public enum BgmCtrlType
        {
            None,
            Play,
            PlayRecord,
            StopThis,
            StopThisRecover,
            StopAll,
            StopAllRecover,
            StopBGMOnly
        }

        /// <summary>
        /// These are bit flags that can be combined. For example, Move | Shake is 3.
        /// </summary>
        public enum CameraActionType
        {
            /// <summary>
            /// None is zero, so a bitwise AND with it is always zero and cannot be used to test for
            /// the flag the way Move, Shake and Blur can.
            /// </summary>
            None = 0x0,
            Move = 0x1,
            Shake = 0x2,
            Blur = 0x4
        }

        /// <summary>
        /// These are bit flags. For example, PositionX | RotationY is 0x84.
        /// </summary>
        public enum CameraLockType
        {
            None = 0x0,
            All = 0x1,
            /// <summary>
            /// PositionAll is its own bit, not the union of the axis flags. PositionX | PositionY |
            /// PositionZ is 0x1C, which is different from 0x2.
            /// </summary>
            PositionAll = 0x2,
            PositionX = 0x4,
            PositionY = 0x8,
            PositionZ = 0x10,
            /// <summary>
            /// RotationAll is likewise a separate bit. The three rotation axis flags combined give
            /// 0x1C0, not 0x20.
            /// </summary>
            RotationAll = 0x20,
            RotationX = 0x40,
            RotationY = 0x80,
            RotationZ = 0x100
        }

        public enum CameraTriggerCondition
        {
            Common
        }

        public enum CameraTriggerState
        {
            None,
            Reset,
            ReplaceAll,
            ReplaceRotation
        }

        public enum CollisionType
        {
            Hit,
            HitCenterPoint,
            HitCenterLine
        }

        public enum DynamicGroupType
        {
            None,
            SelfFriend,
            SelfEnemy
        }

        public enum ObjectAnimationSequence
        {
            Order,
            OrderReverse,
            Abreast
        }

        public enum ObjectDamageType
        {
            None,
            Value,
            Percent
        }

        public enum ObjectTriggerRange
        {
            None,
            WhoTriggered,
            EveryoneClose,
            GroupMember
        }

        public enum ObjectTriggerType
        {
            None,
            Animation
        }

        /// <summary>
        /// None comes last here, at 3, so the default value is Transport (0) rather than None.
        /// </summary>
        public enum OffLinkType
        {
            Transport,
            Move,
            DoBehavior,
            None
        }

        /// <summary>
        /// None is -1 so that the four real directions keep the values 0 through 3.
        /// </summary>
        public enum RoleFace
        {
            /// <summary>
            /// An unset RoleFace reads as Left (0), not None, because the default of an enum is 0.
            /// </summary>
            None = -1,
            Left = 0,
            Right = 1,
            Up = 2,
            Down = 3
        }

        public enum RotateDirection
        {
            None,
            X,
            Z,
            ReverseX,
            ReverseZ
        }

        public enum StateParamType
        {
            Pass,
            LockCameraReset,
            LockCameraProperties,
            Environment,
            LockMagic,
            ChangeRoleGroup,
            ResetRoleGroup,
            Achievement
        }

        /// <summary>
        /// There are eleven members, numbered 0 through 10. For example, Empty is 4, Param is 5 and
        /// LockRun is 10.
        /// </summary>
        public enum StateTriggerType
        {
            Slide,
            Changeup,
            Inertia,
            FreeRotation,
            Empty,
            Param,
            PauseBattle,
            ResumeBattle,
            Hurt,
            AI,
            LockRun
        }

        public enum SystemTriggerType
        {
            None,
            DestroyPart
        }

        public enum TriggerBase
        {
            None,
            MonsterAllDead,
            GatePassSuccess,
            MonsterDead,
            Magic,
            RoundTable
        }

        /// <summary>
        /// KeyDown is 1 here but 0 in TriggerStartCondition, so a number stored for one of these
        /// enums does not map to the same name in the other.
        /// </summary>
        public enum TriggerCancelCondition
        {
            None,
            KeyDown,
            KeyUp,
            Time
        }

        /// <summary>
        /// Started is 0 and is therefore the default. Never is 6 and AnimationEnd is 7.
        /// </summary>
        public enum TriggerEndCondition
        {
            Started,
            Position,
            Time,
            KeyPressed,
            KeyReleased,
            IsGrounded,
            Never,
            AnimationEnd
        }

        public enum TriggerFinishEvent
        {
            None,
            Dead,
            EnterSubCopy,
            LeaveSubCopy,
            TriggerObject,
            EnterBuilding,
            LeaveBuilding
        }

        /// <summary>
        /// HP is 0, MP is 1 and SP is 2, and with no None member an unset value reads as HP.
        /// </summary>
        public enum TriggerHurtType
        {
            HP,
            MP,
            SP
        }

        public enum TriggerSkillType
        {
            None,
            Attack,
            AttackInSky,
            Skill,
            SkillInSky,
            RunAttack,
            RunAttackInSky,
            JumpAttack,
            KillEndSkill,
            UniqueSkill,
            Custom
        }

        /// <summary>
        /// There are only two values, KeyDown at 0 and KeyUp at 1, so an unset value reads as
        /// KeyDown.
        /// </summary>
        public enum TriggerStartCondition
        {
            KeyDown,
            KeyUp
        }
    }
}
