/*
 * Holds the serialized settings for one scene action trigger, grouped into start, cancel, doing
 * and end/finish phases. Each phase has its own condition, key, skill, behavior, movement curves,
 * camera trigger point and facing override. The class has no logic of its own, and the Move, Jump,
 * Fall and Climb configs derive from it and reassign triggerType in Awake. A
 * SceneActionTriggerPoint refers to one of these configs.
 */
using UnityEngine;
using System.Collections.Generic;


namespace CyviDor
{
    public class SceneActionTriggerConfig : SceneTriggerConfigBase
    {
        /// <summary>
        /// This is only the serialized default. Each derived config overwrites it in Awake, so at
        /// runtime a subclass instance reports its own type whatever the inspector shows.
        /// </summary>
        public SceneConfigEnums.ActionTriggerType triggerType = SceneConfigEnums.ActionTriggerType.Custom;

        public bool acceptAppend = true; //是否接受复合动作.
        public bool acceptBeAppend = false; //是否可以接受被复合动作.
        public bool ignoreGravity = true; //是否忽略重力.
        public bool locateStartPosition = true; //是否定位起始点
        public bool lockPlayerControl = false; //是否锁住玩家控制.
        public bool completeMainBehavior = false; //是否在主行为未完成前无法复合其他行为.
        public bool startOnGround = false; //启动条件 - 必须在地上才可以发动.
        public bool startOnIdle = false; //启动条件 - 必须在Idle状态才可以发动.
        /// <summary>
        /// The start and cancel conditions have no initializer, so they take the enum member whose
        /// value is zero.
        /// </summary>
        public SceneConfigEnums.TriggerStartCondition triggerStartCond; //启动条件.
        public int triggerStartKey = 0; //启动按键.
        public float startTransitDurationMax = 2f; //启动移动最大时间.
        public SceneConfigEnums.TriggerSkillType startSkillType; //启动技能类型.
        public int startSkillIndex = 0; //启动技能索引.
        public int startBehavior = 0; //启动行为.
        public bool reverseStartBehavior = false; //是否反向使用启动行为.
        public bool startCalWithHeight = false; //启动过程是否计算高度影响.
        public bool startTransit = false; //启动时是否先过渡到指定位置.
        public bool startTransitAutoLookAt = false; //启动时是否自动转向目标位置.
        public int startTransitBehavior = 0; //启动过渡时播放行为.
        public Transform startTransform = null; //启动参考位置.
        public Transform startMoveTransform = null; //启动行为移动方向参考位置.
        /// <summary>
        /// Both start curves default to a straight line from (0,0) to (1,1), so evaluating them at
        /// progress t returns t unchanged (0.25 gives 0.25) until they are edited.
        /// </summary>
        public AnimationCurve startMoveHorizonCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f); //启动时水平方向移动曲线.
        public AnimationCurve startMoveVerticalCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f); //启动时垂直方向移动曲线.
        /// <summary>
        /// The list is created empty rather than null, so readers can iterate it without a null
        /// check when nothing is assigned.
        /// </summary>
        public List<SceneTriggerPoint> startAutoTriggerList = new List<SceneTriggerPoint>(); //启动后触发的触发点.
        public string startEndNotifications = string.Empty; //启动后触发的通知.以;为分割符.
        public SceneCameraTriggerPoint startCameraTrigger = null; //启动时的摄像机跳转点.
        public bool startChangeRoleFace = false; //启动时改变主角朝向.
        public float startRoleFace = 0f; //启动时主角朝向.

        /// <summary>
        /// The cancel key, time and distance below sit beside the condition; which of them applies
        /// depends on how triggerCancelCond is read elsewhere.
        /// </summary>
        public SceneConfigEnums.TriggerCancelCondition triggerCancelCond; //取消条件.
        public int triggerCancelKey = 0; //取消按键.
        public float triggerCancelTime = 0f; //取消的时间.
        public float triggerCancelCondDistance = 0.1f; //取消条件的距离.
        public int cancelBehavior = 0; //取消行为.
        /// <summary>
        /// The cancel curves use the same identity default as the start curves.
        /// </summary>
        public AnimationCurve cancelMoveHorizonCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f); //取消时水平方向移动曲线.
        public AnimationCurve cancelMoveVerticalCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f); //取消时垂直方向移动曲线.
        public SceneCameraTriggerPoint cancelCameraTrigger = null; //取消时的摄像机跳转点.
        public float cancelPauseTime = 0f; //取消后停留的时间.
        public bool cancelChangeRoleFace = false; //取消时改变主角朝向.
        public float cancelRoleFace = 0f; //取消时主角朝向.

        public SceneConfigEnums.TriggerSkillType doingSkillType; //发动技能类型.
        public int doingSkillIndex = 0; //发动技能索引.
        public int doingBehaviorDefault = 0; //发动行为.
        public bool doingChangeRoleFace = false; //发动时改变主角朝向.
        public float doingRoleFace = 0f; //发动时主角朝向.
        public float doingPauseTime = 0f; //发动后停留的时间.

        /// <summary>
        /// Unlike the start and cancel conditions, the end condition starts at Position rather than
        /// at the enum's zero member.
        /// </summary>
        public SceneConfigEnums.TriggerEndCondition triggerEndCond = SceneConfigEnums.TriggerEndCondition.Position; //结束条件.
        public SceneConfigEnums.TriggerSkillType endSkillType; //结束技能类型.
        public int endSkillIndex = 0; //结束技能索引.
        public int endBehavior = 0; //结束行为.
        public bool reverseEndBehavior = false; //是否反向使用结束行为.
        public bool locateEndPosition = true; //是否定位结束点.
        public float endDistance = 0.1f; //结束移动距离.
        /// <summary>
        /// The end curves also default to the identity line from (0,0) to (1,1).
        /// </summary>
        public AnimationCurve endMoveHorizonCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f); //结束时水平方向移动曲线.
        public AnimationCurve endMoveVerticalCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f); //结束时垂直方向移动曲线.
        public Transform endTransform = null; //结束参考位置.
        public Transform endMoveTransform = null; //结束行为移动方向参考位置.
        /// <summary>
        /// Both end lists start empty, not null, just like startAutoTriggerList.
        /// </summary>
        public List<SceneTriggerPoint> endAutoTriggerList = new List<SceneTriggerPoint>(); //结束后触发的触发点.
        public List<SceneTriggerPoint> endAutoTriggerExList = new List<SceneTriggerPoint>(); //结束过程此触发的触发点.
        public SceneCameraTriggerPoint endCameraTrigger = null; //结束时的摄像机跳转点.
        public bool endCalWithHeight = false; //结束过程是否计算高度影响.
        public float endPauseTime = 0f; //结束后停留的时间.
        public bool endChangeRoleFace = false; //结束时改变主角朝向.
        public float endRoleFace = 0f; //结束时主角朝向.
        public float endTime = 0f; //行为持续时间.
        public int endKey = 0; //行为结束按键.
        public SceneConfigEnums.TriggerFinishEvent triggerFinishEvent; //完成事件.
        public int finishIntValue = 0; //完成事件的整型数值参数.
        public SceneObjectTriggerPoint finishTrigger = null; //完成时的站位触发器.
        public bool finishChangeRoleFace = false; //结束时改变主角朝向.
        public float finishRoleFace = 0f; //结束时主角朝向.
        /// <summary>
        /// This flag is true by default, unlike most of the flags here, which start as false.
        /// </summary>
        public bool finishReturnOriginBehavior = true; //结束时是否返回默认行为.
        public bool keepEndFace = false; //是否保持结束时的朝向.
        public bool ignoreFrameWait = false; //是否忽略一帧的等待.
    }
}
