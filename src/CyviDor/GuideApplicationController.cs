/*
 * Runs the game's guide (tutorial) flow: it loads guide steps, guide triggers and UI cue triggers
 * from config into lookup maps, then starts guides when game events or task changes match a
 * trigger and its extra conditions. A started guide becomes m_currentGuide, and showGuide
 * dispatches on its type to talk boxes, movies, scene triggers, prompts or listener-driven
 * function steps. Progress arrives as notification strings through notifyGuideStart and
 * notifyGuideComplete, which collect start and end conditions, advance with showNextGuideStep and
 * finally tear down through onGuideVisualComplete. Input locks, pause modes and skip mode live in
 * GlobalStateCenter flags shared with the rest of the game. A separate UI-trigger queue plays
 * timed cues driven by GlobalTimer ticks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CyviDor;
using com.bridano.v2.quest;
using com.bridano.v2.item;
using com.bridano.v2.enm;

namespace CyviDor
{
    /// <summary>
    /// Besides the guide interface it is a prompt listener, so prompt boxes report back through
    /// onPromptResponse, and a global timer listener, so UI cue delays and durations are counted
    /// down in onGlobalTimerLocal.
    /// </summary>
    public class GuideApplicationController : IApplicationController, IPromptEventListener, IGuideApplicationController, IGlobalTimerLocalListener
    {
        /// <summary>
        /// Separates a notification name from its value and the value from its type inside step
        /// notification strings, as in "Name:5:int" handled at the end of sendGuideStepNoti and in
        /// isNextFunctionGuide.
        /// </summary>
        public const string NOTICATION_SPLIT = ":";
        public const string NOTICATION_VALUE_TYPE_STRING = "string";
        public const string NOTICATION_VALUE_TYPE_INT = "int";
        public const string NOTICATION_VALUE_TYPE_FLOAT = "float";

        /// <summary>
        /// Command prefixes recognised inside '|' separated step start and end notification strings
        /// by sendGuideStepNoti; each is followed by one separator character and its argument.
        /// DO_START_GUIDE_NOTI is also parsed by hasNextGuide and hasNextFunctionGuide to find
        /// chained guides.
        /// </summary>
        public const string REM_FUN_NOTI = "RemFunNoti";
        public const string DO_START_GUIDE_NOTI = "DoStartGuideNoti";
        public const string DO_START_GUIDE_TRIGGER = "DoStartGuideTrigger";
        public const string DO_OPEN_NOTI = "DoOpenNoti";
        public const string DO_CLOSE_NOTI = "DoCloseNoti";
        public const string DO_SKIP_GUIDE_NOTI = "DoSkipGuideNoti";
        public const string DO_POP_SYSTEM_ICON_NOTI = "DoPopSystemIconNoti";
        public const string DO_ACCEPT_TASK_NOTI = "DoAcceptTaskNoti";
        public const string DO_COMMIT_TASK_NOTI = "DoCommitTaskNoti";
        /// <summary>
        /// Condition type names for skip-condition entries read by checkSkipCondition; the trailing
        /// remarks show the "TYPE" or "TYPE|value" text each expects.
        /// </summary>
        public const string SKIP_COND_MAGIC_STATE = "MAGIC_STATE";       //MAGIC_STATE|ID
        public const string SKIP_COND_MAGIC_BOOK = "MAGIC_BOOK";       //MAGIC_BOOK|1
        public const string SKIP_COND_LAST_NOT_COPY = "LAST_NOT_COPY";    //LAST_NOT_COPY|11101
        public const string SKIP_COND_STAR_AWARD_1 = "STAR_AWARD_1"; //STAR_AWARD_1|岛ID
        public const string SKIP_COND_TALENT_LV = "TALENT_LV";      //TALENT_LV|天赋ID
        public const string SKIP_COND_UI_VISIBLE = "UI_VISIBLE";    //UI_VISIBLE|UITag|0/1
        public const string SKIP_COND_EMPTY_NPET_SLOT = "EMPTY_NPET_SLOT";  //EMPTY_NPET_SLOT|2
        public const string SKIP_COND_NPET_LEVEL_FULL = "NPET_LEVEL_FULL";  //NPET_LEVEL_FULL|0
        public const string SKIP_COND_NPET_EQUIP_TYPE_EXIST_IN_BAG = "NPET_EQUIP_TYPE_EXIST_IN_BAG"; //NPET_EQUIP_TYPE_EXIST_IN_BAG
        /// <summary>
        /// Unlike its neighbours, the matched text here carries the SKIP_COND_ prefix itself, so
        /// config entries must spell it that way to be recognised.
        /// </summary>
        public const string SKIP_COND_BAG_NOT_EXIST_ITEM = "SKIP_COND_BAG_NOT_EXIST_ITEM";  //SKIP_COND_BAG_NOT_EXIST_ITEM|2
        public const string SKIP_COND_NO_CALL_SKILL = "NO_CALL_SKILL";  //NO_CALL_SKILL
        public const string SKIP_COND_LING_QI_LEVEL = "LING_QI_LEVEL";  //LING_QI_LEVEL|4
        public const string SKIP_COND_LING_QI_EXP_FULL = "LING_QI_EXP_FULL";  //LING_QI_EXP_FULL
        public const string SKIP_COND_LING_SHOU_ACTIVE_EXP_FULL = "LING_SHOU_ACTIVE_EXP_FULL";  //LING_SHOU_ACTIVE_EXP_FULL|20101
        public const string SKIP_COND_LING_SHI_EQUIPED = "LING_SHI_EQUIPED";  //LING_SHI_EQUIPED|10007|0
        public const string SKIP_COND_NPET_EQUIPED = "NPET_EQUIPED";  //NPET_EQUIPED|0
        public const string SKIP_COND_NPET_NOT_EQUIPED = "NPET_NOT_EQUIPED";  //NPET_NOT_EQUIPED|0
        public const string SKIP_COND_NO_EXP_NPET = "NO_EXP_NPET";  //NO_EXP_NPET
        public const string SKIP_COND_BAG_EXIST_ITEM = "BAG_EXIST_ITEM";  //BAG_EXIST_ITEM
        /// <summary>
        /// A single start condition beginning with one of these prefixes names a window mediator;
        /// isStartConditionComplete strips the prefix and checks whether that window has finished
        /// showing or hiding.
        /// </summary>
        public const string OPEN_MEDIATOR_PREFIX_HEAD = "OPEN__";
        public const string CLOSE_MEDIATOR_PREFIX_HEAD = "CLOSE__";
        
        /// <summary>
        /// Lets other code resolve a guide target by a search key instead of the registered target
        /// maps; getGuideTarget passes the container name as the argument.
        /// </summary>
        public delegate GuideTarget GuideTargetHandler(string targetName);

        /// <summary>
        /// Queue of UI trigger entries still to play, each "id" or "id|delaySeconds"; entries are
        /// taken from the front by showUITrigger and completeUITrigger.
        /// </summary>
        protected List<string> m_currentTriggerIds = new List<string>();

        /// <summary>
        /// Trigger configs grouped by the key built in getGuideTriggerKey, so tryTriggerGuide can
        /// rebuild the same key from event values and try each config in insertion order.
        /// </summary>
        protected Dictionary<string, List<GuideTriggerConfigData>> m_guideTriggerMap;
        /// <summary>
        /// Guide id to its bag of steps; filled by addGuideStep and used by every activation, skip
        /// and next-guide check.
        /// </summary>
        protected Dictionary<int, GuideBag> m_guideMap;
        /// <summary>
        /// Container name to target name to target object; created in doInitialize, so
        /// registerGuideTargets ignores calls made before that.
        /// </summary>
        protected Dictionary<string, Dictionary<string, GuideTarget>> m_guideTargetMap;
        /// <summary>
        /// Created lazily on the first registerGuideTargetHandler call; getGuideTarget checks it
        /// for null before use.
        /// </summary>
        protected Dictionary<string, GuideTargetHandler> m_guideTargetHandlerMap;
        /// <summary>
        /// Box ids that have an open-box-end guide trigger, collected in initConfigs and queried by
        /// isGuideBox.
        /// </summary>
        protected List<int> m_guideBoxList;
        
        /// <summary>
        /// The guide being shown; null means no guide is active. It is set by showGuide and dropped
        /// when a guide finishes, resets, is of an immediate type, or is parked as a delayed CG.
        /// </summary>
        protected GuideBag m_currentGuide;
        /// <summary>
        /// Trigger started by playTrigger; it is also passed as the completion param, so
        /// onTriggerComplete only acts on the completion of the trigger it started last.
        /// </summary>
        protected SceneTriggerPoint m_currentStoryTrigger;

        //对白配置Map
        protected Dictionary<int, List<UITriggerConfigData>> m_uiTriggerMap;

        //当前对白
        protected List<UITriggerConfigData> m_currentUITriggers;

        //UI控制
        protected bool m_currentUITriggerShowUI = false;
        /// <summary>
        /// Whether the current UI cue group shows or hides the scene windows; playCurrentUITrigger
        /// checks show first, so show wins when both are set.
        /// </summary>
        protected bool m_currentUITriggerHideUI = false;

        /// <summary>
        /// Seconds left before the current cue ends, taken from the longest time end condition in
        /// playUITrigger and counted down in onGlobalTimerLocal.
        /// </summary>
        protected float m_currentUITriggerTime;
        /// <summary>
        /// Seconds left before the current cue starts; while positive, the duration countdown does
        /// not run.
        /// </summary>
        protected float m_currentUITriggerDelay;
        /// <summary>
        /// Callback and argument for the whole UI trigger chain; they are cleared before the
        /// callback is invoked so a callback that starts a new chain does not get overwritten
        /// afterwards.
        /// </summary>
        protected UIStatic.UIDelegate<object> m_currentUiTriggerCallback;
        protected object m_currentUITriggerParam;
        /// <summary>
        /// Every UI sound started by a cue is recorded here so clearUITriggerAudios can stop them
        /// all later.
        /// </summary>
        protected List<string> m_currentUITriggerAudios = new List<string>();
        /// <summary>
        /// Tracks registration with GlobalTimer so add and remove each happen at most once per
        /// registration.
        /// </summary>
        protected bool m_isGlobalListening;

        /// <summary>
        /// Set only when guide step data was found, so initConfigs keeps rebuilding every map on
        /// each call until step data is available.
        /// </summary>
        protected bool m_initConfig;

        //获得任务和引导ID对应关系
        protected Dictionary<int, int> m_acceptTaskGuideMap;        //可接
        /// <summary>
        /// Each task map holds task id to guide id; the first trigger seen for a task id is kept
        /// and later ones are only logged in debug builds.
        /// </summary>
        protected Dictionary<int, int> m_completeTaskGuideMap;      //已完成未领奖
        protected Dictionary<int, int> m_commitTaskGuideMap;        //可领取奖励             ？
        protected Dictionary<int, int> m_progressTaskGuideMap;      //进行中

        /// <summary>
        /// Receives visual events such as step start, end, pause and skip; every call site checks
        /// it for null, so the controller also runs without one.
        /// </summary>
        protected IGuideApplicationControllerEventListener m_listener;

        public GuideApplicationController()
        {
        }

        ///////////////////////////////////////////////////////////
        //IApplicationController
        public bool doInitialize()
        {
            // The target map is created here in every build, while config maps are loaded here
            // only in editor mode; otherwise they wait for a later initConfigs call, such as the
            // one at the start of each task-based method.
            m_guideTargetMap = new Dictionary<string, Dictionary<string, GuideTarget>>();

            if (GameCommonInfo.bGameEditor)
            {
                initConfigs();
            }
            return true;
        }

        public void doResetController()
        {
            // clearAll runs before the references are dropped because clearActivatedGuide needs
            // m_currentGuide to report and unlock its current step.
            clearAll();

            m_currentStoryTrigger = null;
            m_currentGuide = null;
        }

        ///////////////////////////////////////////////////////////
        //IGuideApplicationController
        public void initConfigs()
        {
            // Once loaded, later calls return at once, so the task-based methods can call this
            // freely before every lookup.
            if (m_initConfig)
            {
                return;
            }

            //解析引导步骤数据
            m_guideMap = new Dictionary<int, GuideBag>();
            // Steps are grouped into one GuideBag per guide id; the order of steps inside a bag
            // follows the enumeration order of this config dictionary.
            Dictionary<int, BaseConfigData> guideSteps = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.GUIDE_STEP);
            if (guideSteps != null)
            {
                // Set before the loop and only when step data exists; with no step data the guide
                // map stays empty and the next call tries again.
                m_initConfig = true;

                GuideStepConfigData step = null;
                foreach (int stepid in guideSteps.Keys)
                {
                    step = guideSteps[stepid] as GuideStepConfigData;
                    if (step == null)
                    {
                        continue;
                    }

                    addGuideStep(step);
                }
            }

            //解析事件数据
            m_guideTriggerMap = new Dictionary<string, List<GuideTriggerConfigData>>();
            // These collections are recreated on every call that passes the guard, so a retry
            // discards whatever a previous partial load built.
            m_guideBoxList = new List<int>();
            m_acceptTaskGuideMap = new Dictionary<int, int>();
            m_completeTaskGuideMap = new Dictionary<int, int>();
            m_commitTaskGuideMap = new Dictionary<int, int>();
            m_progressTaskGuideMap = new Dictionary<int, int>();
            // Each trigger is normalised, registered under its key, and indexed by task id when it
            // is one of the task-based types.
            Dictionary<int, BaseConfigData> guideTriggers = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.GUIDE_TRIGGER);
            if (guideTriggers != null)
            {
                GuideTriggerConfigData trigger = null;
                foreach (int triggerid in guideTriggers.Keys)
                {
                    trigger = guideTriggers[triggerid] as GuideTriggerConfigData;
                    if (trigger == null)
                    {
                        continue;
                    }

                    // Open-system triggers are rewritten into task triggers using the open
                    // condition, so the task maps below can index them.
                    if (trigger.getType() == (int)GuideTriggerConfigData.TRIGGER_TYPE_SYSTEM)
                    {
                        // For a system trigger, value1 is read as an open-system id; when that
                        // open-system entry is missing the trigger stays a system trigger.
                        OpenSysConfigData openData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.OPEN_SYS, trigger.getIntValue1()) as OpenSysConfigData;
                        if (openData != null)
                        {
                            if (openData.getCondition() == OpenSysConfigData.ACCEPT_TASK)
                            {
                                // After the rewrite m_value1 holds the task id, so both the
                                // trigger key built below and the task maps use the task id. Open
                                // conditions other than these three leave the trigger unchanged.
                                trigger.m_type = GuideDefine.TRIGGER_TYPE_ACCEPT_TASK;
                                trigger.m_value1 = openData.getValue().ToString();
                            }
                            else if (openData.getCondition() == OpenSysConfigData.COMMIT_TASK)
                            {
                                trigger.m_type = GuideDefine.TRIGGER_TYPE_COMMIT_TASK;
                                trigger.m_value1 = openData.getValue().ToString();
                            }
                            else if (openData.getCondition() == OpenSysConfigData.FINISH_TASK)
                            {
                                trigger.m_type = GuideDefine.TRIGGER_TYPE_COMPLETE_TASK;
                                trigger.m_value1 = openData.getValue().ToString();
                            }
                        }
                    }
                    else if(trigger.getType() == (int)GuideTriggerConfigData.TRIGGER_TYPE_OPEN_BOX_END)
                    {
                        // Box ids come from value1 and are added once even when several triggers
                        // name the same box.
                        if (!m_guideBoxList.Contains(trigger.getIntValue1()))
                        {
                            m_guideBoxList.Add(trigger.getIntValue1());
                        }
                    }

                    // Registration happens after the rewrite above, so a rewritten system trigger
                    // is filed under its task-type key.
                    addGuideTrigger(trigger);

                    // For example, an accept-task trigger with value1 "3001" and guide id 205 maps
                    // task 3001 to guide 205; a second accept trigger for task 3001 is logged and
                    // left out of the map, though it was still registered in m_guideTriggerMap
                    // above.
                    if (trigger.getType() == GuideDefine.TRIGGER_TYPE_ACCEPT_TASK)
                    {
                        if (m_acceptTaskGuideMap.ContainsKey(trigger.getIntValue1()))
                        {
                            if (DebugInfo.DEBUG)
                            {
                                Debug.LogError("Same Accpet Task Guide With ID:" + trigger.getIntValue1());
                                Debug.LogError("1- guide ID:" + m_acceptTaskGuideMap[trigger.getIntValue1()]);
                                Debug.LogError("2- guide ID:" + trigger.getGuideId());
                            }
                        }
                        else
                        {
                            m_acceptTaskGuideMap.Add(trigger.getIntValue1(), trigger.getGuideId());
                        }
                    }
                    else if (trigger.getType() == GuideDefine.TRIGGER_TYPE_COMPLETE_TASK)
                    {
                        if (m_completeTaskGuideMap.ContainsKey(trigger.getIntValue1()))
                        {
                            if (DebugInfo.DEBUG)
                            {
                                Debug.LogError("Same Complete Task Guide With ID:" + trigger.getIntValue1());
                            }
                        }
                        else
                        {
                            m_completeTaskGuideMap.Add(trigger.getIntValue1(), trigger.getGuideId());
                        }
                    }
                    else if (trigger.getType() == GuideDefine.TRIGGER_TYPE_COMMIT_TASK)
                    {
                        if (m_commitTaskGuideMap.ContainsKey(trigger.getIntValue1()))
                        {
                            if (DebugInfo.DEBUG)
                            {
                                Debug.LogError("Same Commit Task Guide With ID:" + trigger.getIntValue1());
                            }
                        }
                        else
                        {
                            m_commitTaskGuideMap.Add(trigger.getIntValue1(), trigger.getGuideId());
                        }
                    }
                    else if (trigger.getType() == GuideDefine.TRIGGER_TYPE_OPEN_TASK_UI)
                    {
                        // Triggers of the open-task-UI type fill the progress map read by the
                        // ProgressTask methods.
                        if (m_progressTaskGuideMap.ContainsKey(trigger.getIntValue1()))
                        {
                            if (DebugInfo.DEBUG)
                            {
                                Debug.LogError("Same Progress Task Guide With ID:" + trigger.getIntValue1());
                            }
                        }
                        else
                        {
                            m_progressTaskGuideMap.Add(trigger.getIntValue1(), trigger.getGuideId());
                        }
                    }
                }
            }

            //UI对白初始化
            m_uiTriggerMap = new Dictionary<int, List<UITriggerConfigData>>();
            Dictionary<int, BaseConfigData> uiTriggers = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.UI_TRIGGER);
            if (uiTriggers != null)
            {
                UITriggerConfigData trigger = null;
                foreach (int triggerid in uiTriggers.Keys)
                {
                    trigger = uiTriggers[triggerid] as UITriggerConfigData;
                    if (trigger == null)
                    {
                        continue;
                    }

                    // The same config object is never added twice; entries keep the enumeration
                    // order of the config dictionary.
                    if (!m_uiTriggerMap.ContainsKey(trigger.getTriggerID()))
                    {
                        m_uiTriggerMap.Add(trigger.getTriggerID(), new List<UITriggerConfigData>());
                        m_uiTriggerMap[trigger.getTriggerID()].Add(trigger);
                    }
                    else
                    {
                        if (!m_uiTriggerMap[trigger.getTriggerID()].Contains(trigger))
                        {
                            m_uiTriggerMap[trigger.getTriggerID()].Add(trigger);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only one listener is held; a new call replaces the previous one, and null turns off all
        /// listener callbacks.
        /// </summary>
        public void setListener(IGuideApplicationControllerEventListener listener)
        {
            m_listener = listener;
        }

        //引导数据
        protected void addGuideStep(GuideStepConfigData step)
        {
            // The guide type, values and can-skip flag come from the first step seen for a guide
            // id; later steps of that guide only append to the step list.
            GuideBag bag = null;
            if (m_guideMap.ContainsKey(step.getGuideId()))
            {
                bag = m_guideMap[step.getGuideId()];
            }
            else
            {
                bag = new GuideBag();
                bag.guideId = step.getGuideId();
                bag.guideType = step.getGuideType();
                bag.guideValues = step.getGuideValues();
                bag.guideCanSkip = step.getGuideCanSkip();
                m_guideMap.Add(step.getGuideId(), bag);
            }
            bag.steps.Add(step);
        }

        //触发数据
        protected void addGuideTrigger(GuideTriggerConfigData trigger)
        {
            // The key comes from the trigger's own value objects, matching the key tryTriggerGuide
            // builds from event values.
            string key = getGuideTriggerKey(trigger.getType(), trigger.getValue1(), trigger.getValue2());

            if (!m_guideTriggerMap.ContainsKey(key))
            {
                m_guideTriggerMap.Add(key, new List<GuideTriggerConfigData>());
            }
            else
            {
                // Only one open-box-end trigger is kept per key. Later duplicates are dropped.
                if (trigger.getType() == GuideTriggerConfigData.TRIGGER_TYPE_OPEN_BOX_END)
                {
                    // For every other trigger type, several triggers may share a key and are tried
                    // in insertion order by tryTriggerGuide.
                    if (m_guideTriggerMap[key].Count > 0)
                    {
                        if (DebugInfo.DEBUG)
                        {
                            GuideTriggerConfigData oldTrigger = m_guideTriggerMap[key][0];
                            Debug.LogError(string.Format("already contains TRIGGER_TYPE_OPEN_BOX_END guide trigger [type:{0}, value:{1}, oldId:{2}, newId:{3}]", trigger.getType(), trigger.getValue1(), oldTrigger.getId(), trigger.getId()));
                        }
                        return;
                    }
                }
            }

            m_guideTriggerMap[key].Add(trigger);
        }

        /// <summary>
        /// Default triggers use the bare type number as key, the listed scene and event types use
        /// type, value1 and value2, and every other type uses type and value1. For type T and value
        /// 1001 the key is "T_1001".
        /// </summary>
        protected string getGuideTriggerKey(int type, object value1, object value2)
        {
            if (type == GuideDefine.TRIGGER_DEFAULT)
            {
                return type.ToString();
            }
            else if (type == GuideDefine.TRIGGER_TYPE_COPY_EVENT || 
                     type == GuideTriggerConfigData.TRIGGER_TYPE_SCENETRIGGER || 
                     type == GuideTriggerConfigData.TRIGGER_TYPE_PREPARELOADSCENE || 
                     type == GuideDefine.TRIGGER_TYPE_TERRAIN_EVENT ||
                     type == GuideTriggerConfigData.TRIGGER_TYPE_FIRST_ENTER_SCENE_1 ||
                     type == GuideTriggerConfigData.TRIGGER_TYPE_ENTERSCENE)
            {
                // String concatenation turns a null value into an empty string, so a missing
                // value2 gives a key ending in "_".
                return type.ToString() + "_" + value1 + "_" + value2;
            }
                      
            return type.ToString() + "_" + value1;
        }

        /// <summary>
        /// Two-part key used only as a fallback lookup for enter-scene triggers in tryTriggerGuide.
        /// </summary>
        protected string getGuideSimpleTriggerKey(int type, object value1)
        {
            return type.ToString() + "_" + value1;
        }
        
        /// <summary>
        /// Registers a whole container once: a container name already present is ignored entirely
        /// rather than merged, null targets are skipped, and when two targets share a name the
        /// first one is kept.
        /// </summary>
        public void registerGuideTargets(GuideTargetContainer container)
        {
            if (m_guideTargetMap == null)
            {
                return;
            }

            if (container == null)
            {
                return;
            }
            if (container.targets.Count <= 0)
            {
                return;
            }
            if (m_guideTargetMap.ContainsKey(container.containerName))
            {
                return;
            }

            // The container is added to the map before its targets are copied, so an empty result
            // still marks the name as registered.
            Dictionary<string, GuideTarget> map = new Dictionary<string, GuideTarget>();
            m_guideTargetMap.Add(container.containerName, map);
            int total = container.targets.Count;
            for (int i = 0; i < total; i++)
            {
                if (container.targets[i] == null)
                {
                    continue;
                }
                if (!map.ContainsKey(container.targets[i].targetName))
                {
                    map.Add(container.targets[i].targetName, container.targets[i]);
                }
            }
        }

        /// <summary>
        /// Removes the whole container by name, including any targets that registerGuideTarget
        /// added to it one by one.
        /// </summary>
        public void unregisterGuideTargets(GuideTargetContainer container)
        {
            if (m_guideTargetMap == null)
            {
                return;
            }

            if (container == null)
            {
                return;
            }

            if (!m_guideTargetMap.ContainsKey(container.containerName))
            {
                return;
            }
            m_guideTargetMap.Remove(container.containerName);
        }

        /// <summary>
        /// Adds one target, creating its container on demand; unlike registerGuideTargets, a target
        /// with the same name replaces the earlier one.
        /// </summary>
        public void registerGuideTarget(string containerName, GuideTarget target)
        {
            Dictionary<string, GuideTarget> map = null;
            if (m_guideTargetMap.ContainsKey(containerName))
            {
                map = m_guideTargetMap[containerName];
            }
            else
            {
                map = new Dictionary<string, GuideTarget>();
                m_guideTargetMap.Add(containerName, map);
            }

            if (!map.ContainsKey(target.targetName))
            {
                map.Add(target.targetName, target);
            }
            else
            {
                map[target.targetName] = target;
            }
        }

        /// <summary>
        /// Removes a single target only if the stored entry is this same object, then drops the
        /// container when it is empty.
        /// </summary>
        public void unregisterGuideTarget(string containerName, GuideTarget target)
        {
            if (!m_guideTargetMap.ContainsKey(containerName))
            {
                return;
            }
            if (m_guideTargetMap[containerName].ContainsKey(target.targetName))
            {
                //如果是指向别的就不要remove了
                if (m_guideTargetMap[containerName][target.targetName] != target)
                {
                    return;
                }
                m_guideTargetMap[containerName].Remove(target.targetName);
            }
            // The container is dropped once no targets remain in it.
            if (m_guideTargetMap[containerName].Count <= 0)
            {
                m_guideTargetMap.Remove(containerName);
            }
        }

        /// <summary>
        /// A handler registered under searchHandle takes precedence and receives the container
        /// name, not the target name; its result is returned even when null, without falling back
        /// to the maps.
        /// </summary>
        public GuideTarget getGuideTarget(string containerName, string targetName, string searchHandle)
        {
            if (!string.IsNullOrEmpty(searchHandle))
            {
                if (m_guideTargetHandlerMap != null && m_guideTargetHandlerMap.ContainsKey(searchHandle))
                {
                    GuideTargetHandler handler = m_guideTargetHandlerMap[searchHandle];
                    if (handler != null)
                    {
                        return handler.Invoke(containerName);
                    }
                }
            }

            // Without a handler, a missing container or target name yields null.
            if (!m_guideTargetMap.ContainsKey(containerName))
            {
                return null;
            }

            if (!m_guideTargetMap[containerName].ContainsKey(targetName))
            {
                return null;
            }
            
            if (m_guideTargetMap[containerName][targetName] != null)
            {
                return m_guideTargetMap[containerName][targetName];
            }              

            return null;
        }

        /// <summary>
        /// Registering under an existing key replaces the earlier handler.
        /// </summary>
        public void registerGuideTargetHandler(string key, GuideTargetHandler handler)
        {
            if (m_guideTargetHandlerMap == null)
            {
                m_guideTargetHandlerMap = new Dictionary<string, GuideTargetHandler>();
            }

            if (!m_guideTargetHandlerMap.ContainsKey(key))
            {
                m_guideTargetHandlerMap.Add(key, handler);
            }
            else
            {
                m_guideTargetHandlerMap[key] = handler;
            }
        }

        /// <summary>
        /// Removing an unknown key, or removing before any registration, does nothing.
        /// </summary>
        public void unregisterGuideTargetHandler(string key)
        {
            if (m_guideTargetHandlerMap == null)
            {
                return;
            }

            if (m_guideTargetHandlerMap.ContainsKey(key))
            {
                m_guideTargetHandlerMap.Remove(key);
            }
        }

        /// <summary>
        /// Order matters: the timer listener is removed first so no tick fires mid-clear, then UI
        /// cues are cleared, then the active guide is unlocked with the reset path.
        /// </summary>
        public void clearAll()
        {
            removeGlobalListener();
            clearUITriggers();
            clearActivatedGuide();
        }

        public bool isGuideBox(int boxId)
        {
            // False before initConfigs has built the list.
            return m_guideBoxList != null && m_guideBoxList.Contains(boxId);
        }

        /// <summary>
        /// Returns -1 when no guide is active.
        /// </summary>
        public int getCurrentGuideID()
        {
            if (m_currentGuide != null)
            {
                return m_currentGuide.guideId;
            }
            return -1;
        }

        /// <summary>
        /// Completion is read from the role's used-guide record; with no role data every guide
        /// counts as not complete.
        /// </summary>
        public bool isGuideComplete(int guideId)
        {
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            if (roleData != null)
            {
                return roleData.isGuideIDUsed(guideId);
            }
            return false;
        }

        /// <summary>
        /// Tears down the active guide on the reset path: locks are cleared outright and no end
        /// notification is sent.
        /// </summary>
        public void clearActivatedGuide()
        {
            if (m_currentGuide != null)
            {
                GuideStepConfigData currentStep = m_currentGuide.getCurrentStep();
                if (m_listener != null)
                {
                    m_listener.onGuideClear(currentStep);
                }
                onGuideVisualCompleteOnReset(currentStep);
            }
        }

        /// <summary>
        /// Ends the active guide through the normal completion path; clear is true only when the
        /// bag has no current step, otherwise locks may stay held for a chained guide.
        /// </summary>
        public void completeActivatedGuide()
        {
            if (m_currentGuide != null)
            {
                // Read before teardown because onGuideVisualComplete sets m_currentGuide to null.
                bool isStoryGuide = m_currentGuide.guideType == GuideStepConfigData.GUIDE_TYPE_STORY_TALK;
                GuideStepConfigData currentStep = m_currentGuide.getCurrentStep();
                if (m_listener != null)
                {
                    m_listener.onGuideClear(currentStep);
                }
                onGuideVisualComplete(currentStep, currentStep == null);
                if (isStoryGuide)
                {
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().showMyFollows(false, false);
                }
            }
        }
        
        public void completeGuide(int guideId)
        {
            // Negative ids stand for guides that are completed locally, so the lookup uses the
            // absolute value.
            if (!m_guideMap.ContainsKey(Mathf.Abs(guideId)))
            {
                return;
            }

            // The signed id is forwarded unchanged, so sendGuideCompleteServerNoti can tell local
            // negative ids from positive ones.
            sendGuideCompleteServerNoti(guideId);
        }

        /// <summary>
        /// Locks scene events, joystick and UI ahead of a guide expected to start soon, so the
        /// player cannot act in between; completed or unknown guides are left alone.
        /// </summary>
        public void tryPrepareGuide(int guideId)
        {
            if (isGuideComplete(guideId))
            {
                return;
            }

            GuideBag bag = null;
            if (!m_guideMap.TryGetValue(guideId, out bag))
            {
                return;
            }

            //接受跳过的，并且是可以跳过的情况下，不锁UI
            if (isGuideSkipMode() && canSkipGuide(bag))
            {
                return;
            }

            // These calls pass a null step; locking does not depend on the step, so all three
            // locks take effect.
            lockOrUnlockSceneEvent(null, true);
            lockOrUnlockJoystick(null, true);
            lockOrUnlockUIEvent(null, true);
        }

        /// <summary>
        /// Each task-based method calls initConfigs first because the task maps exist only after
        /// config loading.
        /// </summary>
        public void tryPrepareGuideByAcceptTask(int taskID)
        {
            initConfigs();

            int value = 0;
            if (m_acceptTaskGuideMap.TryGetValue(taskID, out value))
            {
                tryPrepareGuide(value);
            }
        }

        public void tryPrepareGuideByCompleteTask(int taskID)
        {
            initConfigs();

            int value = 0;
            if (m_completeTaskGuideMap.TryGetValue(taskID, out value))
            {
                tryPrepareGuide(value);
            }
        }

        public void tryPrepareGuideByCommitTask(int taskID)
        {
            initConfigs();

            int value = 0;
            if (m_commitTaskGuideMap.TryGetValue(taskID, out value))
            {
                tryPrepareGuide(value);
            }
        }

        public void tryPrepareGuideByProgressTask(int taskID)
        {
            initConfigs();

            int value = 0;
            if (m_progressTaskGuideMap.TryGetValue(taskID, out value))
            {
                tryPrepareGuide(value);
            }
        }

        /// <summary>
        /// Builds a trigger key from the event type and values, then tries the matching trigger
        /// configs until one activates a guide. Returns false when configs are not loaded, values
        /// are missing, or nothing matches.
        /// </summary>
        public bool tryTriggerGuide(int type, params object[] values)
        {
            if (m_guideTriggerMap == null)
            {
                return false;
            }

            string key = string.Empty;
            if (type != GuideDefine.TRIGGER_DEFAULT)
            {
                // Every non-default type needs at least one value, and the scene and event types
                // listed below need two.
                if (values == null || values.Length <= 0)
                {
                    return false;
                }
                if (type == GuideDefine.TRIGGER_TYPE_COPY_EVENT || 
                    type == GuideTriggerConfigData.TRIGGER_TYPE_SCENETRIGGER || 
                    type == GuideTriggerConfigData.TRIGGER_TYPE_PREPARELOADSCENE || 
                    type == GuideDefine.TRIGGER_TYPE_TERRAIN_EVENT ||
                    type == GuideTriggerConfigData.TRIGGER_TYPE_FIRST_ENTER_SCENE_1 ||
                    type == GuideTriggerConfigData.TRIGGER_TYPE_ENTERSCENE)
                {
                    if (values.Length <= 1)
                    {
                        return false;
                    }
                    key = getGuideTriggerKey(type, values[0], values[1]);
                }
                else
                {
                    // Passing null makes the key "T_v1", the same two-part form addGuideTrigger
                    // uses for these types.
                    key = getGuideTriggerKey(type, values[0], null);
                }

                List<GuideTriggerConfigData> triggerConfigs = null;
                if (!m_guideTriggerMap.TryGetValue(key, out triggerConfigs))
                {
                    //兼容简易配置
                    if (type == GuideTriggerConfigData.TRIGGER_TYPE_ENTERSCENE)
                    {
                        key = getGuideSimpleTriggerKey(type, values[0]);
                        if (!m_guideTriggerMap.TryGetValue(key, out triggerConfigs))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                // Configs under the key are tried in insertion order; one that fails its
                // conditions or does not activate lets the next one try, and the first success
                // stops the loop.
                int total = triggerConfigs.Count;
                bool ret = false;
                for (int i = 0; i < total; i++)
                {
                    if (judgeGuideConditions(triggerConfigs[i]))
                    {
                        //进入副本的引导延迟触发
                        if (triggerGuide(triggerConfigs[i], type == GuideTriggerConfigData.TRIGGER_TYPE_PREPARELOADSCENE))
                        {
                            ret = true;
                            break;
                        }
                    }
                }

                return ret;
            }

            // Default triggers have no event values; their list is filed under the bare type
            // number.
            key = type.ToString();
            if (!m_guideTriggerMap.ContainsKey(key))
            {
                return false;
            }

            List<GuideTriggerConfigData> defaultList = m_guideTriggerMap[key];
            int defaultTotal = defaultList.Count;
            // The role level is read once and compared with each default trigger's value1.
            int roleLevel = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getLevel();
            for (int i = 0; i < defaultTotal; i++)
            {
                // Default triggers keep the role level threshold in value1. The first trigger that
                // passes decides the result.
                if (roleLevel >= defaultList[i].getIntValue1() && judgeGuideConditions(defaultList[i]))
                {
                    return triggerGuide(defaultList[i]);
                }
            }

            return false;
        }

        public bool judgeGuideConditions(GuideTriggerConfigData trigger)
        {
            // A positive judge level is an upper bound. Roles above that level never trigger the
            // guide.
            if (trigger.getJudgeLv() > 0 && trigger.getJudgeLv() < ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getLevel())
            {
                return false;
            }
            // Extra conditions are key and value pairs; an empty list passes once the judge level
            // check has passed. For example, with judge level 10, a level 12 role fails and a
            // level 10 role passes.
            List<KeyValuePair> conditions = trigger.getExtraConditions();
            if (conditions.Count <= 0)
            {
                return true;
            }
            int count = conditions.Count;
            bool ret = true;
            for (int i = 0; i < count; i++)
            {
                switch(conditions[i].key)
                {
                    // Each task condition looks up the task whose id is the condition value; a
                    // missing task fails the condition just like a wrong status.
                    case GuideDefine.COND_TASK_START:
                        {
                            QuestInfoBase task = ApplicationControllerCenter.getInstance().taskController.getTask(conditions[i].value);
                            if (task == null || task.status != TaskController.TASK_STATUS_START)
                            {
                                ret = false;
                            }
                        }
                        break;
                    case GuideDefine.COND_TASK_DOING:
                        {
                            QuestInfoBase task = ApplicationControllerCenter.getInstance().taskController.getTask(conditions[i].value);
                            if (task == null || task.status != TaskController.TASK_STATUS_DOING)
                            {
                                ret = false;
                            }

                            //变相写死的做法
                            if (ret && task.questid == TaskController.FRESH_MEAT_TASK)
                            {
                                List<QuestInfoBase> doingAccept = AppCC.instance.taskController.getTaskStateListBy(TaskController.TASK_TYPE_ACCEPT, TaskController.TASK_STATUS_DOING);
                                if (doingAccept.Count <= 0)
                                {
                                    ret = false;
                                }
                            }
                        }
                        break;
                    case GuideDefine.COND_TASK_COMMIT:
                        {
                            QuestInfoBase task = ApplicationControllerCenter.getInstance().taskController.getTask(conditions[i].value);
                            if (task == null || task.status != TaskController.TASK_STATUS_COMMIT)
                            {
                                ret = false;
                            }
                        }
                        break;
                    case GuideDefine.COND_TASK_FINISH:
                        {
                            QuestInfoBase task = ApplicationControllerCenter.getInstance().taskController.getTask(conditions[i].value);
                            if (task == null || task.status != TaskController.TASK_STATUS_FINISH)
                            {
                                ret = false;
                            }
                        }
                        break;
                    case GuideDefine.COND_COPY_COMPLETE:
                        {
                            // The copy must be in the finished-challenge state; any other state
                            // fails.
                            int copyState = ApplicationControllerCenter.getInstance().copyApplicationController().getCopyState(conditions[i].value);
                            if (copyState != CopyConfigData.FINISH_CHALLENGE)
                            {
                                ret = false;
                            }
                        }
                        break;
                    case GuideDefine.COND_GUIDE_USED:
                        {
                            if (!isGuideComplete(conditions[i].value))
                            {
                                ret = false;
                            }
                        }
                        break;
                    case GuideDefine.COND_CAN_ISLAND_STAR_AWARD:
                        {
                            // Starts false and turns true only when the role is in an island
                            // scene, the island star award system is open, and the award at the
                            // condition's value can be collected for the island linked to the
                            // current scene.
                            ret = false;
                            if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_COPY_ISLAND)
                            {
                                if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(kSysID.enmSystemID_IslandStarAward))
                                {
                                    int currentScene = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
                                    SceneConfigData sceneConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.SCENE, currentScene) as SceneConfigData;
                                    int islandScene = sceneConfig.getSceneValue();
                                    if (ApplicationControllerCenter.getInstance().uiController.canIslandStarAwardGet(islandScene, conditions[i].value))
                                    {
                                        ret = true;
                                    }
                                }
                            }
                        }
                        break;
                    case GuideDefine.COND_CAN_WIPE_CUR_COPY:
                        {
                            if (!ApplicationControllerCenter.getInstance().uiController.canWipeCurOpenCopy())
                            {
                                ret = false;
                            }
                        }
                        break;
                    // For role conditions ret is replaced outright by the check chosen by the
                    // value; a value matching no branch below FIND_BASE leaves ret as it was.
                    case GuideDefine.COND_ROLE:
                        {
                            //1:角色天赋,2:角色能突破 ...
                            if (conditions[i].value == 11)
                            {
                                ret = ApplicationControllerCenter.getInstance().uiController.getRoleCurCanDoTalant();
                            }
                            else if (conditions[i].value == 12)
                            {
                                ret = ApplicationControllerCenter.getInstance().uiController.canRoleRankUp();
                            }
                            else if (conditions[i].value == 21)
                            {
                                ret = ApplicationControllerCenter.getInstance().uiController.canSkilllevelUp();
                            }
                            else if (conditions[i].value == 22)
                            {
                                // Value 22 passes when any of the three weapon types can rank up.
                                ret = ApplicationControllerCenter.getInstance().uiController.canSkillRankUpBy((int)kWeaponType.TYPE_WEAPON_YUMAO, true);
                                ret |= ApplicationControllerCenter.getInstance().uiController.canSkillRankUpBy((int)kWeaponType.TYPE_WEAPON_YUJIAN, true);
                                ret |= ApplicationControllerCenter.getInstance().uiController.canSkillRankUpBy((int)kWeaponType.TYPE_WEAPON_YUFA, true);
                            }
                            else if (conditions[i].value == 23)
                            {
                                ret = ApplicationControllerCenter.getInstance().uiController.hasNewSkill();
                            }
                            else if (conditions[i].value == 24)
                            {
                                ret = ApplicationControllerCenter.getInstance().uiController.canSkillRankUpBy((int)kWeaponType.TYPE_WEAPON_YUDAO, true);
                            }
                            else if (conditions[i].value == 31)
                            {                      
                                ret = ApplicationControllerCenter.getInstance().uiController.canWeaponLevelUp();
                            }
                            else if (conditions[i].value == 32)
                            {
                                ret = ApplicationControllerCenter.getInstance().uiController.canWeaponRankUp();
                            }
                            else if (conditions[i].value == 34)
                            {
                                ret = ApplicationControllerCenter.getInstance().uiController.hasNewHighWeapon();
                            }
                            else if (conditions[i].value == 41)
                            {                       
                                ret = ApplicationControllerCenter.getInstance().uiController.canPetBeFeed();
                            }
                            else if (conditions[i].value == 42)
                            {
                                ret = ApplicationControllerCenter.getInstance().uiController.canPetRankUp(true);
                            }
                            else if (conditions[i].value == 43)
                            {
                                ret = ApplicationControllerCenter.getInstance().uiController.canFreeNPetDraw((int)kWeaponDrawType.kWeaponDrawType_Item);
                            }
                            else if (conditions[i].value == 81)
                            {
                                ret = ApplicationControllerCenter.getInstance().uiController.hasAliveAward();
                            }
                            else if (conditions[i].value == 91)
                            {
                                ret = ApplicationControllerCenter.getInstance().uiController.canWeaponCompose();
                            }
                            else if (conditions[i].value == 92)
                            {
                                ret = ApplicationControllerCenter.getInstance().uiController.canFoodCompose();
                            }
                            else if (conditions[i].value == 93)
                            {
                                if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData() != null)
                                {
                                    // Value 93 passes when the role has a gang id above zero.
                                    ret = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getGangID() > 0;
                                }
                                else
                                {
                                    ret = false;
                                }
                            }
                            else if (conditions[i].value >= 94 && conditions[i].value <= 100)
                            {
                                //dress 
                                //| 94 | 像片 1 | 95 | 桌椅 2|96|沙发3|97|装饰4|98|植物5|99|灯饰6|100|摆件7
                                int propType = conditions[i].value - 94 - 1;
                                ret = ApplicationControllerCenter.getInstance().uiController.canDecorateCanEquip(propType);
                            }
                            else if (conditions[i].value >= 101 && conditions[i].value <= 107)
                            {
                                //wash 
                                //101	洗天赋配方	××玩法以及功能参与系统开放表，第2列对应的数值+1
                                //102	洗房间技能	spy_system_opon 表，第2列对应的数值+1
                                //103	洗主将技能	spy_system_opon 表，第2列对应的数值+1
                                //104	洗主宠技能	spy_system_opon 表，第2列对应的数值+1
                                //105	洗装备锻造属性	spy_system_opon 表，第2列对应的数值+1
                                //106	洗主将锻造属性	spy_system_opon 表，第2列对应的数值+1
                                //107	洗灵石	spy_system_opon 表，第2列对应的数值+1                                              
                                int propType = conditions[i].value - 101 - 1;
                                ret = ApplicationControllerCenter.getInstance().uiController.canDecorateCanWash(propType);
                            }
                            else if (conditions[i].value == 108)
                            {
                                //是否可升级 灵契
                                ret = false;

                                RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                                if (roleData != null)
                                {
                                    // Value 108 passes only when the current ling qi level config
                                    // has rank 2 or more and the master ling shou exists in the
                                    // active state.
                                    LingQLvConfigData levelConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.LINGQI_LEVEL, roleData.getLingQiLevel()) as LingQLvConfigData;
                                    if (levelConfig != null)
                                    {
                                        if (levelConfig.getRank() >= 2)
                                        {
                                            //是否有可收服
                                            ClientLingShouInfo finger = AppCC.instance.itemController.getLingShou(ItemController.MASTER_LING_SHOU_ID);
                                            if (finger != null)
                                            {
                                                ret = finger.status == kLingShouStatus.kLingShouStatus_Active;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (conditions[i].value == 109)
                            {
                                //灵寂是否有技能中枢可以开放
                                ret = false;

                                RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                                if (roleData != null && !roleData.hasShowSkill())
                                {
                                    // Value 109 passes when role data exists and hasShowSkill
                                    // reports false.
                                    ret = true;
                                }

                            }
                            else if (conditions[i].value == 110)
                            {
                                //灵寂是否可装备手环
                                ret = false;

                                //是否可装备手环
                                ClientLingShouInfo finger = AppCC.instance.itemController.getLingShou(ItemController.MASTER_LING_SHOU_ID);
                                if (finger != null)
                                {
                                    if (finger.equip_infos.Count <= 0)
                                    {
                                        ret = true;
                                    }
                                    else
                                    {
                                        // Counts entries at the two tracked keys whose value is
                                        // positive; ret stays true while that count is below 2,
                                        // and an empty equip list also gives true.
                                        int emptyCnt = 0;
                                        int total = finger.equip_infos.Count;
                                        for (int j = 0; j < total; j++)
                                        {
                                            if (finger.equip_infos[j].key == ItemController.LS_SKILL_INDEX_BASE || finger.equip_infos[j].key == ItemController.LS_BATTLE_INDEX)
                                            {
                                                if (finger.equip_infos[j].value > 0)
                                                {
                                                    emptyCnt++;
                                                }
                                            }
                                        }

                                        //只要有一个空位就提示
                                        ret = emptyCnt < 2;
                                    }
                                }
                            }
                            else if (conditions[i].value == 111)
                            {
                                //是否有空槽位可装备
                                ret = false;
                                // Value 111 passes when some pet in the sorted list has a config
                                // whose equip slot holds no pet; the scan stops at the first such
                                // pet.
                                List<ClientItem> petSortList = AppCC.instance.itemController.getPetSortList(ItemController.SORT_ORDER_ONLY_BELIEVE);
                                if (petSortList != null && petSortList.Count > 0)
                                {
                                    //有空槽位
                                    RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                                    if (roleData != null)
                                    {
                                        string equipPetUid = string.Empty;
                                        NPetConfigData petConfig = null;
                                        int total = petSortList.Count;
                                        for (int j = 0; j < total; j++)
                                        {
                                            petConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.NPET, petSortList[j].base_id) as NPetConfigData;
                                            if (petConfig == null)
                                            {
                                                continue;
                                            }

                                            equipPetUid = roleData.getEquipPetUID(petConfig.getEquipSlot());
                                            if (string.IsNullOrEmpty(equipPetUid))
                                            {
                                                ret = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (conditions[i].value == 112)
                            {
                                //是否要给玩家说可以可以用灵魄让灵契升级
                                ret = false;

                                RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                                if (roleData != null)
                                {
                                    LingQLvConfigData levelConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.LINGQI_LEVEL, roleData.getLingQiLevel()) as LingQLvConfigData;
                                    if (levelConfig != null)
                                    {
                                        // Value 112 passes while the current ling qi level config
                                        // has a rank below 2.
                                        if (levelConfig.getRank() < 2)
                                        {
                                            ret = true;
                                        }
                                    }
                                }
                            }
                            else if (conditions[i].value == 113)
                            {
                                //可进行宝石操作（镶嵌，卸下或继承）                    
                                ret = ApplicationControllerCenter.getInstance().uiController.canStoneDoSomeThing();
                            }
                            else if (conditions[i].value == 114)
                            {
                                //是否完成副本扫荡
                                LimitInfo info = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo((int)kLimitID.LIMIT_WIPE_COPY);
                                // Value 114 passes once today's wipe-copy limit shows at least one
                                // use; missing limit info fails.
                                ret = info != null ? info.doneCount > 0 : false;
                            }
                            else if (conditions[i].value >= ItemController.FIND_BASE)
                            {
                                //道具
                                int typeId = conditions[i].value;
                                ret = ApplicationControllerCenter.getInstance().itemController.getTotalItemCount(typeId) > 0;
                            }
                        }
                        break;
                }
                // Conditions are AND'ed and evaluation stops at the first failure. COND_ROLE and
                // the island star award set ret directly, so they can turn a result true again
                // only within their own case.
                if (!ret)
                {
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// A trigger either names one guide directly or lists function guides as guide id to system
        /// id pairs; only the first pair whose system is open is tried, and its result is returned.
        /// </summary>
        protected bool triggerGuide(GuideTriggerConfigData trigger,bool delay = false)
        {
            if (trigger.getGuideId() > 0)
            {
                return tryActiveGuide(trigger.getGuideId(),delay);
            }
            List<KeyValuePair> guides = trigger.getFuncGuides();
            if (guides.Count > 0)
            {
                int total = guides.Count;
                for (int i = 0; i < total; i++)
                {
                    if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(guides[i].value))
                    {
                        return tryActiveGuide(guides[i].key,delay);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Unknown guides return false; finished or skipped ones may divert to a skip guide;
        /// everything else is shown.
        /// </summary>
        public bool tryActiveGuide(int guideId, bool delay = false)
        {
            if (!m_guideMap.ContainsKey(guideId))
            {
                return false;
            }
            // A guide that is finished or must be skipped diverts to its skip guide when one is
            // configured. With none, nothing shows and the call returns false.
            if (isGuideComplete(guideId) || needSkipGuide(guideId))
            {
                GuideBag guide = m_guideMap[guideId];
                int nextGuide = guide.getSkipGuide();
                if (nextGuide > 0)
                {
                    // The skip guide goes straight to showGuide, without the delay flag and
                    // without its own completion or skip checks.
                    showGuide(m_guideMap[nextGuide]);
                    return true;
                }
                return false;
            }
            // Passes the delay flag through so a delayed CG guide can be parked rather than shown.
            return tryActiveGuideInner(guideId, delay);
        }

        /// <summary>
        /// Returns whether the guide mapped to this task was shown; false when the task has no
        /// guide.
        /// </summary>
        public bool tryActiveGuideByAcceptTask(int taskID)
        {
            initConfigs();
            int value = 0;
            if (m_acceptTaskGuideMap.TryGetValue(taskID, out value))
            {
                return tryActiveGuide(value);
            }
            return false;
        }

        public bool tryActiveGuideByCompleteTask(int taskID)
        {
            initConfigs();
            int value = 0;
            if (m_completeTaskGuideMap.TryGetValue(taskID, out value))
            {
                return tryActiveGuide(value);
            }
            return false;
        }

        public bool tryActiveGuideByCommitTask(int taskID)
        {
            initConfigs();
            int value = 0;
            if (m_commitTaskGuideMap.TryGetValue(taskID, out value))
            {
                return tryActiveGuide(value);
            }
            return false;
        }

        public bool tryActiveGuideByProgressTask(int taskID)
        {
            initConfigs();
            int value = 0;
            if (m_progressTaskGuideMap.TryGetValue(taskID, out value))
            {
                return tryActiveGuide(value);
            }
            return false;
        }

        /// <summary>
        /// Assumes guideId is in m_guideMap; the public callers check that first. It always reports
        /// success because showGuide returns nothing.
        /// </summary>
        protected bool tryActiveGuideInner(int guideId, bool delay = false)
        {
            showGuide(m_guideMap[guideId], delay);

            return true;
        }

        /// <summary>
        /// Sync-key battle mode skips every guide. The host-AI mode skips only the boss-intro
        /// guides whose id lies in the GUIDE_BASE..GUIDE_ID_MAX range.
        /// </summary>
        protected bool needSkipGuide(int guideId)
        {
            //同步数据模式
            if (ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
            {
                return true;
            }
            //服务器AI模式
            if (guideId > GuideDefine.GUIDE_BASE && guideId < GuideDefine.GUIDE_ID_MAX && ApplicationControllerCenter.getInstance().myPlayerApplicationController().isHostAIMode()) 
            {
                //BOSS类的跳过
                GuideBag guide = m_guideMap[guideId];
                // Only the first step's display type decides whether the guide counts as a boss
                // intro.
                if (guide.steps.Count > 0 && guide.steps[0].getGuideDisplay().Equals(GuideDefine.DISPLAY_BOSS_INTRO))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Used for DoStartGuideNoti commands in step notifications; every listed id is tried, so a
        /// later id that activates replaces the m_currentGuide set by an earlier one.
        /// </summary>
        protected bool tryActiveGuide(string guides)
        {
            bool ret = false;
            // Splits a comma list of guide ids. Blank or non-numeric entries are skipped. Returns
            // true if any of them activated.
            string[] guidesArr = guides.Split(new char[] { ',' });
            if (guidesArr != null && guidesArr.Length > 0)
            {
                int guideId = 0;
                int total = guidesArr.Length;
                for (int i = 0; i < total; i++)
                {
                    if (string.IsNullOrEmpty(guidesArr[i]))
                    {
                        continue;
                    }
                    if (int.TryParse(guidesArr[i], out guideId))
                    {
                        if (tryActiveGuide(guideId))
                        {
                            ret = true;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Shows a guide with no completion, skip or condition checks, for testing.
        /// </summary>
        public void activeGuideForTest(int guideId)
        {
            if (!m_guideMap.ContainsKey(guideId))
            {
                return;
            }

            showGuide(m_guideMap[guideId]);
        }

        //统计
        protected void sendStatistics(GuideStepConfigData step)
        {
            if(step == null)
            {
                return;
            }
            if (step.getStatic() != 0)
            {
                StatisticsVo vo = new StatisticsVo();
                vo.nType = StatisticsVo.StatisticsTypeGuide;
                vo.nValue = step.getStatic();
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.POST_STATISTICS_MESSAGE, vo);
            }
        }

        //触发配置
        protected bool isStartConditionComplete(GuideBag guideBag, GuideStepConfigData step)
        {
            if (step.getStartConditions().Length == 1)
            {
                if (step.getStartConditions()[0].IndexOf(OPEN_MEDIATOR_PREFIX_HEAD) == 0)
                {
                    string mediator = step.getStartConditions()[0].Substring(OPEN_MEDIATOR_PREFIX_HEAD.Length);
                    BaseAbstractWindowApplicationViewMediator windowMediator = ApplicationFacade.getInstance().RetrieveMediator(mediator) as BaseAbstractWindowApplicationViewMediator;                   
                    if (windowMediator != null && windowMediator.isWindowCompleteShown())
                    {
                        guideBag.addStepStartCondition(step, step.getStartConditions()[0]);
                        return true;
                    }
                }
                else if (step.getStartConditions()[0].IndexOf(CLOSE_MEDIATOR_PREFIX_HEAD) == 0)
                {
                    string mediator = step.getStartConditions()[0].Substring(CLOSE_MEDIATOR_PREFIX_HEAD.Length);
                    BaseAbstractWindowApplicationViewMediator windowMediator = ApplicationFacade.getInstance().RetrieveMediator(mediator) as BaseAbstractWindowApplicationViewMediator;
                    if (windowMediator != null && windowMediator.isWindowCompleteHiden())
                    {
                        guideBag.addStepStartCondition(step, step.getStartConditions()[0]);
                        return true;
                    }
                }
            }
            return false;
        }

        //主引导流程
        public void showGuide(GuideBag guideBag, bool delay = false, bool ignoreStartCheck = false)
        {
            m_currentGuide = guideBag;
            m_currentStoryTrigger = null;
            //表层状态
            if (guideBag.guideId >= 100000 && guideBag.guideId <= 100005)
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FRESHMAN_GUIDE_ID, guideBag.guideId);
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FRESHMAN_GUIDE_STEP, 0);
            }
            else
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FRESHMAN_GUIDE_ID, 0);
            }

            // When the bag has no current step, the locking, start checks and notifications are
            // skipped, but the type dispatch below still runs.
            GuideStepConfigData currentStep = m_currentGuide.getCurrentStep();
            if (currentStep != null)
            {
                // A delayed CG-scene guide is not shown now. It is parked in NEXT_SCENE_CG and
                // m_currentGuide is cleared so the next scene can start it.
                if (delay && currentStep.getGuideType() == GuideStepConfigData.GUIDE_TYPE_CG)
                {
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.NEXT_SCENE_CG, guideBag.guideId);
                    m_currentGuide = null;
                    return;
                }
                // Scene and joystick locks go on before the start check, so a guide waiting for
                // its start condition still holds them.
                lockOrUnlockSceneEvent(currentStep, true);
                lockOrUnlockJoystick(currentStep, true);

                //解析触发类引导
                //过滤掉服务器AI模式情况的引导解析
                if (!ignoreStartCheck && !canSkipStep(currentStep) && currentStep.getStartConditions() != null && currentStep.getStartConditions().Length > 0 && !isStartConditionComplete(m_currentGuide, currentStep))
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.LogWarning(string.Format("showGuide [{0}:{1}:{2}] hasStartCondition:{3}",
                            currentStep.getGuideId(),m_currentGuide.currentStep,currentStep.getGuideType(),
                            string.Join(",", currentStep.getStartConditions())));
                    }
                    return;
                }

                sendStatistics(currentStep);
                // Simple prompts leave path finding running; every other guide type pauses it
                // until onGuideVisualComplete resumes it.
                if (guideBag.guideType != GuideStepConfigData.GUIDE_TYPE_SIMPLE_PROMPT)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_PAUSE_PATH_FIND);
                }

                // The start notification can itself run commands such as opening windows or
                // starting other guides, so it runs before the step's own visuals.
                sendGuideStepNoti(currentStep.getStartNoti());

                // Applies the step's pause mode, such as pausing battle or AI; setGuidePause with
                // recover true undoes it when the step ends.
                setGuidePause(currentStep.getPause(), false);
            }

            // Guide values are read by index: 0 picks scene or building teleport, 1 the scene and
            // 2 the building. With values 0, 1001, 3 the building is stored as NEXT_SCENE_BUILDING
            // 3 and ENTER_SCENE is sent for 1001.
            if (guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_ENTERSCENE)
            {
                //传送
                int enterType = guideBag.getGuideValueIntAt(0);
                if (enterType == 0)
                {
                    //场景传送
                    int enterValue = guideBag.getGuideValueIntAt(1);
                    if (enterValue > 0)
                    {
                        int enterValue2 = guideBag.getGuideValueIntAt(2);
                        if (enterValue2 > 0)
                        {
                            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.NEXT_SCENE_BUILDING, enterValue2);
                        }
                        ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENTER_SCENE, enterValue);
                    }
                }
                else if (enterType == 1)
                {
                    //据点传送                    
                    int enterValue2 = guideBag.getGuideValueIntAt(2);
                    if (enterValue2 > 0)
                    {
                        GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.NEXT_SCENE_BUILDING, enterValue2);
                    }
                }
                // showNextGuideStep reads m_currentGuide, so it must run before the reference is
                // cleared; afterwards no guide stays active for this type.
                showNextGuideStep();
                m_currentGuide = null;
            }
            else if(guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_GUIDEARROW)
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_SHOW_GUIDE_ARROW, guideBag.getGuideValueIntAt(0));
                showNextGuideStep();
                m_currentGuide = null;
            }
            else if (guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_TALK)
            {
                // Talk guides release UI input at once because the talk box itself must take taps;
                // progress comes from GUIDE_TALK_NEXT and GUIDE_TALK_COMPLETE.
                lockOrUnlockUIEvent(currentStep, false);
                if (doSkipTalkStep(currentStep))
                {
                    return;
                }

                // The skip button appears only for guides canSkipGuide accepts, which needs the
                // can-skip flag, an allowed type and more than one step.
                if (m_listener != null && canSkipGuide(currentStep.getGuideId()))
                {
                    m_listener.onGuideShowSkip(currentStep,"skip_talk");
                }

                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GUIDE_TALK_START, guideBag);
            }
            else if (guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_NPC_TALK)
            {
                lockOrUnlockUIEvent(currentStep, false);
                if (doSkipTalkStep(currentStep))
                {
                    return;
                }

                if (m_listener != null && canSkipGuide(currentStep.getGuideId()))
                {
                    m_listener.onGuideShowSkip(currentStep, "skip_talk");
                }

                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.NPC_GUIDE_TALK_START, guideBag);
            }
            else if (guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_RECORD)
            {
                // Record guides show nothing; they only advance, which sends end notifications and
                // statistics, and then clear.
                showNextGuideStep();
                m_currentGuide = null;
            }
            else if (guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_TRIGGER)
            {
                //子引导，无UI锁定
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FUNCTION_GUIDE_NOW, true);
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.HIDE_CONTROLPANEL);
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetKeyState();
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().stopMove();

                if (doSkipTriggerStep(currentStep))
                {
                    return;
                }

                if (m_listener != null)
                {
                    m_listener.onGuideTriggerStart(currentStep);
                }
            }
            //引导类引导
            else if (guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_NEWSYSTEM)
            {
                // int.Parse throws on an empty or non-numeric guide value, and for TYPE_MAIN the
                // play name must also be numeric.
                lockOrUnlockUIEvent(currentStep, true);

                NewSysOpenVO sOpenVO = new NewSysOpenVO();
                sOpenVO.iconSpriteName = guideBag.getCurrentStep().getPlayName();
                sOpenVO.content = guideBag.getCurrentStep().getText();
                sOpenVO.type = int.Parse(guideBag.getCurrentStep().getGuildValueAt(0));
                if(sOpenVO.type == NewSysOpenVO.TYPE_MAIN)
                {
                    sOpenVO.systemID = int.Parse(guideBag.getCurrentStep().getPlayName());
                }

                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_NEW_SYS_OPEN, sOpenVO);
            }
            else if (guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_CG)
            {
                // A CG step without a movie either plays the black-screen UI trigger, whose
                // completion loads the level named by the play name, or completes at once when
                // there is no play name.
                if (string.IsNullOrEmpty(currentStep.getMovie()))
                {
                    lockOrUnlockUIEvent(currentStep, true);                    
                    if (!string.IsNullOrEmpty(currentStep.getPlayName()))
                    {
                        // Black-screen trigger. Its completion hides all windows and then loads
                        // the CG level.
                        ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger((int)GuideDefine.TRIGGER_FIRST_GUIDE_SCENE_BLACK, currentStep.getPlayID(),onCGSceneBlackComplete,true);
                    }
                    else
                    {
                        // Sending GUIDE_MOVIE_NEXT to a CG guide ends it in this same call through
                        // notifyGuideComplete.
                        notifyGuideComplete(GuideNotifications.GUIDE_MOVIE_NEXT);
                    }                    
                }
                else
                {
                    lockOrUnlockUIEvent(currentStep, false);
                    //CG类
                    if (!playMovie(currentStep.getMovie(), currentStep.getMovieSkip(), currentStep.getMovieLength()))
                    {
                        // When the movie cannot start the step completes at once, so the guide
                        // does not wait for a movie callback that will not come.
                        notifyGuideComplete(GuideNotifications.GUIDE_MOVIE_NEXT);
                    }
                }
            }
            else if (guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_STORY_TALK)
            {
                //剧情故事
                if (doSkipStoryStep(currentStep))
                {
                    return;
                }
                // first is true, so the story starts with the enter UI trigger.
                showStoryGuide(guideBag, currentStep,true);
            }
            else if (guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_PROMPT)
            {
                // The prompt gets this controller as listener and the guide id as param;
                // onPromptResponse completes the guide only if that id is still current.
                lockOrUnlockUIEvent(currentStep, true);
                if (string.IsNullOrEmpty(currentStep.getAtlas()) || string.IsNullOrEmpty(currentStep.getSprite()))
                {
                    ApplicationControllerCenter.getInstance().promptApplicationController().showPromptAssistBox(currentStep.getText(), m_currentGuide.guideId, this, GameCommonRes.IconType.None, PromptDefine.AudioStyle.Item);
                }
                else
                {
                    ApplicationControllerCenter.getInstance().promptApplicationController().showPromptAssistBox(currentStep.getText(), m_currentGuide.guideId, this, currentStep.getAtlas(), currentStep.getSprite(), PromptDefine.AudioStyle.Item);
                }
            }
            else if (guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_SIMPLE_PROMPT)
            {
                //底部提示，只是提示内容，不带提交
                if (string.IsNullOrEmpty(currentStep.getAtlas()) || string.IsNullOrEmpty(currentStep.getSprite()))
                {
                    ApplicationControllerCenter.getInstance().promptApplicationController().showBottomPromptAssistBox(currentStep.getText(), null, null, string.Empty, string.Empty, true, PromptDefine.AudioStyle.Item);
                }
                else
                {
                    ApplicationControllerCenter.getInstance().promptApplicationController().showBottomPromptAssistBox(currentStep.getText(), null, null, currentStep.getAtlas(), currentStep.getSprite(), true, PromptDefine.AudioStyle.Item);
                }
            }
            else
            {
                lockOrUnlockUIEvent(currentStep, true);
                // A step whose first guide value equals GUIDE_SHOW_CONTROL shows the control panel
                // and releases the joystick with clear, when the window controller allows the
                // panel.
                if (currentStep != null && currentStep.getGuildValueAt(0) != string.Empty && int.Parse(currentStep.getGuildValueAt(0)) == GuideDefine.GUIDE_SHOW_CONTROL)
                {
                    //引导步骤里显示控制摇杆
                    if (ApplicationControllerCenter.getInstance().windowApplicationController().isControlCanShow())
                    {
                        ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.SHOW_CONTROLPANEL);
                        lockOrUnlockJoystick(currentStep, false, true);
                    }
                }
                else
                {
                    //引导类步骤执行时，无屏蔽但锁摇杆
                    //子引导
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FUNCTION_GUIDE_NOW, true);
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.HIDE_CONTROLPANEL);
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetKeyState();
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().stopMove();
                }
                //跳过
                if (doSkipStep(currentStep))
                {
                    return;
                }

                if (m_listener != null)
                {
                    m_listener.onGuideStart(currentStep);
                }
            }
        }

        /// <summary>
        /// The global skip mode always skips. Otherwise only TRIGGER_CONDITION_GUIDE steps may
        /// skip, and only when some skip-condition group holds.
        /// </summary>
        protected bool canSkipStep(GuideStepConfigData currentStep)
        {
            bool skipMode = isGuideSkipMode();
            if (!skipMode)
            {
                if (currentStep.getSkipConditions() == null)
                {
                    return false;
                }
                if (currentStep.getGuideType() != GuideStepConfigData.GUIDE_TYPE_FUNCTION)
                {
                    return false;
                }
                if (currentStep.getSkipConditions().Count <= 0)
                {
                    return false;
                }
                List<string[]> skipConditions = currentStep.getSkipConditions();
                // The skip conditions are OR'ed across the list. Each list entry is an AND group
                // checked by checkSkipCondition.
                for (int j = skipConditions.Count, i = 0; i < j; i++)
                {
                    if (checkSkipCondition(skipConditions[i]))
                    {
                        skipMode = true;
                        break;
                    }
                }
                if (!skipMode)
                {
                    return false;
                }
            }
            return skipMode;
        }

        //跳过
        protected bool doSkipStep(GuideStepConfigData currentStep)
        {
            if (currentStep == null)
            {
                return false;
            }
            if (!canSkipStep(currentStep))
            {
                return false;
            }

            if (m_listener != null)
            {
                m_listener.onGuideSkip(currentStep);
            }

            if (!m_currentGuide.isStepEnd())
            {
                sendGuideStepNoti(currentStep.getEndNoti());
                showNextGuideStep();
            }
            else
            {
                if (m_listener != null)
                {
                    m_listener.onGuideEnd(currentStep, onGuideVisualComplete);
                }
                else
                {
                    onGuideVisualComplete(currentStep);
                }
            }
            return true;
        }

        /// <summary>
        /// The listener plays the trigger skip and then calls onTriggerSkipComplete; without a
        /// listener completion runs at once with a null trigger point.
        /// </summary>
        protected bool doSkipTriggerStep(GuideStepConfigData currentStep)
        {
            if (currentStep == null)
            {
                return false;
            }

            if (!canSkipStep(currentStep))
            {
                return false;
            }
            
            if (m_listener != null)
            {
                m_listener.onGuideTriggerSkip(currentStep, onTriggerSkipComplete);
            }
            else
            {
                onTriggerSkipComplete(null, currentStep);
            }
            
            return true;
        }

        /// <summary>
        /// Acts only in skip mode, which trySkipCurrentGuide turns on before calling this. A scene
        /// trigger target is skipped through TriggerManager, camera triggers by their own call and
        /// others with the player's fighter.
        /// </summary>
        protected bool doSkipAndBreakStroyStep(GuideStepConfigData currentStep)
        {
            if (currentStep == null)
            {
                return false;
            }

            if (!isGuideSkipMode())
            {
                return false;
            }

            GuideTarget target = getGuideTarget(currentStep.getContainerName(), currentStep.getTargetName(), string.Empty);
            if (target != null && target.targetType == GuideTarget.TargetType.Trigger)
            {
                if (m_listener != null)
                {
                    m_listener.onGuideTriggerSkip(currentStep, null);
                }

                SceneTriggerPoint point = target.GetComponent<SceneTriggerPoint>();
                if (point != null)
                {
                    if (point is SceneCameraTriggerPoint)
                    {
                        TriggerManager.instance.skipTrigger(point as SceneCameraTriggerPoint, true);
                    }
                    else
                    {
                        IPlayer myPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                        TriggerManager.instance.skipTriggerWith(point, myPlayer.getFighter(), true);
                    }
                }
            }

            // Trigger-next is sent even when no trigger target was found, so the story step's
            // trigger condition is always satisfied.
            notifyGuideComplete(GuideNotifications.GUIDE_TRIGGER_NEXT);
            return true;
        }

        protected bool doSkipStoryStep(GuideStepConfigData currentStep)
        {
            if (currentStep == null)
            {
                return false;
            }

            if (!isGuideSkipMode())
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// In skip mode this loops once per step, sending GUIDE_TALK_NEXT while the bag is not at
        /// its end and GUIDE_TALK_COMPLETE once it is, so the talk guide is fast-forwarded without
        /// showing its talk box.
        /// </summary>
        protected bool doSkipTalkStep(GuideStepConfigData currentStep)
        {
            if (currentStep == null)
            {
                return false;
            }

            if (!isGuideSkipMode())
            {
                return false;
            }

            // Sends one talk-next per step and then talk-complete, fast-forwarding the whole talk
            // guide.
            for (int i = m_currentGuide.steps.Count; i > 0; i--)
            {
                if (!m_currentGuide.isStepEnd())
                {
                    notifyGuideComplete(GuideNotifications.GUIDE_TALK_NEXT);
                }
                else
                {
                    notifyGuideComplete(GuideNotifications.GUIDE_TALK_COMPLETE);
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true only when every entry in this group matches; a null or empty group never
        /// matches. For the group MAGIC_BOOK|1 and NO_EXP_NPET, total is 2, and result must reach 2
        /// with the book open and no exp pet.
        /// </summary>
        protected bool checkSkipCondition(string[] conditions)
        {
            if (conditions == null || conditions.Length <= 0)
            {
                return false;
            }

            // Each entry is "TYPE" or "TYPE|value". Only the first '|' splits the entry, so values
            // such as "UITag|0/1" keep their inner '|'.
            int result = 0;
            string condType = string.Empty;
            string condValue = string.Empty;
            int index = -1;
            int total = conditions.Length;
            for (int i = 0; i < total; i++)
            {
                condType = conditions[i];
                condValue = string.Empty;

                //MAGIC_STATE|ID
                //MAGIC_BOOK|1
                //LAST_NOT_COPY|11101
                //STAR_AWARD_1|岛ID
                //TALENT_LV|天赋ID
                //UI_VISIBLE|UITag|0/1

                index = conditions[i].IndexOf('|');
                if (index != -1)
                {
                    condType = conditions[i].Substring(0, index);
                    condValue = conditions[i].Substring(index + 1);
                }
                if (string.IsNullOrEmpty(condType))
                {
                    continue;
                }

                if (condType.Equals(SKIP_COND_MAGIC_STATE))
                {
                    // The magic id must parse and be positive, and that magic must be active now.
                    int magicId = 0;
                    if (int.TryParse(condValue, out magicId))
                    {
                        if (magicId > 0)
                        {
                            if (MagicState.instance.isMagicNow(magicId))
                            {
                                ++result;
                            }
                        }
                    }
                }
                else if(condType.Equals(SKIP_COND_MAGIC_BOOK))
                {
                    // A value of 1 needs the magic book open; any other number needs it closed,
                    // and a non-numeric value never matches.
                    int ifOn = 0;
                    if (int.TryParse(condValue, out ifOn))
                    {
                        if (MagicState.instance.isOpenMagicBook == (ifOn == 1))
                        {
                            ++result;
                        }
                    }
                }
                else if (condType.Equals(SKIP_COND_LAST_NOT_COPY))
                {
                    // With no last copy, reported as -1, the entry matches outright; otherwise it
                    // matches when the last copy differs from the parsed id.
                    int lastCopy = ApplicationControllerCenter.getInstance().terrainApplicationController().getLastCopyID();
                    if (lastCopy != -1)
                    {
                        int skipCopy = 0;
                        if (int.TryParse(condValue, out skipCopy))
                        {
                            if (lastCopy != skipCopy)
                            {
                                ++result;
                            }
                        }
                    }
                    else
                    {
                        ++result;
                    }
                }
                else if (condType.Equals(SKIP_COND_STAR_AWARD_1))
                {
                    // Matches when the task behind the island's first star award is in the
                    // received state; a missing island config or empty award list never matches.
                    int starAwardIsland = 0;
                    if (int.TryParse(condValue, out starAwardIsland))
                    {
                        IsLandBagConfigData isLandConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ISLAND_BAG, starAwardIsland) as IsLandBagConfigData;
                        if (isLandConfig != null)
                        {
                            List<KeyValueVO> starAwardList = isLandConfig.getStarAwardList();
                            if (starAwardList != null && starAwardList.Count > 0)
                            {
                                //第一关星星奖励
                                KeyValueVO star = starAwardList[0];
                                int status = AppCC.instance.taskController.getTaskState(star.m_value);

                                //奖励已领取
                                if (status == TaskController.TASK_STATUS_RECEIVE)
                                {
                                    ++result;
                                }
                            }
                        }
                    }
                }
                else if (condType.Equals(SKIP_COND_TALENT_LV))
                {
                    //天赋ID|等级
                    index = condValue.IndexOf('|');
                    if (index != -1)
                    {
                        string idStr = condValue.Substring(0, index);
                        string valueStr = condValue.Substring(index + 1);
                        int id = 0;
                        int value = 0;
                        if (int.TryParse(idStr, out id) && int.TryParse(valueStr, out value))
                        {
                            int talentLv = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getTalantValue(id);
                            if (talentLv >= value)
                            {
                                ++result;
                            }
                        }
                    }
                }
                else if (condType.Equals(SKIP_COND_UI_VISIBLE))
                {
                    // UI_VISIBLE|Tag|1 matches when the mediator Tag exists and is visible, and |0
                    // when it exists and is hidden; a missing mediator never matches.
                    index = condValue.IndexOf('|');
                    if (index != -1)
                    {
                        string mediatorTag = condValue.Substring(0, index);
                        string visibleStr = condValue.Substring(index + 1);
                        int visible = 0;
                        if (int.TryParse(visibleStr, out visible))
                        {
                            bool ifOn = visible == 1;

                            BaseAbstractWindowApplicationViewMediator mediator = ApplicationFacade.getInstance().RetrieveMediator(mediatorTag) as BaseAbstractWindowApplicationViewMediator;
                            if (mediator != null && ifOn == mediator.isWindowVisibled())
                            {
                                ++result;
                            }
                        }
                    }
                }
                else if (condType.Equals(SKIP_COND_EMPTY_NPET_SLOT))
                {
                    // Counts configured pet slots with no pet equipped and matches when that count
                    // is below the value. For example, with value 2 and one empty slot, 1 < 2
                    // matches.
                    int emptyCnt = 0;
                    if (int.TryParse(condValue, out emptyCnt))
                    {
                        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                        if (roleData != null)
                        {
                            int cnt = 0;
                            string petUID = string.Empty;
                            Dictionary<int, BaseConfigData> slots = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.NPET_SLOT);
                            foreach (NPetSlotConfigData slot in slots.Values)
                            {
                                petUID = roleData.getEquipPetUID(slot.getId());
                                if (string.IsNullOrEmpty(petUID))
                                {
                                    cnt++;
                                }
                            }

                            if (cnt < emptyCnt)
                            {
                                ++result;
                            }
                        }
                    }
                }
                else if (condType.Equals(SKIP_COND_NPET_LEVEL_FULL))
                {
                    //npol[0].pet_lv >= myLv
                    int petIndex = 0;
                    if (int.TryParse(condValue, out petIndex) && petIndex >= 0)
                    {
                        List<ClientItem> cpetlist = AppCC.instance.itemController.getPetSortList(ItemController.SORT_ORDER_ONLY_BELIEVE);
                        if (cpetlist != null && petIndex < cpetlist.Count && cpetlist[petIndex] != null)
                        {
                            if (cpetlist[petIndex].pet_lv >= ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLevel())
                            {
                                ++result;
                            }
                        }
                    }
                }
                else if (condType.Equals(SKIP_COND_NPET_EQUIP_TYPE_EXIST_IN_BAG))
                {
                    RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                    if (roleData != null)
                    {
                        NPetConfigData config = null;
                        string equipPetUid = string.Empty;
                        ClientItem item = null;
                        // Scans slot indices from 0 up to MAX_SLOT and matches at most once, when
                        // some equipped pet's attribute type also has an unequipped pet in the
                        // bag.
                        for (int j = 0; j < NPetSlotConfigData.MAX_SLOT; j++)
                        {
                            equipPetUid = roleData.getEquipPetUID(j);
                            item = AppCC.instance.itemController.getItem(equipPetUid);
                            if (item == null)
                            {
                                continue;
                            }
                            config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.NPET, item.base_id) as NPetConfigData;
                            if (config == null)
                            {
                                continue;
                            }
                            if (AppCC.instance.itemController.hasUnEquipPetByAttrType(config.getAttrType()))
                            {
                                ++result;
                                break;
                            }
                        }
                    }
                }
                else if (condType.Equals(SKIP_COND_BAG_NOT_EXIST_ITEM))
                {
                    int typeId = 0;
                    // Matches when the bag holds none of the item type; a non-positive or
                    // non-numeric id never matches.
                    if (int.TryParse(condValue, out typeId) && typeId > 0)
                    {
                        int cnt = ApplicationControllerCenter.getInstance().itemController.getTotalItemCount(typeId);
                        if (cnt <= 0)
                        {
                            ++result;
                        }
                    }
                }
                else if (condType.Equals(SKIP_COND_BAG_EXIST_ITEM))
                {
                    int typeId = 0;
                    if (int.TryParse(condValue, out typeId) && typeId > 0)
                    {
                        int cnt = ApplicationControllerCenter.getInstance().itemController.getTotalItemCount(typeId);
                        if (cnt > 0)
                        {
                            ++result;
                        }
                    }
                }
                else if (condType.Equals(SKIP_COND_NO_CALL_SKILL))
                {
                    // Matches when the player's fighter can release no call skill; no player means
                    // no match.
                    IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                    if (player != null && !player.getFighter().canReleaseAnyCallSkill())
                    {
                        ++result;
                    }
                }
                else if (condType.Equals(SKIP_COND_LING_QI_LEVEL))
                {
                    //LING_QI_LEVEL|
                    RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                    if (roleData != null)
                    {
                        // Matches when the rank of the current ling qi level config is at or above
                        // the value.
                        int value = 0;
                        if (int.TryParse(condValue, out value))
                        {
                            LingQLvConfigData levelConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.LINGQI_LEVEL, roleData.getLingQiLevel()) as LingQLvConfigData;
                            if (levelConfig != null)
                            {
                                if (levelConfig.getRank() >= value)
                                {
                                    ++result;
                                }
                            }
                        }
                    }
                }
                else if (condType.Equals(SKIP_COND_LING_QI_EXP_FULL))
                {
                    //LING_QI_EXP_FULL
                    IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                    // Matches when the next ling qi level raises the rank and the current
                    // experience has reached the current level's range value; without a next level
                    // config there is no match.
                    if (player != null)
                    {
                        int level = player.getRoleData().getLingQiLevel();
                        int exp = player.getRoleData().getLingQiExp();

                        LingQLvConfigData levelConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.LINGQI_LEVEL, level) as LingQLvConfigData;
                        if (levelConfig != null)
                        {
                            LingQLvConfigData nextConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.LINGQI_LEVEL, level + 1) as LingQLvConfigData;
                            if (nextConfig != null)
                            {
                                int levelRank = levelConfig.getRank();
                                int nextLevelRank = nextConfig.getRank();
                                if (nextLevelRank > levelRank && exp >= levelConfig.getExpRange().m_value)
                                {
                                    ++result;
                                }
                            }
                        }
                    }
                }
                else if (condType.Equals(SKIP_COND_LING_SHOU_ACTIVE_EXP_FULL))
                {
                    //LING_SHOU_ACTIVE_EXP_FULL|20101
                    int typeId = 0;
                    // Matches when the ling shou of that type exists and its active experience has
                    // reached the configured active experience.
                    if (int.TryParse(condValue, out typeId) && typeId > 0)
                    {
                        ClientLingShouInfo lsInfo = AppCC.instance.itemController.getLingShou(typeId);
                        if (lsInfo != null)
                        {
                            //活力经验满
                            LingShouConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.LINGSHOU, typeId) as LingShouConfigData;
                            if (config != null && lsInfo.active_exp >= config.getActiveExp())
                            {
                                ++result;
                            }
                        }
                    }
                }
                else if (condType.Equals(SKIP_COND_LING_SHI_EQUIPED))
                {
                    //LING_SHI_EQUIPED|10007|0
                    index = condValue.IndexOf('|');
                    if (index != -1)
                    {
                        string lsItemTypeIdStr = condValue.Substring(0, index);
                        string lsIndexStr = condValue.Substring(index + 1);
                        int lsItemTypeId = 0;
                        if (int.TryParse(lsItemTypeIdStr, out lsItemTypeId))
                        {
                            int lsIndex = 0;
                            if (int.TryParse(lsIndexStr, out lsIndex) && lsItemTypeId > 0)
                            {
                                ClientLingShouInfo lsInfo = AppCC.instance.itemController.getLingShou(lsItemTypeId);
                                if (lsInfo != null && lsInfo.equip_infos.Count > 0)
                                {
                                    int equipTotal = lsInfo.equip_infos.Count;
                                    for (int j = 0; j < equipTotal; j++)
                                    {
                                        if (lsInfo.equip_infos[j].key == lsIndex && lsInfo.equip_infos[j].value > 0)
                                        {
                                            ++result;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (condType.Equals(SKIP_COND_NPET_EQUIPED))
                {
                    // Matches when a pet is equipped in the given slot index.
                    int index2 = 0;
                    if (int.TryParse(condValue, out index2))
                    {
                        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                        if (roleData != null)
                        {
                            string petUID = roleData.getEquipPetUID(index2);
                            if (!string.IsNullOrEmpty(petUID))
                            {
                                ++result;
                            }
                        }
                    }
                }
                else if (condType.Equals(SKIP_COND_NPET_NOT_EQUIPED))
                {
                    // Matches when the given slot index holds no pet.
                    int index2 = 0;
                    if (int.TryParse(condValue, out index2))
                    {
                        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                        if (roleData != null)
                        {
                            string petUID = roleData.getEquipPetUID(index2);
                            if (string.IsNullOrEmpty(petUID))
                            {
                                ++result;
                            }
                        }
                    }
                }
                else if (condType.Equals(SKIP_COND_NO_EXP_NPET))
                {
                    //NO_EXP_NPET
                    if (!ApplicationControllerCenter.getInstance().itemController.hasExpPet())
                    {
                        ++result;
                    }
                }            
            }

            // Every entry must match (AND). An unknown condition type never adds to result, so it
            // blocks the skip. An entry with an empty type is skipped but still counted in total,
            // so it also blocks the skip.
            return result == total;
        }

        /// <summary>
        /// The param value 1 also hides the loading screen; all windows are then hidden and their
        /// completion starts loading the CG level.
        /// </summary>
        protected void onCGSceneBlackComplete(object param)
        {
            if (param is int)
            {
                int blackEnd = (int)param;
                if (blackEnd == 1)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.LOADING_HIDE);
                }
            }            
            ApplicationControllerCenter.getInstance().windowApplicationController().hideAllWindows(onCGSceneWindowHideComplete);
        }

        /// <summary>
        /// Re-checks that the current guide is still on a CG step before loading, so a guide
        /// replaced while windows were hiding does not load a level; the play name is both the
        /// level and asset name.
        /// </summary>
        protected void onCGSceneWindowHideComplete()
        {
            //先放这里 增加后面已有fadescreen进度广播
            if (m_currentGuide != null)
            {
                GuideStepConfigData currentStep = m_currentGuide.getCurrentStep();
                if (currentStep != null && currentStep.getGuideType() == GuideStepConfigData.GUIDE_TYPE_CG)
                {
                    string levelName = currentStep.getPlayName();
                    ApplicationControllerCenter.getInstance().loadApplicationController().startBackgroundLoad(LoadApplicationController.LoadAssetType.LevelPart,levelName, levelName);
                }
            }
        }
                    
        /// <summary>
        /// Sets up one story step with three parallel parts, a movie or level, a scene trigger and
        /// a talk line. Each part reports its own notification, and notifyGuideComplete collects
        /// them as story end conditions. first and last add the enter or exit UI trigger.
        /// </summary>
        protected void showStoryGuide(GuideBag guideBag, GuideStepConfigData currentStep, bool first = false, bool last = false)
        {
            lockOrUnlockUIEvent(currentStep, true);
            lockOrUnlockJoystick(currentStep, true);
            lockOrUnlockSceneEvent(currentStep, true);

            // Story mode hides the player's header and other players; notifyGuideComplete or
            // onStoryTriggerSkipComplete shows them again at the end.
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().showHeaderInfo(false);
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_HIDE_OTHER_PLAYER);

            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.STORY_MODE, true);

            // The first and last story steps also wait for their enter or exit UI trigger.
            guideBag.initStoryEndConditions(first || last);

            // Despite its name, this is true in skip mode, and in that mode each part below
            // reports completion immediately.
            bool hasNoSkip = isGuideSkipMode();
            if (first)
            {
                // On the first step followers are hidden unless the step needs them, and the enter
                // UI trigger sends GUIDE_FIRST_STORY_NEXT when it finishes.
                if (!currentStep.needShowFollow())
                {
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().hideMyFollows(false);
                }
                showUITrigger((int)GuideDefine.TRIGGER_FIRST_STORY_GUIDE_ENTER, guideBag, onFirstStoryUITriggerComplete,false);
            }
            else if (last)
            {
                //判断一下是否需要黑场
                if(currentStep.getEndNoti().Contains(ApplicationNotificationCenter.GUIDE_BACK_MAIN_CITY))
                {
                    showUITrigger((int)GuideDefine.TRIGGER_LAST_STORY_GUIDE_EXIT_WITH_BLACK, guideBag, onLastStoryUITriggerComplete, false);
                }
                else
                {
                    showUITrigger((int)GuideDefine.TRIGGER_LAST_STORY_GUIDE_EXIT, guideBag, onLastStoryUITriggerComplete, false);
                }                
            }
            //控制左上角显示
            else if(!hasNoSkip&&m_listener!=null && canSkipGuide(currentStep.getGuideId()))
            {                
                m_listener.onGuideShowSkip(currentStep,"skip_talk");
            }
            //剧情
            //没有立绘时和黑场时 立绘不播放
            if (hasNoSkip)
            {
                notifyGuideComplete(GuideNotifications.GUIDE_MOVIE_NEXT);
            }   
            else if (string.IsNullOrEmpty(currentStep.getMovie()))
            {
                if (!string.IsNullOrEmpty(currentStep.getPlayName()))
                {
                    string levelName = currentStep.getPlayName();
                    ApplicationControllerCenter.getInstance().loadApplicationController().startBackgroundLoad(LoadApplicationController.LoadAssetType.LevelPart,levelName, levelName);
                }
                else
                {
                    notifyGuideComplete(GuideNotifications.GUIDE_MOVIE_NEXT);
                }
            }
            else
            {                
                if (!playMovie(currentStep.getMovie(), currentStep.getMovieSkip(), currentStep.getMovieLength()))
                {
                    notifyGuideComplete(GuideNotifications.GUIDE_MOVIE_NEXT);
                }
            }                

            //转场
            if (hasNoSkip && !last)
            {
                //最后一次的黑场恢复在UI_TRIGGER里完成
                playTrigger(currentStep.getContainerName(), currentStep.getTargetName(), hasNoSkip);
                notifyGuideComplete(GuideNotifications.GUIDE_TRIGGER_NEXT);
            }
            else
            {
                // With no usable trigger target, trigger-next is sent at once so the step does not
                // wait on it.
                if (!playTrigger(currentStep.getContainerName(), currentStep.getTargetName(), hasNoSkip))
                {
                    notifyGuideComplete(GuideNotifications.GUIDE_TRIGGER_NEXT);
                }
            }

            //对话
            if (hasNoSkip)
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.HIDE_STORY_TALK);
                notifyGuideComplete(GuideNotifications.GUIDE_TALK_NEXT);
            }
            else if (!playTalk(currentStep.getNPCName(), currentStep.getText(), currentStep.getAudio(), currentStep.getNPCAtlasID(), currentStep.getTime()))
            {
                notifyGuideComplete(GuideNotifications.GUIDE_TALK_NEXT);
            }
            else
            {
                lockOrUnlockUIEvent(currentStep, false);
            }
        }

        /// <summary>
        /// Ignores callbacks for a guide that has since been replaced; otherwise it shows the skip
        /// button outside skip mode and sends GUIDE_FIRST_STORY_NEXT, which counts as one story end
        /// condition.
        /// </summary>
        protected void onFirstStoryUITriggerComplete(object param)
        {
            // Ignores callbacks meant for a guide that has since been replaced.
            if (m_currentGuide != null && m_currentGuide == param as GuideBag)
            {
                if(!isGuideSkipMode() && m_listener!=null && canSkipGuide(m_currentGuide.guideId))
                {
                    m_listener.onGuideShowSkip(m_currentGuide.getCurrentStep(), "skip_talk");
                }
                notifyGuideComplete(GuideNotifications.GUIDE_FIRST_STORY_NEXT);
            }
        }

        /// <summary>
        /// Clears the listener's UI trigger visuals and sends the same GUIDE_FIRST_STORY_NEXT, so
        /// the exit trigger finishing satisfies the last step's extra condition.
        /// </summary>
        protected void onLastStoryUITriggerComplete(object param)
        {
            if (m_currentGuide != null && m_currentGuide == param as GuideBag)
            {
                if (m_listener != null)
                {
                    m_listener.onUITriggerClear();
                }
                notifyGuideComplete(GuideNotifications.GUIDE_FIRST_STORY_NEXT);
            }
        }

        protected void showNextGuideStep()
        {
            // Requires m_currentGuide to be set; the previous step is kept so its pause and end
            // notification can be handled.
            GuideStepConfigData prevStep = m_currentGuide.getCurrentStep();
            // Advancing may land on a step with an unmet start condition. The previous step's
            // pause is then restored and the listener pauses it, so the guide waits without both
            // steps active.
            m_currentGuide.addStep();
            GuideStepConfigData currentStep = m_currentGuide.getCurrentStep();
            bool isOpen = true;
            if (currentStep != null)
            {
                //新引导 要判断前一个引导是否还在执行
                if (!canSkipStep(currentStep) && currentStep.getStartConditions() != null && currentStep.getStartConditions().Length > 0 && !isStartConditionComplete(m_currentGuide, currentStep))
                {
                    isOpen = false;
                    setGuidePause(prevStep.getPause(), true);

                    //停掉前一个旧步骤
                    if (m_listener != null)
                    {
                        m_listener.onGuidePause(prevStep);
                    }
                }
                else
                {
                    setGuidePause(currentStep.getPause(), false);
                    sendGuideStepNoti(currentStep.getStartNoti());
                }
            }
            else
            {
                //所有流程表结束
                if (prevStep != null)
                {
                    setGuidePause(prevStep.getPause(), true);
                    sendGuideStepNoti(prevStep.getEndNoti());
                }
                lockOrUnlockSceneEvent(null, false);
                lockOrUnlockJoystick(prevStep, false);
            }

            if (isOpen)
            {
                // Statistics run even for a null step, which sendStatistics ignores.
                sendStatistics(currentStep);

                //新快捷 故事流程简化
                if (currentStep != null && currentStep.getGuideType() == GuideStepConfigData.GUIDE_TYPE_STORY_TALK)
                {
                    if (doSkipStoryStep(currentStep))
                    {
                        return;
                    }

                    // On the last story step the exit setup runs, and then story mode is turned
                    // off and every story talk box hidden.
                    if (m_currentGuide.isStepEnd())
                    {
                        showStoryGuide(m_currentGuide, currentStep, false, true);
                        GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.STORY_MODE, false);
                        ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.HIDE_ALL_STORY_TALK);
                    }
                    else
                    {
                        showStoryGuide(m_currentGuide, currentStep, false, false);
                    }
                }
                else
                {
                    // When the guide has run past its last step, currentStep is null here,
                    // doSkipStep returns false, and onGuideStart receives null.
                    if (doSkipStep(currentStep))
                    {
                        return;
                    }

                    if (m_listener != null)
                    {
                        m_listener.onGuideStart(currentStep);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards to the listener only; guide state is not touched.
        /// </summary>
        public void tryShowCurrentGuide()
        {
            if (m_listener != null)
            {
                m_listener.onShowCurrentGuide();
            }
        }

        public void tryHideCurrentGuide()
        {
            if (m_listener != null)
            {
                m_listener.onHideCurrentGuide();
            }
        }

        /// <summary>
        /// Replays the current step with the start check bypassed, after clearing cached
        /// conditions, so a guide interrupted by window changes can show again.
        /// </summary>
        public void tryReShowCurrentGuide()
        {
            if (m_currentGuide == null)
            {
                return;
            }

            GuideStepConfigData currentStep = m_currentGuide.getCurrentStep();
            if (currentStep == null)
            {
                return;
            }

            // When the start condition is still unmet and was never fully collected, the code
            // steps back one step, if the previous step is not skippable, and replays from there
            // with the start check bypassed.
            if (currentStep.getStartConditions() != null && currentStep.getStartConditions().Length > 0 && !isStartConditionComplete(m_currentGuide, currentStep))
            {
                //全显示不了需要回退 全回退一定会回退到
                if (!m_currentGuide.isStepStartConditionFull(currentStep))
                {
                    GuideStepConfigData prevStep = m_currentGuide.getLastStep();
                    if (prevStep != null && !canSkipStep(prevStep))
                    {
                        m_currentGuide.clearStepConditionCache(prevStep);
                        m_currentGuide.clearStepStartConditionCache(currentStep);
                        // The step index is moved back directly, so showGuide replays the previous
                        // step, whose cached conditions were cleared above.
                        m_currentGuide.currentStep--;
                        showGuide(m_currentGuide, false, true);
                    }
                }
                else
                {
                    // When all start conditions were collected but the window check still fails,
                    // the step's condition cache is cleared and it is replayed as is.
                    m_currentGuide.clearStepConditionCache(currentStep);
                    showGuide(m_currentGuide, false, true);
                }
            }
            else
            {
                //故事时 判断已完成
                m_currentGuide.clearStepConditionCache(currentStep);
                showGuide(m_currentGuide, false, true);
            }
        }

        /// <summary>
        /// Handles the skip button: guides without the can-skip flag and the listed immediate types
        /// are ignored, and the rest are skipped in a way that fits the current step type.
        /// </summary>
        public void trySkipCurrentGuide()
        {
            if (m_currentGuide == null)
            {
                return;
            }
            if (!m_currentGuide.guideCanSkip)
            {
                return;
            }
            //不能跳过的
            if (m_currentGuide.guideType == GuideStepConfigData.GUIDE_TYPE_ENTERSCENE ||
                m_currentGuide.guideType == GuideStepConfigData.GUIDE_TYPE_RECORD ||
                m_currentGuide.guideType == GuideStepConfigData.GUIDE_TYPE_NEWSYSTEM ||
                m_currentGuide.guideType == GuideStepConfigData.GUIDE_TYPE_CG ||
                m_currentGuide.guideType == GuideStepConfigData.GUIDE_TYPE_GUIDEARROW ||
                m_currentGuide.guideType == GuideStepConfigData.GUIDE_TYPE_PROMPT||
                m_currentGuide.guideType == GuideStepConfigData.GUIDE_TYPE_SIMPLE_PROMPT)
            {
                return;
            }

            //标识当前会跳过的
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SKIP_CURRENT_GUIDE, true);

            // SKIP_CURRENT_GUIDE makes isGuideSkipMode true until onGuideVisualComplete or
            // onGuideVisualCompleteOnReset sets it back, so every step reached during the skip is
            // also skipped.
            GuideStepConfigData currentStep = m_currentGuide.getCurrentStep();
            if (m_listener != null)
            {
                m_listener.onGuideHideSkip(currentStep, string.Empty);
            }

            if (currentStep != null)
            {
                if (currentStep.getGuideType() == GuideStepConfigData.GUIDE_TYPE_STORY_TALK)
                {
                    doSkipAndBreakStroyStep(currentStep);
                }
                else if (currentStep.getGuideType() == GuideStepConfigData.GUIDE_TYPE_TALK || currentStep.getGuideType() == GuideStepConfigData.GUIDE_TYPE_NPC_TALK)
                {
                    //直接跳对完成
                }
                else if (currentStep.getGuideType() == GuideStepConfigData.GUIDE_TYPE_TRIGGER)
                {
                    doSkipTriggerStep(currentStep);
                }
                else
                {
                    doSkipStep(currentStep);
                }
            }
            else
            {
                // With no current step the guide is ended directly through completeActivatedGuide.
                completeActivatedGuide();
            }
        }

        /// <summary>
        /// Unknown guide ids cannot be skipped.
        /// </summary>
        public bool canSkipGuide(int guideID)
        {
            GuideBag guide = null;
            if (!m_guideMap.TryGetValue(guideID, out guide))
            {
                return false;
            }

            return canSkipGuide(guide);
        }

        //是否可以跳过
        public bool canSkipGuide(GuideBag guideBag)
        {
            if (!guideBag.guideCanSkip)
            {
                return false;
            }
            //不能跳过的
            if (guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_ENTERSCENE ||
                guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_RECORD ||
                guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_NEWSYSTEM ||
                guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_CG ||
                guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_GUIDEARROW ||
                guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_PROMPT ||
                guideBag.guideType == GuideStepConfigData.GUIDE_TYPE_SIMPLE_PROMPT)
            {
                return false;
            }
            // Guides with a single step never offer skipping, even with the can-skip flag set.
            if (guideBag.getStepCount() <= 1)
            {
                return false;
            }            
            return true;
        }

        public bool hasGuide()
        {
            return m_currentGuide != null;
        }

        public bool isGuideSkipMode()
        {
            // Skip mode is on either through the global skip setting or while a skip of the
            // current guide is in progress.
            return GameCommonInfo.bSkipGuide || GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.SKIP_CURRENT_GUIDE);
        }

        /// <summary>
        /// Feeds a start notification to the current step. Only function, story and new-system
        /// guides wait for start conditions, and the step shows once the bag reports its start
        /// conditions full.
        /// </summary>
        public void notifyGuideStart(string notification)
        {
            if (m_currentGuide == null)
            {
                return;
            }
            if (m_currentGuide.guideType != GuideStepConfigData.GUIDE_TYPE_FUNCTION && m_currentGuide.guideType != GuideStepConfigData.GUIDE_TYPE_STORY_TALK && m_currentGuide.guideType != GuideStepConfigData.GUIDE_TYPE_NEWSYSTEM)
            {
                return;
            }

            GuideStepConfigData currentStep = m_currentGuide.getCurrentStep();
            if (currentStep != null)
            {
                // The bag returns a status for the notification; only TRY_START and TRY_START_STEP
                // go on to the full-conditions check.
                int startConditionStatus = m_currentGuide.addStepStartCondition(currentStep, notification);

                //try start
                if (startConditionStatus == GuideDefine.START_COND_TYPE_TRY_START || startConditionStatus == GuideDefine.START_COND_TYPE_TRY_START_STEP)
                {
                    if (m_currentGuide.isStepStartConditionFull(currentStep))
                    {
                        sendStatistics(currentStep);
                        sendGuideStepNoti(currentStep.getStartNoti());

                        if (m_currentGuide.guideType == GuideStepConfigData.GUIDE_TYPE_NEWSYSTEM)
                        {
                            lockOrUnlockUIEvent(currentStep, true);

                            NewSysOpenVO sOpenVO = new NewSysOpenVO();
                            sOpenVO.iconSpriteName = m_currentGuide.getCurrentStep().getPlayName();
                            sOpenVO.content = m_currentGuide.getCurrentStep().getText();

                            // Empty guide values or play names leave the type and system id at
                            // their defaults instead of being parsed.
                            string guideValue = m_currentGuide.getCurrentStep().getGuildValueAt(0);
                            if(!string.IsNullOrEmpty(guideValue))
                            {
                                sOpenVO.type = int.Parse(guideValue);
                            }

                            if (sOpenVO.type == NewSysOpenVO.TYPE_MAIN)
                            {
                                string playName = m_currentGuide.getCurrentStep().getPlayName();
                                if (!string.IsNullOrEmpty(playName))
                                {
                                    sOpenVO.systemID = int.Parse(playName);
                                }
                            }

                            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_NEW_SYS_OPEN, sOpenVO);
                        }
                        else
                        {
                            // Other guide types apply the pause mode and then either set up the
                            // story step or start the step through the listener.
                            setGuidePause(currentStep.getPause(), false);

                            if (currentStep.getGuideType() == GuideStepConfigData.GUIDE_TYPE_STORY_TALK)
                            {
                                if (doSkipStoryStep(currentStep))
                                {
                                    return;
                                }

                                showStoryGuide(m_currentGuide, currentStep);
                            }
                            else
                            {
                                if (doSkipStep(currentStep))
                                {
                                    return;
                                }

                                if (m_listener != null)
                                {
                                    m_listener.onGuideStart(currentStep);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Feeds a completion notification to the current guide; each guide type accepts its own
        /// notification names, and any other name is ignored.
        /// </summary>
        public void notifyGuideComplete(string notification)
        {
            if (m_currentGuide == null)
            {
                return;
            }
            GuideStepConfigData currentStep = m_currentGuide.getCurrentStep();
            //剧情对白的状态走这
            if (m_currentGuide.guideType == GuideStepConfigData.GUIDE_TYPE_TALK || m_currentGuide.guideType == GuideStepConfigData.GUIDE_TYPE_NPC_TALK)
            {
                if (notification.Equals(GuideNotifications.GUIDE_TALK_NEXT))
                {
                    //FIX 特殊 直接停止
                    ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio(currentStep.getAudio(),false);

                    sendGuideStepNoti(currentStep.getEndNoti());
                    // The talk path moves the step index directly and sends the next step's start
                    // notification; the talk view shows the next line.
                    m_currentGuide.currentStep++;
                    GuideStepConfigData nextStep = m_currentGuide.getCurrentStep();
                    if (nextStep != null)
                    {
                        sendGuideStepNoti(nextStep.getStartNoti());
                    }
                }
                else if (notification.Equals(GuideNotifications.GUIDE_TALK_COMPLETE))
                {
                    //FIX 特殊 直接停止
                    ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio(currentStep.getAudio(), false);

                    // Talk guides end with their scene and joystick locks released before the
                    // listener's end visuals.
                    lockOrUnlockSceneEvent(currentStep, false);
                    lockOrUnlockJoystick(currentStep, false);

                    if (m_listener != null)
                    {
                        m_listener.onGuideEnd(currentStep, onGuideVisualComplete);
                    }
                    else
                    {
                        onGuideVisualComplete(currentStep);
                    }
                }
            }
            else if (m_currentGuide.guideType == GuideStepConfigData.GUIDE_TYPE_CG)
            {
                //电影CG类
                if (notification.Equals(GuideNotifications.GUIDE_MOVIE_NEXT))
                {
                    lockOrUnlockSceneEvent(currentStep, false);
                    lockOrUnlockJoystick(currentStep, false);
                    onGuideVisualComplete(currentStep);
                }
            }
            else if (m_currentGuide.guideType == GuideStepConfigData.GUIDE_TYPE_PROMPT)
            {
                //提示类
                if (notification.Equals(GuideNotifications.GUIDE_PROMPT_NEXT))
                {
                    lockOrUnlockSceneEvent(currentStep, false);
                    lockOrUnlockJoystick(currentStep, false);
                    onGuideVisualComplete(currentStep);
                }
            }
            else
            {
                // A guide whose step index has run past its steps is dropped here without
                // teardown.
                if (currentStep == null)
                {
                    m_currentGuide = null;
                    return;
                }
                bool complete = false;
                bool isAutoBreakStory = false;
                if (currentStep.getGuideType() == GuideStepConfigData.GUIDE_TYPE_STORY_TALK)
                {
                    bool hasStoryConsume = false;
                    isAutoBreakStory = true;
                    // A story step needs both its story-end conditions, which are movie, trigger
                    // and talk, and any configured end conditions. At least one of them must have
                    // been consumed by this notification.
                    if (m_currentGuide.addStepStoryEndCondition(currentStep, notification))
                    {
                        hasStoryConsume = true;
                    }
                    if (currentStep.hasEndConditions())
                    {
                        if (m_currentGuide.addStepCondition(currentStep, notification))
                        {
                            hasStoryConsume = true;
                        }
                        if (hasStoryConsume && m_currentGuide.isStepStoryEndConditionFull(currentStep) && m_currentGuide.isStepConditionFull(currentStep))
                        {
                            complete = true;
                        }
                    }
                    else
                    {
                        if (hasStoryConsume && m_currentGuide.isStepStoryEndConditionFull(currentStep))
                        {
                            complete = true;
                        }
                    }
                }
                else if (currentStep.hasEndConditions())
                {
                    if (m_currentGuide.addStepCondition(currentStep, notification) && m_currentGuide.isStepConditionFull(currentStep))
                    {
                        complete = true;
                    }
                }
                else
                {
                    // With no end conditions, any notification completes the step.
                    complete = true;
                }

                // In normal play the next step runs on the next frame, so the current completion
                // callbacks finish first. In skip mode it runs at once so the skip chain unwinds
                // in one call.
                if (complete)
                {
                    if (!m_currentGuide.isStepEnd())
                    {
                        ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio(currentStep.getAudio(), false);

                        sendGuideStepNoti(currentStep.getEndNoti());
                        if (isGuideSkipMode())
                        {
                            showNextGuideStep();
                        }
                        else
                        {
                            GlobalTimer.getInstance().addNextFrameExecute(showNextGuideStep);
                        }
                    }
                    else if (isAutoBreakStory)
                    {
                        if (currentStep == null || !currentStep.getEndNoti().Contains(ApplicationNotificationCenter.GUIDE_BACK_MAIN_CITY))
                        {
                            ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().showHeaderInfo(true);
                            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_SHOW_OTHER_PLAYER);
                        }
                        //是否要唤起出战英雄头像
                        if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_COPY)
                        {
                            GameFunction.showMediator(WindowMediatorNameDefine.BATTLE_MEDIATOR);
                            GameFunction.showMediator(WindowMediatorNameDefine.CONTROL_PANEL_MEDIATOR);
                        }

                        //FIX 特殊 故事是显示跳过 自然跳过时要通知去掉显示
                        if (m_listener != null)
                        {
                            m_listener.onGuideHideSkip(currentStep, string.Empty);
                        }

                        onGuideVisualComplete(currentStep);
                        ApplicationControllerCenter.getInstance().myPlayerApplicationController().showMyFollows(false, false);
                    }
                    else if (m_listener != null)
                    {
                        m_listener.onGuideEnd(currentStep, onGuideVisualComplete);
                    }
                    else
                    {
                        onGuideVisualComplete(currentStep);
                    }
                }
            }
        }

        //完成后的清理activateGuid调用有
        protected void onGuideVisualComplete(GuideStepConfigData step)
        {
            onGuideVisualComplete(step, false);
        }

        /// <summary>
        /// Final teardown of a guide: releases locks, restores the control panel, path finding and
        /// pause mode, drops the current guide and sends the step's end notification. With clear
        /// true, every lock is released no matter what follows.
        /// </summary>
        protected void onGuideVisualComplete(GuideStepConfigData step,bool clear)
        {
            lockOrUnlockUIEvent(step, false, clear);
            lockOrUnlockJoystick(step, false, clear);

            lockOrUnlockSceneEvent(step, false, clear);

            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FUNCTION_GUIDE_NOW, false);
            if (ApplicationControllerCenter.getInstance().windowApplicationController().isControlCanShow())
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.SHOW_CONTROLPANEL);
            }

            // Path finding resumes unless the step asks to skip it.
            if (step == null || !step.skipFindPath())
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_RESUME_PATH_FIND);
            }

            // The first-guide mode shows the scene UI only when no non-function guide is chained
            // next.
            bool showUI = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FIRST_GUIDE_MODE);
            if (showUI)
            {
                showUI = step == null || !hasNextGuideWithoutFunction(step);
            }

            // The skip flag is reset here so a skip never carries over into the next guide.
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SKIP_CURRENT_GUIDE, false);

            if (step != null)
            {
                if(DebugInfo.DEBUG)
                {
                    Debug.Log(string.Format("onGuideVisualComplete [{0}::{1}::{2}]",step.getGuideId(),step.getGuideType(),clear));
                }

                ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio(step.getAudio(), false);

                setGuidePause(step.getPause(), true);
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FRESHMAN_GUIDE_ID, 0);

                if (m_currentGuide != null)
                {
                    m_currentGuide.clearCache();
                }   
                // The current guide is dropped before the end notification runs, so a
                // DoStartGuideNoti in that notification can install a new guide without this
                // method clearing it afterwards.
                m_currentGuide = null;
                sendGuideStepNoti(step.getEndNoti());
            }

            if (showUI)
            {
                if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FIRST_GUIDE_MODE))
                {
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FIRST_GUIDE_MODE, false);
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GUIDE_SHOW_SCENE_UI);
                }
            }
        }

        /// <summary>
        /// Reset teardown: always releases every lock, and sends no end notification, no
        /// path-finding resume and no scene UI notification.
        /// </summary>
        protected void onGuideVisualCompleteOnReset(GuideStepConfigData step)
        {
            lockOrUnlockUIEvent(step, false, true);
            lockOrUnlockJoystick(step, false, true);

            lockOrUnlockSceneEvent(step, false, true);

            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FUNCTION_GUIDE_NOW, false);
            if (ApplicationControllerCenter.getInstance().windowApplicationController().isControlCanShow())
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.SHOW_CONTROLPANEL);
            }

            bool showUI = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FIRST_GUIDE_MODE);
            if (showUI)
            {
                showUI = step == null || !hasNextGuideWithoutFunction(step);
            }

            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SKIP_CURRENT_GUIDE, false);

            if (step != null)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio(step.getAudio(), false);

                setGuidePause(step.getPause(), true);
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FRESHMAN_GUIDE_ID, 0);

                if (m_currentGuide != null)
                {
                    m_currentGuide.clearCache();
                }
                m_currentGuide = null;
            }

            if (showUI)
            {
                if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FIRST_GUIDE_MODE))
                {
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FIRST_GUIDE_MODE, false);
                }
            }
        }

        /// <summary>
        /// Locking always sets the flag. Unlocking without clear keeps the scene locked while the
        /// step's end notification chains into another pending guide, so consecutive guides do not
        /// release input between them.
        /// </summary>
        protected void lockOrUnlockSceneEvent(GuideStepConfigData step, bool lockOrNot, bool clear = false)
        {
            //必要时控制其它事件的触发
            if (lockOrNot)
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_SCENE_EVENT, true);
            }
            else if (clear)
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_SCENE_EVENT, false);
            }
            else if (!hasNextGuide(step))
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_SCENE_EVENT, false);
            }
        }

        /// <summary>
        /// Non-story, non-condition steps unlock UI at once. Story and condition steps stay locked
        /// while a chained guide follows.
        /// </summary>
        protected void lockOrUnlockUIEvent(GuideStepConfigData step, bool lockOrNot, bool clear = false)
        {
            if (lockOrNot)
            {
                UIRootWrapper.instance.disableGlobalEvent(this);
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_UI_EVENT, true);
            }
            else if (clear)
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_UI_EVENT, false);
                UIRootWrapper.instance.enableGlobalEvent(this);
            }
            else if (step.getGuideType() != GuideStepConfigData.GUIDE_TYPE_FUNCTION && step.getGuideType() != GuideStepConfigData.GUIDE_TYPE_STORY_TALK)
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_UI_EVENT, false);
                UIRootWrapper.instance.enableGlobalEvent(this);
            }
            else if (!hasNextGuide(step))
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_UI_EVENT, false);
                UIRootWrapper.instance.enableGlobalEvent(this);
            }
        }

        /// <summary>
        /// On unlock without clear, a null step leaves the joystick locked; with a step, the same
        /// chaining rule as lockOrUnlockUIEvent applies.
        /// </summary>
        protected void lockOrUnlockJoystick(GuideStepConfigData step, bool lockOrNot, bool clear = false)
        {
            if (lockOrNot)
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.DISABLE_CONTROLPANEL);
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_JOYSTICK_STATE, true);
            }
            else if (clear)
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_JOYSTICK_STATE, false);
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENABLE_CONTROLPANEL);
            }//是不是结束步骤的回调，并判断是否还有后续步骤
            else if (step != null)
            {
                if (step.getGuideType() != GuideStepConfigData.GUIDE_TYPE_FUNCTION && step.getGuideType() != GuideStepConfigData.GUIDE_TYPE_STORY_TALK)
                {
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_JOYSTICK_STATE, false);
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENABLE_CONTROLPANEL);
                }
                else if (!hasNextGuide(step))
                {
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_JOYSTICK_STATE, false);
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENABLE_CONTROLPANEL);
                }
            }
        }

        //各个执行流程
        protected bool playMovie(string movie, bool canSkip, float time)
        {
            if (string.IsNullOrEmpty(movie))
            {
                return false;
            }
            return UIRootWrapper.instance.playMovie(movie, canSkip, time, onMovieComplete);
        }

        /// <summary>
        /// Starts a scene trigger target for a story step, preferring realTarget when set. The
        /// trigger is also passed as the callback param so onTriggerComplete can match it. Returns
        /// false when there is no trigger target or component.
        /// </summary>
        protected bool playTrigger(string containerName, string targetName, bool skip)
        {
            GuideTarget target = getGuideTarget(containerName, targetName, string.Empty);
            if (target == null)
            {
                return false;
            }
            if (target.targetType != GuideTarget.TargetType.Trigger)
            {
                return false;
            }

            GameObject triggerObj = target.realTarget != null ? target.realTarget : target.gameObject;
            SceneTriggerPoint trigger = triggerObj.GetComponent<SceneTriggerPoint>();
            if (trigger == null)
            {
                return false;
            }

            m_currentStoryTrigger = trigger;
            if (trigger is SceneCameraTriggerPoint)
            {
                TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_GUIDE, trigger as SceneCameraTriggerPoint, onTriggerComplete, m_currentStoryTrigger, skip);
            }
            else
            {
                IPlayer myPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                TriggerManager.instance.startTriggerWith(TriggerManager.TRIGGER_SRC_GUIDE, trigger, myPlayer.getFighter(), onTriggerComplete, m_currentStoryTrigger, skip);
            }
            return true;
        }

        //FIX 对白控制显示与隐藏
        protected bool playTalk(string title, string text, string audio, string npctalkatlasID, float time)
        {
            if (string.IsNullOrEmpty(text))
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.HIDE_STORY_TALK);  
                return false;
            }

            StoryTalkVO storyVO = new StoryTalkVO();
            storyVO.title = title;
            storyVO.text = text;
            storyVO.audio = audio;
            storyVO.time = time;
            storyVO.npcTalkSpID = npctalkatlasID;
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.SHOW_STORY_TALK, storyVO);

            return true;
        }

        /// <summary>
        /// Only the completion of the trigger started last counts; older completions are ignored.
        /// </summary>
        protected void onTriggerComplete(SceneTriggerPoint point, object param)
        {
            if (m_currentStoryTrigger != null && m_currentStoryTrigger == param)
            {
                m_currentStoryTrigger = null;                
                notifyGuideComplete(GuideNotifications.GUIDE_TRIGGER_NEXT);
            }
        }
        
        /// <summary>
        /// Completes a skipped trigger step; completions for another guide or without a step param
        /// are ignored.
        /// </summary>
        protected void onTriggerSkipComplete(SceneTriggerPoint point, object param)
        {
            if (m_currentGuide == null)
            {
                return;
            }

            GuideStepConfigData currentStep = param as GuideStepConfigData;
            if (currentStep == null)
            {
                return;
            }
            if (currentStep.getGuideId() != m_currentGuide.guideId)
            {
                return;
            }

            if (!m_currentGuide.isStepEnd())
            {
                sendGuideStepNoti(currentStep.getEndNoti());
                showNextGuideStep();
            }
            else
            {
                if (m_listener != null)
                {
                    m_listener.onGuideEnd(currentStep, onGuideVisualComplete);
                }
                else
                {
                    onGuideVisualComplete(currentStep);
                }
            }
        }

        /// <summary>
        /// Like onTriggerSkipComplete but without the guide id check; on the last step it also runs
        /// the end-of-story teardown.
        /// </summary>
        protected void onStoryTriggerSkipComplete(SceneTriggerPoint point, object param)
        {
            if (m_currentGuide == null)
            {
                return;
            }

            GuideStepConfigData currentStep = param as GuideStepConfigData;
            if (currentStep == null)
            {
                return;
            }

            if (!m_currentGuide.isStepEnd())
            {
                sendGuideStepNoti(currentStep.getEndNoti());
                showNextGuideStep();
            }
            else
            {
                if (currentStep == null || !currentStep.getEndNoti().Contains(ApplicationNotificationCenter.GUIDE_BACK_MAIN_CITY))
                {
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().showHeaderInfo(true);
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_SHOW_OTHER_PLAYER);
                }
                //FIX 特殊 故事是显示跳过 自然跳过时要通知去掉显示
                if (m_listener != null)
                {
                    m_listener.onGuideHideSkip(currentStep, string.Empty);
                }
                onGuideVisualComplete(currentStep);
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().showMyFollows(false, false);
            }
        }

        protected void onMovieComplete(string movieName)
        {
            // This expects a current guide to exist when a movie finishes.
            GuideStepConfigData currentStep = m_currentGuide.getCurrentStep();
            if (currentStep != null && currentStep.getMovie().Equals(movieName))
            {
                notifyGuideComplete(GuideNotifications.GUIDE_MOVIE_NEXT);
            }
        }

        /// <summary>
        /// Tells the lock helpers whether the step's end notification starts another guide that
        /// will still run, so locks can stay on between chained guides.
        /// </summary>
        protected bool hasNextGuide(GuideStepConfigData step)
        {
            if (step == null)
            {
                return false;
            }
            // The id is read between "DoStartGuideNoti" plus one separator character and the next
            // '|'. For "DoStartGuideNoti:205|X" that gives "205". A next guide that is already
            // complete or must be skipped counts as no next guide.
            int index = step.getEndNoti().IndexOf(DO_START_GUIDE_NOTI);
            if (index != -1)
            {
                // Boss-intro steps with an id inside the guide range never count as chaining, so
                // their locks release.
                if (step.getGuideId() > GuideDefine.GUIDE_BASE && step.getGuideId() < GuideDefine.GUIDE_ID_MAX && step.getGuideDisplay().Equals(GuideDefine.DISPLAY_BOSS_INTRO))
                {
                    return false;
                }

                index += DO_START_GUIDE_NOTI.Length + 1;
                string guideNext = string.Empty;
                int last = step.getEndNoti().IndexOf('|', index);
                if (last == -1)
                {
                    guideNext = step.getEndNoti().Substring(index);
                }
                else
                {
                    guideNext = step.getEndNoti().Substring(index, last - index);
                }
                int nextGuide = 0;
                // A value that does not parse, such as a list like 205,206, still counts as a
                // pending next guide.
                if (int.TryParse(guideNext, out nextGuide))
                {
                    if (isGuideComplete(nextGuide) || needSkipGuide(nextGuide))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the end notification starts a guide and none of the started guides is a
        /// function guide.
        /// </summary>
        protected bool hasNextGuideWithoutFunction(GuideStepConfigData step)
        {
            if (step == null)
            {
                return false;
            }
            return hasNextGuideWithoutFunction(step.getEndNoti());
        }

        protected bool hasNextGuideWithoutFunction(string endNoti)
        {
            int index = endNoti.IndexOf(DO_START_GUIDE_NOTI);
            if (index != -1)
            {
                return !hasNextFunctionGuide(endNoti);
            }
            return false;
        }

        /// <summary>
        /// Walks the '|' separated segments from the first DoStartGuideNoti, recursing on the
        /// remainder, and returns true when any started guide is a function guide. For
        /// "DoStartGuideNoti:205|DoStartGuideNoti:310" guide 205 is checked, then 310.
        /// </summary>
        protected bool hasNextFunctionGuide(string endNoti)
        {
            int index = endNoti.IndexOf(DO_START_GUIDE_NOTI);
            if (index != -1)
            {
                endNoti = endNoti.Substring(index);
                index = endNoti.IndexOf('|');
                string guideNext = string.Empty;
                if (index != -1)
                {
                    guideNext = endNoti.Substring(0, index);
                    if (isNextFunctionGuide(guideNext))
                    {
                        return true;
                    }

                    return hasNextFunctionGuide(endNoti.Substring(index + 1));
                }
                if (isNextFunctionGuide(endNoti))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The text after the first ':' is parsed as a single guide id, which must be in m_guideMap
        /// with the function guide type.
        /// </summary>
        protected bool isNextFunctionGuide(string noti)
        {
            int index = noti.IndexOf(NOTICATION_SPLIT);
            if (index != -1)
            {
                noti = noti.Substring(index + 1);
                int nextGuide = 0;
                if (int.TryParse(noti, out nextGuide))
                {
                    if (m_guideMap.ContainsKey(nextGuide) && m_guideMap[nextGuide].guideType == GuideStepConfigData.GUIDE_TYPE_FUNCTION)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The '|' separated commands are matched by substring in this fixed order, so a segment is
        /// handled by the first prefix it contains. The parameter starts one character after the
        /// prefix, past the separator. Any other segment is sent as a plain notification
        /// "name[:value[:int|float|string]]", and parse failures send 0.
        /// </summary>
        protected void sendGuideStepNoti(string notis)
        {
            if (!string.IsNullOrEmpty(notis))
            {
                string[] notisArr = notis.Split(new char[] { '|' });
                if (notisArr != null && notisArr.Length > 0)
                {
                    int index = -1;
                    string param = string.Empty;
                    int total = notisArr.Length;
                    for (int i = 0; i < total; i++)
                    {
                        if (string.IsNullOrEmpty(notisArr[i]))
                        {
                            continue;
                        }

                        index = notisArr[i].IndexOf(REM_FUN_NOTI);
                        if (index != -1)
                        {
                            // Each command prefix must be followed by a separator and an argument;
                            // the argument is everything after that separator in the segment.
                            param = notisArr[i].Substring(index + REM_FUN_NOTI.Length + 1);
                            sendGuideCompleteServerNoti(param);
                        }
                        else
                        {
                            index = notisArr[i].IndexOf(DO_COMMIT_TASK_NOTI);
                            if (index != -1)
                            {
                                param = notisArr[i].Substring(index + DO_COMMIT_TASK_NOTI.Length + 1);
                                // int.Parse throws when the task id is not numeric.
                                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COMMIT_TASK_DO, int.Parse(param));
                            }
                            else
                            {
                                index = notisArr[i].IndexOf(DO_ACCEPT_TASK_NOTI);
                                if (index != -1)
                                {
                                    param = notisArr[i].Substring(index + DO_ACCEPT_TASK_NOTI.Length + 1);
                                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ACCEPT_TASK_DO, int.Parse(param));
                                }
                                else
                                {
                                    index = notisArr[i].IndexOf(DO_START_GUIDE_NOTI);
                                    if (index != -1)
                                    {
                                        // The argument can be a comma list; every listed guide is
                                        // tried.
                                        param = notisArr[i].Substring(index + DO_START_GUIDE_NOTI.Length + 1);
                                        tryActiveGuide(param);
                                    }
                                    else
                                    {
                                        index = notisArr[i].IndexOf(DO_OPEN_NOTI);
                                        if (index != -1)
                                        {
                                            param = notisArr[i].Substring(index + DO_OPEN_NOTI.Length + 1);
                                            GameFunction.showMediators(param);
                                        }
                                        else
                                        {
                                            index = notisArr[i].IndexOf(DO_CLOSE_NOTI);
                                            if (index != -1)
                                            {
                                                param = notisArr[i].Substring(index + DO_CLOSE_NOTI.Length + 1);
                                                GameFunction.hideMediators(param);
                                            }
                                            else
                                            {
                                                index = notisArr[i].IndexOf(DO_POP_SYSTEM_ICON_NOTI);
                                                if (index != -1)
                                                {
                                                    param = notisArr[i].Substring(index + DO_POP_SYSTEM_ICON_NOTI.Length + 1);
                                                    sendPopupSystems(param);
                                                }
                                                else
                                                {
                                                    index = notisArr[i].IndexOf(DO_START_GUIDE_TRIGGER);
                                                    if (index != -1)
                                                    {
                                                        param = notisArr[i].Substring(index + DO_START_GUIDE_TRIGGER.Length + 1);
                                                        // The named trigger config is re-dispatched through
                                                        // tryTriggerGuide with its own type and values, so
                                                        // its conditions are checked as for a game event.
                                                        GuideTriggerConfigData trigger = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.GUIDE_TRIGGER, int.Parse(param)) as GuideTriggerConfigData;
                                                        if (trigger != null)
                                                        {
                                                            tryTriggerGuide(trigger.getType(), trigger.getValue1(), trigger.getValue2());
                                                        }
                                                        else
                                                        {
                                                            DebugInfo.LogWarning("Miss guide trigger with id:" + param);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        index = notisArr[i].IndexOf(NOTICATION_SPLIT);
                                                        if (index == -1)
                                                        {
                                                            ApplicationFacade.getInstance().SendNotification(notisArr[i]);
                                                        }
                                                        else
                                                        {
                                                            // For "ShowTip:5:int", the name is "ShowTip",
                                                            // realParam becomes "5", the type is "int", and 5 is
                                                            // sent as an int.
                                                            string notiParam = notisArr[i].Substring(0, index);
                                                            string realParam = notisArr[i].Substring(index + 1);

                                                            index = realParam.IndexOf(NOTICATION_SPLIT);
                                                            if (index == -1)
                                                            {
                                                                ApplicationFacade.getInstance().SendNotification(notiParam, realParam);
                                                            }
                                                            else
                                                            {
                                                                string valueType = realParam.Substring(index + 1);
                                                                realParam = realParam.Substring(0, index);
                                                                // The type name is compared in lower case, so "INT"
                                                                // works too; an unknown type sends the value as a
                                                                // string.
                                                                valueType = valueType.ToLower();
                                                                if (valueType.Equals(NOTICATION_VALUE_TYPE_INT))
                                                                {
                                                                    int intValue = 0;
                                                                    int.TryParse(realParam, out intValue);
                                                                    ApplicationFacade.getInstance().SendNotification(notiParam, intValue);
                                                                }
                                                                else if (valueType.Equals(NOTICATION_VALUE_TYPE_FLOAT))
                                                                {
                                                                    float floatValue = 0.0f;
                                                                    float.TryParse(realParam, out floatValue);
                                                                    ApplicationFacade.getInstance().SendNotification(notiParam, floatValue);
                                                                }
                                                                else
                                                                {
                                                                    ApplicationFacade.getInstance().SendNotification(notiParam, realParam);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each numeric entry of a comma list is recorded as an open system before its icon pop
        /// notification; non-numeric entries are skipped.
        /// </summary>
        protected void sendPopupSystems(string paramStr)
        {
            string[] paramArr = paramStr.Split(new char[]{','});
            if(paramArr != null && paramArr.Length > 0)
            {
                 int sysId = 0;
                 int total = paramArr.Length;
                 for (int i = 0; i < total; i++)
                 {
                     if(int.TryParse(paramArr[i],out sysId))
                     {
                         ApplicationControllerCenter.getInstance().myPlayerApplicationController().addOpenID(sysId);
                         ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.POP_SYSTEM_ICON, sysId);
                     }
                 }                            
            }
        }

        /// <summary>
        /// A negative id marks the guide as used locally and reports its absolute value. Zero is
        /// reported as is. A positive id asks for the id to be stored as used and then reports it.
        /// </summary>
        protected void sendGuideCompleteServerNoti(int guideId)
        {
            if (guideId < 0)
            {
                RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                if (roleData != null)
                {
                    roleData.setUsedGuideID(-guideId);
                }
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GUIDE_COMPLETE_NOTI, -guideId);
            }
            else if (guideId == 0)
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GUIDE_COMPLETE_NOTI, -guideId);
            }
            else
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.SET_USED_GUIDE_ID_DO, guideId);
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GUIDE_COMPLETE_NOTI, guideId);
            }
        }

        /// <summary>
        /// Comma list form used by RemFunNoti commands; blank and non-numeric entries are skipped.
        /// </summary>
        protected void sendGuideCompleteServerNoti(string guides)
        {
            string[] guidesArr = guides.Split(new char[] { ',' });
            if (guidesArr != null && guidesArr.Length > 0)
            {
                int guideId = 0;
                int total = guidesArr.Length;
                for (int i = 0; i < total; i++)
                {
                    if (string.IsNullOrEmpty(guidesArr[i]))
                    {
                        continue;
                    }
                    if (int.TryParse(guidesArr[i], out guideId))
                    {
                        sendGuideCompleteServerNoti(guideId);
                    }
                }
            }
        }

        /// <summary>
        /// With recover true only the all-pause and pause-AI modes are undone; with recover false
        /// each pause type applies its own mix of AI, key control, battle pause and movement stop.
        /// </summary>
        protected void setGuidePause(int pauseType, bool recover)
        {
            if (recover)
            {
                if (pauseType == GuideStepConfigData.PAUSE_TYPE_ALL_PAUSE)
                {
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetKeyState();
                    ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
                }
                else if (pauseType == GuideStepConfigData.PAUSE_TYPE_PAUSE_AI_CTRL)
                {
                    ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
                }
            }
            else
            {
                if (pauseType == GuideStepConfigData.PAUSE_TYPE_NO_PAUSE)
                {
                    ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
                    ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
                }
                else if (pauseType == GuideStepConfigData.PAUSE_TYPE_ALL_PAUSE)
                {
                    ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetKeyState();
                    ApplicationControllerCenter.getInstance().battleApplicationController().pauseBattle(-1);
                }
                else if (pauseType == GuideStepConfigData.PAUSE_TYPE_PAUSE_AI_CTRL)
                {
                    ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
                }
                else if (pauseType == GuideStepConfigData.PAUSE_TYPE_NONE)
                {
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
                }
                else if (pauseType == GuideStepConfigData.PAUSE_TYPE_STOP_MOVE)
                {
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetKeyState();
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().stopMove();
                }
            }
        }

        /// <summary>
        /// Returns the stored list itself, so the caller shares it with this controller.
        /// </summary>
        public List<UITriggerConfigData> getUITriggers(int triggerId)
        {
            if (m_uiTriggerMap == null)
            {
                return null;
            }
            if (!m_uiTriggerMap.ContainsKey(triggerId))
            {
                return null;
            }
            return m_uiTriggerMap[triggerId];
        }

        /// <summary>
        /// Starts a one-entry UI cue chain. A non-positive id, or an id that cannot play, calls the
        /// callback at once. An earlier chain's pending callback is replaced, not called.
        /// </summary>
        public void showUITrigger(int triggerId, object param, UIStatic.UIDelegate<object> callback, bool ignoreUIControl = false)
        {
            if (triggerId <= 0)
            {
                if (callback != null)
                {
                    callback(param);
                }
                return;
            }
            m_currentUiTriggerCallback = callback;
            m_currentUITriggerParam = param;
            {
                m_currentTriggerIds.Clear();
                m_currentUITriggerShowUI = false;
                m_currentUITriggerHideUI = false;
            }
            // Plays with no delay, since the id is passed without a delay part.
            if (!playUITrigger(triggerId.ToString(), ignoreUIControl))
            {                
                m_currentUiTriggerCallback = null;
                m_currentUITriggerParam = null;
                if (callback != null)
                {
                    callback(param);
                }
            }
        }

        /// <summary>
        /// Starts a chain from a comma list of "id" or "id|delay" entries, or from triggerId when
        /// the list is empty, after calling any pending callback of the previous chain.
        /// </summary>
        public bool showUITrigger(string triggerIds, int triggerId, object param = null, UIStatic.UIDelegate<object> callback = null, bool ignoreUIControl = false)
        {
            if (string.IsNullOrEmpty(triggerIds) && triggerId <= 0)
            {
                // A pending callback from an earlier UI trigger chain is fired first, so its
                // caller is never left waiting.
                return false;
            }

            if (m_currentUiTriggerCallback != null)
            {
                UIStatic.UIDelegate<object> nowCallback = m_currentUiTriggerCallback;
                m_currentUiTriggerCallback = null;
                nowCallback(m_currentUITriggerParam);
                m_currentUITriggerParam = null;
            }            
            m_currentTriggerIds.Clear();
            if (!string.IsNullOrEmpty(triggerIds))
            {
                // Blank list entries are dropped before queueing.
                string[] idsArr = triggerIds.Split(new char[]{','});
                if (idsArr != null && idsArr.Length > 0)
                {
                    int total = idsArr.Length;
                    for (int i = 0; i < total; i++)
                    {
                        if (string.IsNullOrEmpty(idsArr[i]))
                        {
                            continue;
                        }
                        m_currentTriggerIds.Add(idsArr[i]);
                    }
                }
            }
            else
            {
                m_currentTriggerIds.Add(triggerId.ToString());
            }
            if (m_currentTriggerIds.Count <= 0)
            {
                return false;
            }
            m_currentUiTriggerCallback = callback;
            m_currentUITriggerParam = param;

            m_currentUITriggerShowUI = false;
            m_currentUITriggerHideUI = false;
            string uiStr = m_currentTriggerIds[0];
            m_currentTriggerIds.RemoveAt(0);
            // Plays the first id that has config data. Ids with none are dropped. The method
            // always returns false.
            while(!playUITrigger(uiStr, ignoreUIControl))
            {
                if (m_currentTriggerIds.Count > 0)
                {
                    uiStr = m_currentTriggerIds[0];
                    m_currentTriggerIds.RemoveAt(0);
                }
                else
                {
                    break;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts the prepared cue: shows or hides the scene windows, using the city window
        /// controller when in a city, informs the listener, plays each entry's sound and sends each
        /// entry's notification.
        /// </summary>
        protected void playCurrentUITrigger()
        {
            if (m_currentUITriggerShowUI)
            {
                if (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.WINDOW_DO_SHOW_VISUAL);
                }
                else
                {
                    int currentScene = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
                    int currentBuildingType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType();
                    ApplicationControllerCenter.getInstance().windowApplicationController().showSceneWindows(currentScene, currentBuildingType,null,false);
                }
            }
            else if (m_currentUITriggerHideUI)
            {
                if (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.WINDOW_DO_HIDE_VISUAL);
                }
                else
                {
                    ApplicationControllerCenter.getInstance().windowApplicationController().hideAllWindows(null);
                }
            }

            if (m_listener != null)
            {
                m_listener.onUITriggerStart(m_currentUITriggers);
            }

            int total = m_currentUITriggers.Count;
            for (int i = 0; i < total; i++)
            {
                if (!string.IsNullOrEmpty(m_currentUITriggers[i].getAudio()))
                {
                    // Sounds are recorded before they play so clearUITriggerAudios can stop every
                    // one.
                    m_currentUITriggerAudios.Add(m_currentUITriggers[i].getAudio());
                    ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(m_currentUITriggers[i].getAudio(), false, false);
                }

                if (!string.IsNullOrEmpty(m_currentUITriggers[i].getNoti()))
                {
                    ApplicationFacade.getInstance().SendNotification(m_currentUITriggers[i].getNoti());
                }
            }
        }

        /// <summary>
        /// Plays one queue entry. Returns false when the id has no configs, leaving
        /// m_currentUITriggers null. The timer is registered only when a delay or duration is
        /// positive; with neither, the cue plays and completeUITrigger is not reached from here.
        /// </summary>
        protected bool playUITrigger(string triggerStr, bool ignoreUIControl)
        {
            string[] triggerArr = triggerStr.Split(new char[]{'|'});
            if (triggerArr == null || triggerArr.Length <= 0)
            {
                return false;
            }

            // An entry is "id" or "id|delaySeconds". A non-numeric id or delay throws.
            int triggerId = int.Parse(triggerArr[0]);
            m_currentUITriggerDelay = 0.0f;
            m_currentUITriggers = ApplicationControllerCenter.getInstance().guideApplicationcontroller().getUITriggers(triggerId);
            if (m_currentUITriggers != null && m_currentUITriggers.Count > 0)
            {
                if (triggerArr.Length > 1 && !string.IsNullOrEmpty(triggerArr[1]))
                {
                    m_currentUITriggerDelay = float.Parse(triggerArr[1]);
                }

                bool ret = true;
                bool showUI = false;
                bool hideUI = false;

                int total = m_currentUITriggers.Count;
                int i = 0;
                float maxTime = 0.0f;
                for (i = 0; i < total; i++)
                {
                    if (!judgeUITriggerConditions(m_currentUITriggers[i]))
                    {
                        ret = false;
                        break;
                    }

                    // ignoreUIControl makes the cue leave scene windows alone even when its
                    // entries ask to show or hide them.
                    if (!ignoreUIControl)
                    {
                        if (m_currentUITriggers[i].getShowUI())
                        {
                            showUI = true;
                        }
                        else if (m_currentUITriggers[i].getHideUI())
                        {
                            hideUI = true;
                        }
                    }

                    if (m_currentUITriggers[i].getEndCondition() != null && m_currentUITriggers[i].getEndCondition().key == UITriggerConfigData.END_COND_TIME)
                    {
                        // The end time is configured in milliseconds. The longest entry wins, so
                        // 1500 and 800 give a 1.5 second cue.
                        maxTime = Mathf.Max(maxTime, m_currentUITriggers[i].getEndCondition().value * 0.001f);
                    }
                }
                
                if (ret)
                {
                    m_currentUITriggerTime = maxTime;

                    m_currentUITriggerShowUI = showUI;
                    m_currentUITriggerHideUI = hideUI;

                    if (m_currentUITriggerDelay <= 0.0f)
                    {
                        playCurrentUITrigger();
                    }

                    if (m_currentUITriggerDelay > 0.0f || m_currentUITriggerTime > 0.0f)
                    {
                        addGlobalListener();
                    }
                }
                return ret;
            }
            m_currentUITriggers = null;
            return false;
        }

        //判断2：对话结束类型：会自己控制结束 
        protected bool judgeUITriggerConditions(UITriggerConfigData config)
        {
            // Returns true for any config, so the loop above never stops early.
            return true;
        }

        /// <summary>
        /// Called when the cue's duration has run out; the duration is reset before the next queued
        /// entry is played.
        /// </summary>
        protected void completeUITrigger()
        {
            m_currentUITriggerTime = 0.0f;

            if (m_listener != null)
            {
                m_listener.onUITriggerEnd();
            }
            // Each remaining queued id is played in turn. The callback fires only once the queue
            // is empty or nothing left can play.
            bool isCompleted = m_currentTriggerIds.Count <= 0;
            if (!isCompleted)
            {                
                string uiStr = m_currentTriggerIds[0];
                m_currentTriggerIds.RemoveAt(0);
                while (!playUITrigger(uiStr, false))
                {
                    if (m_currentTriggerIds.Count > 0)
                    {
                        uiStr = m_currentTriggerIds[0];
                        m_currentTriggerIds.RemoveAt(0);
                    }
                    else
                    {
                        isCompleted = true;
                        break;
                    }
                }
            }
            if (isCompleted)
            {
                // The timer listener is removed only when the whole chain is done; the callback is
                // cleared before it runs so it can start a new chain.
                removeGlobalListener();
                if (m_currentUiTriggerCallback != null)
                {
                    UIStatic.UIDelegate<object> callback = m_currentUiTriggerCallback;
                    m_currentUiTriggerCallback = null;
                    callback(m_currentUITriggerParam);
                    m_currentUITriggerParam = null;
                }
            }
        }

        /// <summary>
        /// Stops sounds and forgets the cue chain without calling its callback. The timer listener
        /// stays registered if it was, but with both times zero onGlobalTimerLocal does nothing.
        /// </summary>
        public void clearUITriggers()
        {
            if (m_listener != null)
            {
                m_listener.onUITriggerClear();
            }

            clearUITriggerAudios();

            m_currentUITriggers = null;
            m_currentTriggerIds.Clear();

            m_currentUITriggerShowUI = false;
            m_currentUITriggerHideUI = false;
            m_currentUITriggerTime = 0.0f;
            m_currentUITriggerDelay = 0.0f;
            m_currentUiTriggerCallback = null;
            m_currentUITriggerParam = null;
        }

        //有时剧情过渡中，字幕由玩家操作控制-----------若要播放多段音频，初始为字幕处理
        public void clearUISubtitles()
        {
            if (m_currentUITriggers != null && m_currentUITriggers.Count > 0)
            {
                bool needCancelAll = true;
                int total = m_currentUITriggers.Count;
                for(int i=0; i<total; i++)
                {
                    if(m_currentUITriggers[i] == null)
                    {
                        continue;
                    }
                    if(m_currentUITriggers[i].getResType() == null)
                    {
                        continue;
                    }
                    if (m_currentUITriggers[i].getResType().key != UITriggerConfigData.TRIGGER_RES_SUBTITLE)
                    {
                        needCancelAll = false;
                    }
                }
                if (needCancelAll)
                {
                    clearUITriggers();
                }
            }
            clearUITriggerAudios();
        }

        public void clearUITriggerAudios()
        {
            if (m_currentUITriggerAudios.Count > 0)
            {
                int total = m_currentUITriggerAudios.Count;
                for (int i = 0; i < total; i++)
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().stopUISound(m_currentUITriggerAudios[i]);
                }
                m_currentUITriggerAudios.Clear();
            }
        }

        /// <summary>
        /// Runs a trigger target at once in skip mode with no completion callback, preferring
        /// realTarget when set.
        /// </summary>
        public void processTriggerTraget(GuideTarget target)
        {
            if (target == null)
            {
                return;
            }
            GameObject parentObj = target.realTarget != null ? target.realTarget : target.gameObject;
            SceneTriggerPoint point = parentObj.GetComponent<SceneTriggerPoint>();
            if (point != null)
            {
                if (point is SceneCameraTriggerPoint)
                {
                    TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_GUIDE, point as SceneCameraTriggerPoint, null,null,true);
                }
                else
                {
                    IPlayer myPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                    TriggerManager.instance.startTriggerWith(TriggerManager.TRIGGER_SRC_GUIDE, point, myPlayer.getFighter(),null,null,true);
                }
            }
            else if (DebugInfo.DEBUG)
            {
                DebugInfo.LogError(string.Format("没有可执行的TriggerPoint"));
            }
        }

        /// <summary>
        /// Any button counts as a response; the guide completes only if the id given in showGuide
        /// still matches the current guide.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (param is int)
            {
                if (m_currentGuide != null && m_currentGuide.guideId == (int)param)
                {
                    notifyGuideComplete(GuideNotifications.GUIDE_PROMPT_NEXT);
                }
            }
        }

        /// <summary>
        /// Registering twice is prevented by the flag, so repeated cues share one timer
        /// registration.
        /// </summary>
        protected void addGlobalListener()
        {
            if (m_isGlobalListening)
            {
                return;
            }
            m_isGlobalListening = true;
            GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
        }

        protected void removeGlobalListener()
        {
            if (!m_isGlobalListening)
            {
                return;
            }
            m_isGlobalListening = false;
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
        }

        /// <summary>
        /// The delay counts down first and the duration only after the cue has started. Returning
        /// false keeps this listener registered.
        /// </summary>
        public bool onGlobalTimerLocal(GlobalTimerParam param)
        {
            // With a 0.5 second delay and 0.2 second ticks, the delay goes 0.3, 0.1, then -0.1 and
            // the cue plays on the third tick; the duration counts down from the next tick on.
            if (m_currentUITriggerDelay > 0.0f)
            {
                m_currentUITriggerDelay -= param.deltaTime;
                if (m_currentUITriggerDelay <= 0.0f)
                {
                    playCurrentUITrigger();
                }
            }
            else if (m_currentUITriggerTime > 0.0f)
            {
                m_currentUITriggerTime -= param.deltaTime;
                if (m_currentUITriggerTime <= 0.0f)
                {
                    completeUITrigger();
                }
            }

            return false;
        }
    }
}
