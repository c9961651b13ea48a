/*
 * Starts, chains, skips and finishes scripted scene trigger points, and plays or stops the sound
 * and background music set on them. Each start wraps its arguments in a TriggerVO, raises the
 * point's trigger count, can lock player control and AI, and then picks a path by point type:
 * camera points go to TriggerCamera, object points start themselves, system points run inline, and
 * action or state points are queued on a fighter as actions. Completion of each kind is routed
 * into processTriggerComplete. That method releases the locks, starts the point's nextTrigger and
 * nextTriggerList, and fires the caller's callback. The manager is a lazily created singleton that
 * also owns one persistent focus object, used to redirect the first available camera.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// Implements IFightActionEventListener so that the DoBehaviorAction and DoStateAction queued
    /// by startTriggerWith report back through onActionCompleted.
    /// </summary>
    public class TriggerManager : IFightActionEventListener
    {
        /// <summary>
        /// Source codes stored in TriggerVO.triggerSrc and copied unchanged to chained triggers;
        /// this class only stores and forwards them and never branches on them.
        /// </summary>
        public const int TRIGGER_SRC_PHYSICAL = 0;      //配置的物理碰撞触发的点，一般用于剧情演出的触发的角色动作或触发的对象
        public const int TRIGGER_SRC_GUIDE = 1;         //教学触发的点
        public const int TRIGGER_SRC_SCENE_SCRIPT = 2;  //场景逻辑脚本
        public const int TRIGGER_SRC_PART_OPENING = 3;  //副本开场剧情
        public const int TRIGGER_SRC_SHOWTIME = 4;      //VIP演出剧情
        public const int TRIGGER_SRC_BATTLE_START = 5;  //关卡第一次进入展示剧情
        public const int TRIGGER_SRC_NPC = 6;           //NPC任务需要的剧情
        public const int TRIGGER_SRC_SYS_TRIGGER = 7;   //系统逻辑触发的剧情，比如连续剧剧情
        public const int TRIGGER_SRC_MAGIC = 8;         //技能演出触发的点
        public const int TRIGGER_SRC_CODE = 9;          //代码驱动需要的剧情，比如角色入场
        
        /// <summary>
        /// Per-start record. It goes out as the opaque param of camera and object triggers and as
        /// the "TriggerVO" user object on fight actions, so the completion handlers can recover the
        /// lock flags, callback and source. The same instance is also the owner passed to
        /// tryEnableOrDisablePlayerControl.
        /// </summary>
        public class TriggerVO
        {
            public int triggerSrc;                      //触发剧情的类型
            public SceneTriggerPoint point;             //当前触发点
            /// <summary>
            /// Only startTriggerWith fills this; startTrigger leaves it null.
            /// </summary>
            public IFightPlayer player;                 //演出主角
            public bool skip;                           //是否可跳过
            public object param;                        //自定义参数
            public bool lockPlayerControl;              //是否锁定玩家控制
            public bool lockAI;                         //是否锁定AI行为
            /// <summary>
            /// Fired on failure, or on success when the point has no nextTrigger. When a
            /// nextTrigger exists, the callback is handed on to that start instead, so it fires at
            /// the end of the nextTrigger chain; nextTriggerList entries get no callback.
            /// </summary>
            public UIStatic.UIDelegate<SceneTriggerPoint, object> callback;         //结束回调
        }
        
        /// <summary>
        /// Created once by initFocusAgent and kept across scene loads; nothing here destroys it,
        /// and deactiveFocusAgent only detaches it from the camera.
        /// </summary>
        private GameObject m_focusAgent;                //临时焦点对象
        
        public TriggerManager() 
        {

        }
        
        private static TriggerManager m_instance = null;
        
        /// <summary>
        /// Created on first access; the internal guide start and skip recursion go through this
        /// instance.
        /// </summary>
        public static TriggerManager instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new TriggerManager();
                }
                return m_instance;
            }
        }
        
        /// <summary>
        /// Moves the shared focus object to pos and makes it the first available camera's
        /// replacement target at the given height. With no camera available nothing happens, and
        /// the agent is not even created.
        /// </summary>
        public void activeFocusAgnet(Vector3 pos, float height)
        {
            HostCameraBase cam = TriggerCamera.instance.getFirstAvailableCamera();
            if (cam != null)
            {
                initFocusAgent();
                m_focusAgent.transform.position = pos;
                cam.setReplaceTarget(m_focusAgent);
                cam.setReplaceTargetHeight(height);
            }
        }
        
        public void deactiveFocusAgent()
        {
            HostCameraBase cam = TriggerCamera.instance.getFirstAvailableCamera();
            // Clears the replacement only while it is still this focus agent, so a target that
            // other code set later is left alone.
            if (cam != null && m_focusAgent != null && cam.getReplaceTarget() == m_focusAgent)
            {
                cam.setReplaceTarget(null);
                cam.setReplaceTargetHeight(0.0f);
            }
        }
        
        public void initFocusAgent()
        {
            if (m_focusAgent == null)
            {
                // Created with no parent and marked DontDestroyOnLoad, so the same object survives
                // scene changes.
                m_focusAgent = NGUITools.AddChild(null);
                m_focusAgent.name = "FocusAgent";
                GameObject.DontDestroyOnLoad(m_focusAgent);
            }
        }
        
        /// <summary>
        /// Looks up a guide target and starts its SceneTriggerPoint with TRIGGER_SRC_GUIDE. A
        /// missing target or component does nothing.
        /// </summary>
        public void startTriggerByGuideTarget(string containerName, string targetName, bool replaceLockControl = false, bool lockPlayerControl = false)
        {
            GuideTarget target = ApplicationControllerCenter.getInstance().guideApplicationcontroller().getGuideTarget(containerName, targetName);
            if (target != null)
            {
                SceneTriggerPoint point = target.GetComponent<SceneTriggerPoint>();
                if (point != null)
                {
                    // The override writes both the start and end lock flags into the camera point
                    // itself, so it lasts for later starts of that point until
                    // clearCameraTriggerControlProps resets it. Non-camera points ignore the
                    // flags.
                    if (replaceLockControl && (point is SceneCameraTriggerPoint))
                    {
                        (point as SceneCameraTriggerPoint).lockPlayerControl = lockPlayerControl;
                        (point as SceneCameraTriggerPoint).endLockPlayerControl = lockPlayerControl;
                    }
                    instance.startTrigger(TRIGGER_SRC_GUIDE, point);
                }
            }
        }
        
        /// <summary>
        /// Runs camera, object and system points. Other point types, such as action and state
        /// points, get their count raised, but nothing starts and no callback fires; those types
        /// need startTriggerWith.
        /// </summary>
        public void startTrigger(int triggerSrc, SceneTriggerPoint point, 
                            UIStatic.UIDelegate<SceneTriggerPoint, object> callback = null, 
                            object param = null, bool skip = false, bool lockPlayerControl = false, bool lockAI = false)
        {
            
            if (point == null) 
            {
                return;
            }
            
            TriggerVO vo = new TriggerVO();
            vo.triggerSrc = triggerSrc;
            vo.point = point;
            vo.skip = skip;
            vo.param = param;
            vo.callback = callback;
            vo.lockPlayerControl = lockPlayerControl;
            vo.lockAI = lockAI;
            
            // The count is raised before the type check, so it rises even for types this method
            // does not run.
            point.addTriggerCount();
            if (point is SceneCameraTriggerPoint)
            {
                // The flag is passed as both needLock and lockOrNot: false does nothing, and true
                // disables control under the key vo until processTriggerComplete re-enables it
                // with lockOrNot false.
                tryLockPlayerControl(vo, lockPlayerControl, lockPlayerControl);
                tryLockAI(vo, lockAI, lockAI);
                // TriggerCamera returns vo as the param of onCameraTriggerComplete, together with
                // a success flag.
                TriggerCamera.instance.trigger(point as SceneCameraTriggerPoint, vo, new UIStatic.UIDelegate<SceneCameraTriggerPoint, object, bool>(onCameraTriggerComplete), skip);
            }
            else if (point is SceneObjectTriggerPoint)
            {
                tryLockPlayerControl(vo, lockPlayerControl, lockPlayerControl);
                tryLockAI(vo, lockAI, lockAI);
                (point as SceneObjectTriggerPoint).autoStartTrigger(null, skip, new UIStatic.UIDelegate<SceneObjectTriggerPoint, object>(onObjectTriggerComplete), vo);
            }
            else if (point is SceneSystemTriggerPoint)
            {
                tryLockPlayerControl(vo, lockPlayerControl, lockPlayerControl);
                tryLockAI(vo, lockAI, lockAI);
                // System points finish synchronously, so the callback and chained triggers can run
                // before this method returns.
                processSystemPoint(point as SceneSystemTriggerPoint, vo);
            }
            return;
        }
        
        /// <summary>
        /// Same as startTrigger but carries a fighter. Camera and system points are handed to
        /// startTrigger, which drops the player. Object points receive the player, and action and
        /// state points need one.
        /// </summary>
        public void startTriggerWith(int triggerSrc, SceneTriggerPoint point, IFightPlayer player, 
                            UIStatic.UIDelegate<SceneTriggerPoint, object> callback = null, 
                            object param = null, bool skip = false, bool lockPlayerControl = false, bool lockAI = false)
        {
            if (point == null) 
            {
                return;
            }

            // Delegating here also avoids raising the trigger count twice, since startTrigger
            // raises it itself.
            if ((point is SceneCameraTriggerPoint) || (point is SceneSystemTriggerPoint))
            {
                startTrigger(triggerSrc, point, callback, param, skip, lockPlayerControl, lockAI);
                return;
            }
            
            TriggerVO vo = new TriggerVO();
            vo.triggerSrc = triggerSrc;
            vo.point = point;
            vo.player = player;
            vo.skip = skip;
            vo.param = param;
            vo.callback = callback;
            vo.lockPlayerControl = lockPlayerControl;
            vo.lockAI = lockAI;
            
            point.addTriggerCount();
            if (point is SceneObjectTriggerPoint)
            {
                tryLockPlayerControl(vo, lockPlayerControl, lockPlayerControl);
                tryLockAI(vo, lockAI, lockAI);
                (point as SceneObjectTriggerPoint).autoStartTrigger(player, skip, new UIStatic.UIDelegate<SceneObjectTriggerPoint, object>(onObjectTriggerComplete), vo);
            }
            else if (point is SceneActionTriggerPoint)
            {
                // With no fighter the method returns after the count was raised and before any
                // lock, so this point never completes and its callback never fires.
                if (player == null) 
                {
                    return;
                }
                tryLockPlayerControl(vo, lockPlayerControl, lockPlayerControl);
                tryLockAI(vo, lockAI, lockAI);
                // The listener is this manager, and vo is stored under "TriggerVO";
                // onActionCompleted reads the same key back, so the two strings must stay equal.
                DoBehaviorAction action = new DoBehaviorAction();
                action.point = point as SceneActionTriggerPoint;
                action.setActionEventListener(this);
                action.addUserObject("TriggerVO", vo);
                player.doAction(action);
            }
            else if (point is SceneStateTriggerPoint)
            {
                if (player == null) 
                {
                    return;
                }
                tryLockPlayerControl(vo, lockPlayerControl, lockPlayerControl);
                tryLockAI(vo, lockAI, lockAI);
                DoStateAction action = new DoStateAction();
                action.point = point as SceneStateTriggerPoint;
                action.setActionEventListener(this);
                action.addUserObject("TriggerVO", vo);
                player.doAction(action);
            }
            return;
        }

        /// <summary>
        /// Starts every script trigger of the current scene part whose compareName matches, so
        /// duplicate names start several triggers. An empty name, a missing part or empty character
        /// data does nothing.
        /// </summary>
        public void startSceneTrigger(string triggerName)
        {
            if (string.IsNullOrEmpty(triggerName))
            {
                return;
            }
            ScenePartConfigData currentPart = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData();
            if (currentPart != null && currentPart.characterData != null && currentPart.characterData.scriptTriggers.Count > 0)
            {
                IPlayer player = null;
                for (int i = 0, size = currentPart.characterData.scriptTriggers.Count; i < size; i++)
                {
                    if (currentPart.characterData.scriptTriggers[i].compareName(triggerName))
                    {
                        // The player is fetched once, on the first match. If it has no fighter,
                        // null is passed, and matching action or state points then do not run.
                        if (player == null)
                        {
                            player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                        }
                        startTriggerWith(TRIGGER_SRC_SCENE_SCRIPT, currentPart.characterData.scriptTriggers[i], player != null ? player.getFighter() : null);
                    }
                }
            }
        }
        
        /// <summary>
        /// needLock gates the call, and lockOrNot is inverted into the enable flag. Example: a
        /// start with lockPlayerControl true calls (vo, true, true), which disables control for
        /// owner vo; completion calls (vo, true, false), which enables it again for the same vo.
        /// </summary>
        protected void tryLockPlayerControl(System.Object user, bool needLock, bool lockOrNot)
        {
            if (needLock)
            {
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().tryEnableOrDisablePlayerControl(user, !lockOrNot);
            }
        }
        
        /// <summary>
        /// The user argument is not passed on; AI is switched with a single flag, with no owner.
        /// </summary>
        protected void tryLockAI(System.Object user, bool needLock, bool lockOrNot)
        {
            if (needLock)
            {
                ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(!lockOrNot);
            }
        }

        /// <summary>
        /// Skips camera points through TriggerCamera and object points through autoSkipTrigger with
        /// no player; other types are ignored and their chain is not walked. With
        /// applyToNextTriggers, the successors are skipped as well.
        /// </summary>
        public void skipTrigger(SceneTriggerPoint point, bool applyToNextTriggers = true)
        {
            if (point is SceneCameraTriggerPoint)
            {
                TriggerCamera.instance.skip(point as SceneCameraTriggerPoint);
                if (applyToNextTriggers)
                {
                    skipNextTrigger(point);
                }
            }
            else if (point is SceneObjectTriggerPoint)
            {
                (point as SceneObjectTriggerPoint).autoSkipTrigger(null);
                if (applyToNextTriggers)
                {
                    skipNextTrigger(point);
                }
            }
            return;
        }
        
        public void skipTriggerWith(SceneTriggerPoint point, IFightPlayer player, bool applyToNextTriggers = true)
        {
            if (point is SceneCameraTriggerPoint)
            {
                TriggerCamera.instance.skip(point as SceneCameraTriggerPoint);
                if (applyToNextTriggers)
                {
                    skipNextTriggerWith(point, player);
                }
            }
            else if (point is SceneObjectTriggerPoint)
            {
                (point as SceneObjectTriggerPoint).autoSkipTrigger(player);
                if (applyToNextTriggers)
                {
                    skipNextTriggerWith(point, player);
                }
            }
            return;
        }
        
        /// <summary>
        /// Expects point and its nextTriggerList to be non-null. Skips the direct successors first
        /// without recursion, then recurses into each successor, so all points reachable by next
        /// links are skipped level by level and depth first.
        /// </summary>
        public void skipNextTrigger(SceneTriggerPoint point)
        {
            if (point.nextTrigger != null)
            {
                instance.skipTrigger(point.nextTrigger, false);
            }
            if (point.nextTriggerList.Count > 0)
            {
                for (int i = 0, size = point.nextTriggerList.Count; i < size; i++)
                {
                    instance.skipTrigger(point.nextTriggerList[i], false);
                }
            }
            if (point.nextTrigger != null)
            {
                instance.skipNextTrigger(point.nextTrigger);
            }
            if (point.nextTriggerList.Count > 0)
            {
                for (int i = 0, size = point.nextTriggerList.Count; i < size; i++)
                {
                    instance.skipNextTrigger(point.nextTriggerList[i]);
                }
            }
            return;
        }
        
        /// <summary>
        /// Passes true, so recursion happens through skipTriggerWith. Unlike skipNextTrigger, the
        /// descent stops at any successor that is not a camera or object point, because
        /// skipTriggerWith handles only those two types.
        /// </summary>
        public void skipNextTriggerWith(SceneTriggerPoint point, IFightPlayer player)
        {
            if (point.nextTrigger != null)
            {
                instance.skipTriggerWith(point.nextTrigger, player , true);
            }
            if (point.nextTriggerList.Count > 0)
            {
                for (int i = 0, size = point.nextTriggerList.Count; i < size; i++)
                {
                    instance.skipTriggerWith(point.nextTriggerList[i], player , true);
                }
            }
            return;
        }
        
        /// <summary>
        /// Only hands on to TriggerCamera; nothing here releases player-control or AI locks.
        /// </summary>
        public void stopAll()
        {
            TriggerCamera.instance.stopAll();
        }
        
        /// <summary>
        /// Runs the system action inline and then always completes with success, so chained
        /// triggers run even for an unknown type or a negative intParam, where nothing is
        /// destroyed.
        /// </summary>
        protected void processSystemPoint(SceneSystemTriggerPoint point, TriggerVO vo)
        {
            SceneConfigEnums.SystemTriggerType type = point.systemTriggerType;
            switch (type)
            {
                case SceneConfigEnums.SystemTriggerType.DestroyPart:
                        if (point.intParam >= 0)
                        {
                            ApplicationControllerCenter.getInstance().terrainApplicationController().tryDestroyScenePart(point.intParam);
                        }
                    break;
                default:
                    break;
            }
            processTriggerComplete(vo, true);
        }
        
        /// <summary>
        /// Adapter from TriggerCamera: param is the TriggerVO given at start, and a non-TriggerVO
        /// param becomes null and is ignored.
        /// </summary>
        protected void onCameraTriggerComplete(SceneCameraTriggerPoint point, System.Object param, bool success)
        {
            processTriggerComplete(param as TriggerVO, success);
        }
        
        /// <summary>
        /// Adapter for object triggers, which report no failure, so completion is always treated as
        /// success.
        /// </summary>
        protected void onObjectTriggerComplete(SceneObjectTriggerPoint point, System.Object param)
        {
            processTriggerComplete(param as TriggerVO, true);
        }
        
        /// <summary>
        /// Releases locks first, then branches. On failure only the callback runs and nothing is
        /// chained. On success with a nextTrigger, that trigger starts with the same callback and
        /// param, then the list starts. Without one, the list starts and then the callback fires.
        /// Example: A has next B and list [C]. When A ends, B starts with A's callback and C starts
        /// without one, and the callback fires when B's chain ends.
        /// </summary>
        protected void processTriggerComplete(TriggerVO vo, bool success)
        {
            if (vo == null)
            {
                return;
            }
            // Unlocking before chaining matters: the next start locks again under its own new vo,
            // and that lock is not undone by this release.
            tryLockPlayerControl(vo, vo.lockPlayerControl, false);
            tryLockAI(vo, vo.lockAI, false);
            if (!success)
            {
                if (vo.callback != null)
                {
                    vo.callback(vo.point, vo.param);
                }
                return;
            }
            if (vo.point.nextTrigger != null)
            {
                IFightPlayer player = null;
                if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer() != null)
                {
                    player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter();
                }
                // The fighter is read fresh from the player controller, not from vo.player.
                startTriggerWith(vo.triggerSrc, vo.point.nextTrigger, player, vo.callback, vo.param, vo.skip, vo.lockPlayerControl, vo.lockAI);
                processTriggerNextTriggerList(vo.point.getNextTriggerList(), vo);
            }
            else
            {
                processTriggerNextTriggerList(vo.point.getNextTriggerList(), vo);
                if (vo.callback != null)
                {
                    vo.callback(vo.point, vo.param);
                }
            }
        }
        
        /// <summary>
        /// A null or empty list does nothing. Entries get a null callback and null param, so their
        /// completion never reaches the original caller, though they inherit source, skip and lock
        /// flags.
        /// </summary>
        protected void processTriggerNextTriggerList(List<SceneTriggerPoint> list, TriggerVO vo)
        {
            if (list != null && list.Count > 0)
            {
                IFightPlayer player = null;

                if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer() != null)
                {
                    player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter();
                }

                for (int i = 0, size = list.Count; i < size; i++)
                {
                    startTriggerWith(vo.triggerSrc, list[i], player, null, null, vo.skip, vo.lockPlayerControl, vo.lockAI);
                }
            }
        }
        
        /// <summary>
        /// The one-shot sound acts only when its control type is not None and the id is not empty;
        /// Stop stops it and any other type plays it. The BGM step runs in every case and does
        /// nothing itself when its type is None.
        /// </summary>
        public void processStartTriggerAudio(SceneTriggerPoint point)
        {
            if (point == null)
            {
                return;          
            }
            if (point.startAudioCtrlType != SceneConfigEnums.AudioCtrlType.None && !string.IsNullOrEmpty(point.audioId_start))
            {
                if (point.startAudioCtrlType == SceneConfigEnums.AudioCtrlType.Stop)
                {
                    stopTriggerAudio(point, point.audioId_start, point.startAudioKey);
                }
                else
                {
                    playTriggerAudio(point, point.audioId_start, point.startAudioKey, 
                        point.startAudioDelay, point.startAudioLoop, point.startAudioPlayStyle, point.startAudioLocType,point.startAudioBorn);
                }
            }
            processBGMAudio(point.startBgmCtrlType, point.startBgmIsTrigger, point.audioId_startBGMScene, point.audioId_startBGMPart, point.audioId_startBGMBuilding, point.audioId_startBGMLanding
            , point.startBgmStartMode ,point.startBgmStopMode);
        }
        
        /// <summary>
        /// Mirror of processStartTriggerAudio using the end-side fields of the point.
        /// </summary>
        public void processEndTriggerAudio(SceneTriggerPoint point)
        {
            if (point == null)
            {
                return;
            }
            if (point.endAudioCtrlType != SceneConfigEnums.AudioCtrlType.None && !string.IsNullOrEmpty(point.audioId_end))
            {
                if (point.endAudioCtrlType == SceneConfigEnums.AudioCtrlType.Stop)
                {
                    stopTriggerAudio(point, point.audioId_end, point.endAudioKey);
                }
                else
                {
                    playTriggerAudio(point, point.audioId_end, point.endAudioKey, 
                        point.endAudioDelay, point.endAudioLoop, point.endAudioPlayStyle, point.endAudioLocType,point.endAudioBorn);
                }
            }
            processBGMAudio(point.endBgmCtrlType, point.endBgmIsTrigger, point.audioId_endBGMScene, point.audioId_endBGMPart, point.audioId_endBGMBuilding, point.audioId_endBGMLanding
            , point.endBgmStartMode ,point.endBgmStopMode);
        }
        
        /// <summary>
        /// A null point or an empty audioId does nothing. loop is turned into the count argument:
        /// true passes 0 and false passes 1. Each branch plays with a fade-in start.
        /// </summary>
        public void playTriggerAudio(SceneTriggerPoint point, string audioId, string key, float delay = 0.0f, bool loop = false, SoundTrack.PlayStyle style = SoundTrack.PlayStyle.Common, SoundLocation.Type locType = SoundLocation.Type.None, Transform born = null )
        {
            if (point == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(audioId))
            {
                return;
            }
            // With no location the sound is global. Vector takes a one-time snapshot of the
            // position. Other types pass the transform itself through SoundLocation, so the sound
            // can follow it.
            if (locType == SoundLocation.Type.None)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController()
                            .playEnvironmentSound(audioId, key, locType, null, 
                            style, 0.0f, delay, loop ? 0 : 1, 1.0f, 1.0f, AudioPlayer.StartMode.FadeIn, false);
            }
            else if (locType == SoundLocation.Type.Vector)
            {
                // Without an explicit born transform, the sound is placed at the trigger point
                // itself.
                if(born == null) born = point.transform;
                ApplicationControllerCenter.getInstance().audioApplicationController()
                            .playEnvironmentSound(audioId, key, locType, (born.transform.position), 
                            style, 0.0f, delay, loop ? 0 : 1, 1.0f, 1.0f, AudioPlayer.StartMode.FadeIn, false);
            }
            else
            {
                if(born == null) born = point.transform;
                ApplicationControllerCenter.getInstance().audioApplicationController()
                            .playEnvironmentSound(audioId, key, locType, (new SoundLocation(born, 0.0f)), 
                            style, 0.0f, delay, loop ? 0 : 1, 1.0f, 1.0f, AudioPlayer.StartMode.FadeIn, false);
            }
        }
        
        /// <summary>
        /// Stops with a fade-out; audioId and key should match the ones used to play, so one call
        /// can stop the other.
        /// </summary>
        public void stopTriggerAudio(SceneTriggerPoint point, string audioId, string key)
        {
            if (point == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(audioId))
            {
                return;
            }
            ApplicationControllerCenter.getInstance().audioApplicationController()
                .stopEnvironmentSound(audioId, key, AudioPlayer.StopMode.FadeOut);
        }
        
        /// <summary>
        /// Maps the BGM control type onto playBGM or stopBGM calls; None and any unlisted value do
        /// nothing. When bgmIsTrigger is set, the scene comes from the current scene and the fixed
        /// -501 replaces bgmPart, so bgmScene and bgmPart are ignored. Play and PlayRecord differ
        /// only in the extra trailing arguments (-1, -1, true). Each Stop variant differs from its
        /// Recover partner in one boolean, and StopBGMOnly differs from StopAll in the last
        /// argument.
        /// </summary>
        protected void processBGMAudio(SceneConfigEnums.BgmCtrlType bgmCtrlType, bool bgmIsTrigger, 
            int bgmScene, int bgmPart, int bgmBuilding, int bgmLanding, AudioPlayer.StartMode bgmStartMode, AudioPlayer.StopMode bgmStopMode)
        {
            if (bgmCtrlType != SceneConfigEnums.BgmCtrlType.None)
            {
                if (bgmCtrlType == SceneConfigEnums.BgmCtrlType.Play)
                {
                    if (bgmIsTrigger)
                    {
                        ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(
                            ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(),
                        -501,
                        bgmBuilding, bgmLanding, bgmStartMode, bgmStopMode);
                    }
                    else
                    {
                        ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(bgmScene, bgmPart,
                        bgmBuilding, bgmLanding, bgmStartMode, bgmStopMode);
                    }
                }
                else if (bgmCtrlType == SceneConfigEnums.BgmCtrlType.PlayRecord)
                {
                    if (bgmIsTrigger)
                    {
                        ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(
                            ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(),
                        -501,
                        bgmBuilding, bgmLanding, bgmStartMode, bgmStopMode, -1, -1, true);
                    }
                    else
                    {
                        ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(bgmScene, bgmPart,
                        bgmBuilding, bgmLanding, bgmStartMode, bgmStopMode, -1, -1, true);
                    }
                }
                else if (bgmCtrlType == SceneConfigEnums.BgmCtrlType.StopThis)
                {
                    if (bgmIsTrigger)
                    {
                        ApplicationControllerCenter.getInstance().audioApplicationController().stopBGM(
                            ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(),
                            -501,
                            bgmBuilding, bgmLanding, bgmStopMode, true ,-1,-1,false,false, bgmStartMode, true);
                    }
                    else
                    {
                        ApplicationControllerCenter.getInstance().audioApplicationController().stopBGM(
                            bgmScene, bgmPart,
                            bgmBuilding, bgmLanding, bgmStopMode, true,-1,-1,false,false, bgmStartMode, true);
                    }
                }
                else if (bgmCtrlType == SceneConfigEnums.BgmCtrlType.StopThisRecover)
                {
                    if (bgmIsTrigger)
                    {
                        ApplicationControllerCenter.getInstance().audioApplicationController().stopBGM(
                            ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(),
                            -501,
                            bgmBuilding, bgmLanding, bgmStopMode, true ,-1,-1,false,true, bgmStartMode, true);
                    }
                    else
                    {
                        ApplicationControllerCenter.getInstance().audioApplicationController().stopBGM(
                            bgmScene, bgmPart,
                            bgmBuilding, bgmLanding, bgmStopMode, true ,-1,-1,false,true, bgmStartMode, true);
                    }
                }
                else if (bgmCtrlType == SceneConfigEnums.BgmCtrlType.StopAll)
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().stopBGM(bgmStopMode, false ,-1,-1,false,false, bgmStartMode ,true);
                }
                else if (bgmCtrlType == SceneConfigEnums.BgmCtrlType.StopAllRecover)
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().stopBGM(bgmStopMode, false ,-1,-1,false,true, bgmStartMode, true);
                }
                else if (bgmCtrlType == SceneConfigEnums.BgmCtrlType.StopBGMOnly)
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().stopBGM(bgmStopMode, false ,-1,-1,false,false, bgmStartMode, false);
                }
            }
        }
        
        public void applyUIBornTrigger(SceneTriggerPoint point)
        {
            if (point == null)
            {
                return;
            }
            // Only camera points are handled; any other type returns without starting anything.
            SceneCameraTriggerPoint cutsceneTriggerPoint = (point as object) as SceneCameraTriggerPoint;
            if (cutsceneTriggerPoint == null)
            {
                return;
            }
            
            // When the path has a first point and a camera exists, the camera is snapped to that
            // point instead of running the cutscene, and the method returns. Otherwise the point
            // is started with source 9, the value of TRIGGER_SRC_CODE, and no callback.
            if (cutsceneTriggerPoint.path != null)
            {
                ISceneCameraPoint pathPoint = cutsceneTriggerPoint.path.getPathPoint(0);
                if (pathPoint != null)
                {
                    HostCameraBase cam = TriggerCamera.instance.getFirstAvailableCamera();
                    if (cam != null)
                    {
                        // The lock is set before the checks, so even a path point with no
                        // position, rotation or FOV leaves the camera fully locked, and the
                        // trigger is still not started.
                        cam.lockCameraType = SceneConfigEnums.CameraLockType.All;
                        if (pathPoint.hasCameraPosition() || pathPoint.hasCameraRotation() || pathPoint.hasCameraFOV())
                        {
                            if (pathPoint.hasCameraPosition())
                                cam.transform.position = pathPoint.getCameraPosition();
                            if (pathPoint.hasCameraRotation())
                                cam.transform.localEulerAngles = pathPoint.getCameraRotation();
                            if (pathPoint.hasCameraFOV())
                                cam.camera.fieldOfView = pathPoint.getCameraFOV();
                            
                            // Called only when at least one camera property was applied.
                            cam.notifyChanged();
                        }
                        return;
                    }
                }
            }
            startTrigger(9, point);
        }
        
        /// <summary>
        /// Each helper gets an "as" cast, so a helper whose type does not match receives null and
        /// returns; any point type can be passed. These resets write into the point's own data and
        /// affect every later start.
        /// </summary>
        public void clearTriggerControlProps(SceneTriggerPoint point)
        {
            if (point == null)
            {
                return;
            }
            clearActionTriggerControlProps(point as SceneActionTriggerPoint);
            clearCameraTriggerControlProps(point as SceneCameraTriggerPoint);
        }
        
        public void clearActionTriggerControlProps(SceneActionTriggerPoint point)
        {
            if (point == null || point.config == null)
            {
                return;
            }
            // Only the action config's lockPlayerControl is reset; a null config is skipped.
            point.config.lockPlayerControl = false;
        }
        
        public void clearCameraTriggerControlProps(SceneCameraTriggerPoint point)
        {
            if (point == null)
            {
                return;
            }
            point.lockPlayerControl = false;
            point.endLockPlayerControl = false;
        }
        
        /// <summary>
        /// Recovers the TriggerVO stored by startTriggerWith. Other action types, or an action
        /// without that user object, are ignored. Completion is always treated as success, so
        /// chaining and the callback follow.
        /// </summary>
        public void onActionCompleted(IFightPlayer player, IFightAction action = null)
        {
            TriggerVO vo = null;
            if (action is DoBehaviorAction)
            {
                vo = (action as DoBehaviorAction).getUserObject("TriggerVO") as TriggerVO;
            }
            else if (action is DoStateAction)
            {
                vo = (action as DoStateAction).getUserObject("TriggerVO") as TriggerVO;
            }
            if (vo != null)
            {
                processTriggerComplete(vo, true);
            }
        }
    }
}
