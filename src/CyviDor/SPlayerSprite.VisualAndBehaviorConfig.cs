/*
 * Switches the player's renderer between outline shaders and the shaders it had before, forwards
 * show and hide requests to the player script, and runs a step-based "behavior config" animation
 * sequence. searchBehaviorConfig picks a config for an action and resets to step 0 with a wait
 * time. updateBehaviorConfig is then called repeatedly and moves through step 0 (waiting), 1
 * (preparation clip), 2 (main clip), 3 (return clip) and 4 (finish), loading each clip on demand
 * through checkBehaviorClip. checkBehaviorConfig can cut a running sequence short when another
 * action arrives, and clearBehaviorConfig resets the shared step state and unlocks movement and
 * turning.
 */
using System;
using UnityEngine;

namespace CyviDor
{
    public partial class SPlayerSprite : IPlayerScriptEventListener, ISceneTriggerAreaEventListener, IPlayerSprite, IActivityVisualController
    {
        /// <summary>
        /// Outline shaders are resolved lazily, on the first call that finds outlineShader null.
        /// That call remembers the current shader in defaultShader and, if the list is still empty,
        /// every material's shader in lDefaultShaders. It then picks "Custom/OutBorderTransparent"
        /// when the default shader's name contains "Transparent", or "Custom/OutBorder" otherwise.
        /// A renderer with one material swaps only mainRender.material. With more materials,
        /// lOutlineShader is also built so each material gets an outline variant matched to its own
        /// original shader.
        /// </summary>
        public void set2OutlineShader()
        {
            m_bOutlineMode = true;

            if (m_playerScript.mainRender.materials.Length == 1)
            {
                if (null == outlineShader)
                {
                    if (null == defaultShader)
                    {
                        defaultShader = m_playerScript.mainRender.material.shader;
                        // The per-material list is filled only while it is empty, so calling this
                        // again does not append duplicates.
                        if (lDefaultShaders.Count == 0)
                        {
                            for (int i = 0, max = m_playerScript.mainRender.materials.Length; i < max; i++)
                            {
                                lDefaultShaders.Add(m_playerScript.mainRender.materials[i].shader);
                            }
                        }
                    }

                    // The match is a plain substring test, so a shader named like
                    // "Foo/Transparent/Bar" gets the transparent outline variant.
                    if (defaultShader.name.IndexOf("Transparent") != -1)
                    {
                        outlineShader = Shader.Find("Custom/OutBorderTransparent");
                    }
                    else
                    {
                        outlineShader = Shader.Find("Custom/OutBorder");
                    }
                }

                // Comparing names makes repeated calls harmless: once the outline is applied,
                // defaultShader is not overwritten with the outline shader, which
                // set2DefaultShader would otherwise restore.
                if (null != outlineShader && null != m_playerScript && null != m_playerScript.mainRender && !m_playerScript.mainRender.material.shader.name.Equals(outlineShader.name))
                {
                    // defaultShader is refreshed to the shader in use just before the swap, so the
                    // restore goes back to the latest shader.
                    defaultShader = m_playerScript.mainRender.material.shader;
                    m_playerScript.mainRender.material.shader = outlineShader;
                }
            }
            else
            {
                if (null == outlineShader)
                {
                    if (null == defaultShader)
                    {
                        defaultShader = m_playerScript.mainRender.material.shader;
                        if (lDefaultShaders.Count == 0)
                        {
                            for (int i = 0, max = m_playerScript.mainRender.materials.Length; i < max; i++)
                            {
                                lDefaultShaders.Add(m_playerScript.mainRender.materials[i].shader);
                            }
                        }
                    }

                    if (defaultShader.name.IndexOf("Transparent") != -1)
                    {
                        outlineShader = Shader.Find("Custom/OutBorderTransparent");
                    }
                    else
                    {
                        outlineShader = Shader.Find("Custom/OutBorder");
                    }

                    // lOutlineShader keeps the same order as lDefaultShaders. For example,
                    // originals [opaque, transparent] give [OutBorder, OutBorderTransparent]. It
                    // is built only in the call that first resolves outlineShader.
                    for (int i = 0; i < lDefaultShaders.Count; i++)
                    {
                        if (lDefaultShaders[i].name.IndexOf("Transparent") != -1)
                        {
                            lOutlineShader.Add(Shader.Find("Custom/OutBorderTransparent"));
                        }
                        else
                        {
                            lOutlineShader.Add(Shader.Find("Custom/OutBorder"));
                        }
                    }
                }

                // Only the first material's shader name decides whether the outline is already
                // applied to all materials.
                if (null != outlineShader && null != m_playerScript && null != m_playerScript.mainRender && !m_playerScript.mainRender.material.shader.name.Equals(outlineShader.name))
                {
                    defaultShader = m_playerScript.mainRender.material.shader;
                    // The loop stops at whichever is shorter: the renderer's material count or the
                    // outline list.
                    for (int i = 0, j = 0; i < m_playerScript.mainRender.materials.Length && j < lOutlineShader.Count; i++, j++)
                    {
                        Material mat = m_playerScript.mainRender.materials[i];
                        mat.shader = lOutlineShader[i];
                    }
                }
            }
        }

        /// <summary>
        /// The per-material originals are used only when their count equals the current material
        /// count; otherwise every material gets defaultShader. For example, 3 materials with 2
        /// remembered shaders all receive defaultShader. Nothing changes while defaultShader is
        /// still null, which is the case until set2OutlineShader has run once.
        /// </summary>
        public void set2DefaultShader()
        {
            m_bOutlineMode = false;

            if (null != defaultShader && null != m_playerScript && null != m_playerScript.mainRender && !m_playerScript.mainRender.material.shader.name.Equals(defaultShader.name))
            {
                int count = m_playerScript.mainRender.materials.Length;
                int listCount = lDefaultShaders.Count;
                for (int i = 0; i < count; i++)
                {
                    if (listCount == count)
                    {
                        m_playerScript.mainRender.materials[i].shader = lDefaultShaders[i];
                    }
                    else
                    {
                        m_playerScript.mainRender.materials[i].shader = defaultShader;
                    }
                }
            }
        }

        #region InvisibalControll

        /// <summary>
        /// After showing the player script, the current behavior is replayed only for the listed
        /// action codes. If a behavior config is active and doBehaviorConfigDirectly accepts the
        /// saved step (1 to 3), that step resumes and the method returns early. Steps 0 and 4 make
        /// it return false, so gotoAndPlay restarts the current behavior from its first loop
        /// instead.
        /// </summary>
        public void showVisual()
        {
            if (m_playerScript != null)
            {
                m_playerScript.showVisual();

                if (!string.IsNullOrEmpty(m_sCurrentBehavior))
                {
                    if (m_nCurrentAction == 1
                        || m_nCurrentAction == 2
                        || m_nCurrentAction == 3
                        || m_nCurrentAction == 1
                        || m_nCurrentAction == 7
                        || m_nCurrentAction == 0
                        || m_nCurrentAction == 8)
                    {
                        if (m_curBehaviorConfig != null)
                        {
                            if (doBehaviorConfigDirectly(m_curBehaviorStepIndex))
                            {
                                return;
                            }
                        }

                        gotoAndPlay(m_sCurrentBehavior, 1, null, 0f, false, false, true);
                    }
                }
            }
        }

        public void hideVisual()
        {
            if (m_playerScript != null)
            {
                m_playerScript.hideVisual();
            }
        }

        /// <summary>
        /// With no player script, the sprite reports itself as not hidden.
        /// </summary>
        public bool isHideInVisual()
        {
            if (m_playerScript != null)
            {
                return m_playerScript.isHideInVisual();
            }
            return false;
        }

        public enum CircleType
        {
            Host,
            Boss
        }

        #endregion

        #region BehaviorControll

        public bool isCurrentBehaviorLoop()
        {
            return isAnimationLoop(getCurrentBehavior());
        }

        /// <summary>
        /// Returns true only when it takes over the incoming action: movement and turning are
        /// locked and the sequence is steered to its return clip. Returns false, so the caller
        /// proceeds normally, in these cases: no mediator, a non-player role, scene type 5 or 3, no
        /// active config, a step outside 1 to 3, style 1, or destAction being the action that owns
        /// this config.
        /// </summary>
        protected bool checkBehaviorConfig(int destAction)
        {
            if (m_dataMediator == null)
            {
                return false;
            }

            if (m_dataMediator.getRoleData().getType() != RoleData.RoleType.TYPE_PLAYER)
            {
                return false;
            }

            if (m_dataMediator.getSceneType() == 5
                || m_dataMediator.getSceneType() == 3)
            {
                return false;
            }

            if (m_curBehaviorConfig == null)
            {
                return false;
            }

            // Only the animating steps 1, 2 and 3 can be interrupted. A config that is still
            // waiting (step 0) or already finishing (step 4) is left to updateBehaviorConfig.
            if ((m_curBehaviorStepIndex <= 0 || m_curBehaviorStepIndex >= 4))
            {
                return false;
            }

            //邀请位置不会受其他动作干扰
            if (m_curBehaviorConfig.getStyle() == 1)
            {
                return false;
            }

            // isPoint is true only in a team-activity battle while the activity-battle flag is
            // false. searchBehaviorConfig derives it the same way, so the owner lookup here
            // matches the lookup that chose the config.
            bool isPoint = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY;
            if (isPoint)
            {
                isPoint = !GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.ACTIVITY_BATTLE_NOW);
            }

            if (BehaviorConfigData.getBehaviorOwner(m_curBehaviorConfig.getType(), isPoint) == destAction)
            {
                return false;
            }

            // Both locks stay on until clearBehaviorConfig or a style-0 step in
            // updateBehaviorConfig releases them.
            setLockMove(true);

            setLockTurn(true);

            //播放复原动作
            if (m_curBehaviorStepIndex != 3)
            {
                // At step 3 the return clip is already playing, so nothing is restarted, but true
                // is still returned. From step 1 or 2, the return clip plays and the step becomes
                // 3 when its name is loadable. Otherwise the step jumps to 4 with the ordinary
                // behavior playing, so the next updateBehaviorConfig call finishes the sequence.
                if (checkBehaviorClip(m_dataMediator.getRoleData().getCareer(), m_curBehaviorConfig.getType(), m_curBehaviorConfig.getBackBehavior()))
                {
                    m_curBehaviorStepIndex = 3;
                    m_playerScript.playAnimation(m_curBehaviorConfig.getBackBehavior());
                }
                else
                {
                    m_curBehaviorStepIndex = 4;
                    m_playerScript.playAnimation(getCurrentBehaviorName());
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false only when the name is empty. A clip the player script already has needs no
        /// loading. Otherwise the clip is fetched for the career and behavior type at the cache
        /// level the listener reports, and added to the script when the fetch returns one.
        /// </summary>
        protected bool checkBehaviorClip(int career, int behaviorType, string behaviorName)
        {
            if (string.IsNullOrEmpty(behaviorName))
            {
                return false;
            }

            if (m_playerScript.hasAnimation(behaviorName))
            {
                return true;
            }

            // Max is used whenever there is no listener or the listener leaves the ref value
            // unchanged.
            CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.Max;
            if (m_pListener != null)
            {
                m_pListener.onRequestCacheLevel(this, ref cacheLevel);
            }

            AnimationClip behaviorClip = ApplicationControllerCenter.getInstance().playerApplicationController().getPlayerAnimationClip(career, behaviorType, behaviorName, cacheLevel);
            if (behaviorClip != null)
            {
                m_playerScript.addAnimation(behaviorClip);
            }

            return true;
        }

        /// <summary>
        /// Unlike the other guards, scene type 6 is also excluded here, so no new config starts
        /// there. A behavior type of -1 from BehaviorConfigData means the action has no config.
        /// </summary>
        protected void searchBehaviorConfig(int curAction)
        {
            if (m_dataMediator == null)
            {
                return;
            }

            if (m_dataMediator.getRoleData().getType() != RoleData.RoleType.TYPE_PLAYER)
            {
                return;
            }

            if (m_dataMediator.getSceneType() == 6
                || m_dataMediator.getSceneType() == 5
                || m_dataMediator.getSceneType() == 3)
            {
                return;
            }

            bool isPoint = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY;
            if (isPoint)
            {
                isPoint = !GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.ACTIVITY_BATTLE_NOW);
            }

            int behaviorType = BehaviorConfigData.getBehaviorTypeByOwner(curAction, isPoint);
            if (behaviorType == -1)
            {
                return;
            }

            // The field is assigned before the null check, so an action whose type has no config
            // replaces any earlier config with null.
            m_curBehaviorConfig = m_dataMediator.getRoleData().getBehaviorConfig(behaviorType);
            if (m_curBehaviorConfig == null)
            {
                return;
            }

            // Step 0 is the waiting step; updateBehaviorConfig counts m_curBehaviorWaitTime down
            // from here.
            m_curBehaviorStepIndex = 0;

            m_curBehaviorWaitTime = m_curBehaviorConfig.getWaitTime();
        }

        /// <summary>
        /// Returns false only when there is nothing to drive: no mediator, a role that is neither
        /// player nor dummy, or no config. Every other path returns true, including the early
        /// returns that replay queued work from step 4.
        /// </summary>
        public bool updateBehaviorConfig()
        {
            if (m_dataMediator == null)
            {
                return false;
            }

            if (m_dataMediator.getRoleData().getType() != RoleData.RoleType.TYPE_PLAYER && m_dataMediator.getRoleData().getType() != RoleData.RoleType.TYPE_DUMMY)
            {
                return false;
            }

            if (m_curBehaviorConfig == null)
            {
                return false;
            }

            switch (m_curBehaviorStepIndex)
            {
                // Only style 0 waits and locks here. Other styles skip the countdown and start the
                // preparation clip on the first call.
                case 0:
                    {
                        //等待时间 方位变换时才会控制延迟释放技能(停一下转身)
                        if (m_curBehaviorConfig.getStyle() == 0)
                        {
                            // For example, a wait time of 0.5 with a frame delta of 0.2 leaves
                            // 0.3, then 0.1, then -0.1. The sequence starts on the third call.
                            m_curBehaviorWaitTime = m_curBehaviorWaitTime - GlobalTimer.deltaTime;
                            if (m_curBehaviorWaitTime > 0)
                            {
                                return true;
                            }

                            setLockMove(true);
                            setLockTurn(true);
                        }

                        //--- 播放准备动作
                        if (!doBehaviorConfigStep(m_dataMediator.getRoleData().getCareer(), m_curBehaviorConfig.getType(), m_curBehaviorConfig.getPreBehavior(), 1))
                        {
                            //--- 播放攻击动作
                            if (!doBehaviorConfigStep(m_dataMediator.getRoleData().getCareer(), m_curBehaviorConfig.getType(), m_curBehaviorConfig.getBehaviorName(), 2))
                            {
                                // Reached when neither the preparation clip nor the main clip can
                                // be loaded. Style 1 falls through to the return clip, or to step
                                // 4 if that also fails. Other styles are parked at step 2 with the
                                // ordinary behavior playing.
                                if (m_curBehaviorConfig.getStyle() == 1)
                                {
                                    //播放复原动作
                                    if (!doBehaviorConfigStep(m_dataMediator.getRoleData().getCareer(), m_curBehaviorConfig.getType(), m_curBehaviorConfig.getBackBehavior(), 3))
                                    {
                                        m_curBehaviorStepIndex = 4;
                                        m_playerScript.playAnimation(getCurrentBehaviorName());
                                    }
                                }
                                else
                                {
                                    //发射子弹 方位变换时
                                    m_curBehaviorStepIndex = 2;
                                    // For styles other than 1, case 2 never advances the step, so
                                    // the sequence stays at step 2 until checkBehaviorConfig or
                                    // clearBehaviorConfig changes it.
                                    m_playerScript.playAnimation(getCurrentBehaviorName());
                                }
                            }
                        }
                    }
                    break;
                // The step advances once the preparation clip is no longer playing. Style 0
                // releases movement and turning at this point, before the main clip starts.
                case 1:
                    //检查准备动作
                    if (!m_playerScript.getAnimationIsPlaying(m_curBehaviorConfig.getPreBehavior()))
                    {
                        //方位变换时(准备动作播放完成却)
                        if (m_curBehaviorConfig.getStyle() == 0)
                        {
                            setLockMove(false);
                            setLockTurn(false);
                        }

                        //--- 播放攻击动作
                        if (!doBehaviorConfigStep(m_dataMediator.getRoleData().getCareer(), m_curBehaviorConfig.getType(), m_curBehaviorConfig.getBehaviorName(), 2))
                        {
                            if (m_curBehaviorConfig.getStyle() == 1)
                            {
                                //播放复原动作
                                if (!doBehaviorConfigStep(m_dataMediator.getRoleData().getCareer(), m_curBehaviorConfig.getType(), m_curBehaviorConfig.getBackBehavior(), 3))
                                {
                                    m_curBehaviorStepIndex = 4;
                                    m_playerScript.playAnimation(getCurrentBehaviorName());
                                }
                            }
                            else
                            {
                                //发射子弹 方位变换时
                                m_curBehaviorStepIndex = 2;
                                m_playerScript.playAnimation(getCurrentBehaviorName());
                            }
                        }
                    }
                    break;
                // Only style 1 leaves step 2 here, once the main clip stops playing. It goes on to
                // the return clip, or straight to step 4 if that clip cannot be loaded.
                case 2:
                    {
                        //发射子弹 邀请函位置时
                        if (m_curBehaviorConfig.getStyle() == 1)
                        {
                            //检查攻击动作
                            if (!m_playerScript.getAnimationIsPlaying(m_curBehaviorConfig.getBehaviorName()))
                            {
                                //--- 播放复原动作
                                if (!doBehaviorConfigStep(m_dataMediator.getRoleData().getCareer(), m_curBehaviorConfig.getType(), m_curBehaviorConfig.getBackBehavior(), 3))
                                {
                                    m_curBehaviorStepIndex = 4;
                                    m_playerScript.playAnimation(getCurrentBehaviorName());
                                }
                            }
                        }
                    }
                    break;
                // When the return clip ends, step 4 is set and the ordinary current behavior
                // resumes if it has a name. The next call then finishes the sequence.
                case 3:
                    {
                        //检查回复动作
                        if (!m_playerScript.getAnimationIsPlaying(m_curBehaviorConfig.getBackBehavior()))
                        {
                            m_curBehaviorStepIndex = 4;
                            if (!string.IsNullOrEmpty(getCurrentBehaviorName()))
                            {
                                m_playerScript.playAnimation(getCurrentBehaviorName());
                            }
                        }
                    }
                    break;
                // Queued work is replayed before the sequence ends. For style 0, a pending action
                // in m_nextBehaviorData takes priority and is run through doBehavior. After that
                // comes a pending config in m_nextBehaviorConfig. Only when neither is pending
                // does a full clear happen.
                case 4:
                    {
                        //方位变换时
                        if (m_curBehaviorConfig.getStyle() == 0)
                        {
                            setLockMove(false);
                            setLockTurn(false);

                            if (m_nextBehaviorData != null && !m_nextBehaviorData.isDirty)
                            {
                                int actionID = m_nextBehaviorData.actionID;
                                IActivityVisualControllerEventListener listener = m_nextBehaviorData.listener;
                                bool restart = m_nextBehaviorData.restart;
                                int loop = m_nextBehaviorData.loop;
                                float actionTime = m_nextBehaviorData.fActionTime;
                                bool exceedNormalTime = m_nextBehaviorData.bExceedNormalTime;
                                bool reverse = m_nextBehaviorData.reverse;

                                // The queued values are copied into locals first, because the same
                                // object is cleared before doBehavior runs.
                                m_nextBehaviorData.clear();

                                // Passing false also clears m_nextBehaviorConfig, so a queued
                                // config is dropped when a queued action is replayed.
                                clearBehaviorConfig(false);

                                doBehavior(actionID, listener, restart, loop, false, actionTime, exceedNormalTime, reverse);
                                return true;
                            }
                        }

                        //处理动作干扰邀请函结束
                        if (m_nextBehaviorConfig != null && !m_nextBehaviorConfig.isDirty)
                        {
                            int configID = m_nextBehaviorConfig.configID;
                            int stepIndex = m_nextBehaviorConfig.stepIndex;

                            //方位变换邀请函时保留缓存
                            if (m_curBehaviorConfig.getStyle() == 0)
                            {
                                // For style 0, the cache is updated with the current config id and
                                // step, which is 4 here, before that config is cleared. Style 1
                                // discards the cache instead.
                                m_nextBehaviorConfig.update(m_curBehaviorConfig.getId(), m_curBehaviorStepIndex);
                            }
                            else
                            {
                                m_nextBehaviorConfig.clear();
                            }

                            // Passing true keeps the queued items, so the style-0 cache just
                            // refreshed above survives while the queued config starts.
                            clearBehaviorConfig(true);

                            doBehaviorConfig(configID, stepIndex, false);
                            return true;
                        }

                        // The ordinary end of a sequence: locks are released, the step state is
                        // reset, and anything queued is dropped.
                        clearBehaviorConfig();
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Replays the saved step for players and dummies outside scene types 5 and 3. Steps 0 and
        /// 4 are ignored by doBehaviorConfigDirectly.
        /// </summary>
        protected void redoBehaviorConfig()
        {
            if (m_dataMediator == null)
            {
                return;
            }

            if (m_dataMediator.getRoleData().getType() != RoleData.RoleType.TYPE_PLAYER && m_dataMediator.getRoleData().getType() != RoleData.RoleType.TYPE_DUMMY)
            {
                return;
            }

            if (m_dataMediator.getSceneType() == 5
                || m_dataMediator.getSceneType() == 3)
            {
                return;
            }

            if (m_curBehaviorConfig != null)
            {
                doBehaviorConfigDirectly(m_curBehaviorStepIndex);
            }
        }

        /// <summary>
        /// m_curBehaviorStepIndex is overwritten first, even for steps that return false. Callers
        /// must make sure m_curBehaviorConfig is non-null, which both shown callers check. Each
        /// case starts at the given step and falls forward to the next step whenever a clip cannot
        /// be loaded, using the same chain as updateBehaviorConfig. Steps 1 to 3 return true.
        /// </summary>
        protected bool doBehaviorConfigDirectly(int stepIndex)
        {
            m_curBehaviorStepIndex = stepIndex;
            switch (m_curBehaviorStepIndex)
            {
                case 1:
                    {
                        //--- 播放准备动作
                        if (!doBehaviorConfigStep(m_dataMediator.getRoleData().getCareer(), m_curBehaviorConfig.getType(), m_curBehaviorConfig.getPreBehavior(), 1))
                        {
                            //--- 播放攻击动作
                            if (!doBehaviorConfigStep(m_dataMediator.getRoleData().getCareer(), m_curBehaviorConfig.getType(), m_curBehaviorConfig.getBehaviorName(), 2))
                            {
                                if (m_curBehaviorConfig.getStyle() == 1)
                                {
                                    //播放复原动作
                                    if (!doBehaviorConfigStep(
                                        m_dataMediator.getRoleData().getCareer(), m_curBehaviorConfig.getType(), m_curBehaviorConfig.getBackBehavior(), 3))
                                    {
                                        m_curBehaviorStepIndex = 4;
                                        m_playerScript.playAnimation(getCurrentBehaviorName());
                                    }
                                }
                                else
                                {
                                    //发射子弹 方位变换时
                                    m_curBehaviorStepIndex = 2;
                                    m_playerScript.playAnimation(getCurrentBehaviorName());
                                }
                            }
                        }
                    }
                    return true;
                case 2:
                    {
                        //--- 播放攻击动作
                        if (!doBehaviorConfigStep(m_dataMediator.getRoleData().getCareer(), m_curBehaviorConfig.getType(), m_curBehaviorConfig.getBehaviorName(), 2))
                        {
                            if (m_curBehaviorConfig.getStyle() == 1)
                            {
                                //播放复原动作
                                if (!doBehaviorConfigStep(
                                    m_dataMediator.getRoleData().getCareer(), m_curBehaviorConfig.getType(), m_curBehaviorConfig.getBackBehavior(), 3))
                                {
                                    m_curBehaviorStepIndex = 4;
                                    m_playerScript.playAnimation(getCurrentBehaviorName());
                                }
                            }
                            else
                            {
                                //发射子弹 方位变换时
                                m_curBehaviorStepIndex = 2;
                                m_playerScript.playAnimation(getCurrentBehaviorName());
                            }
                        }
                    }
                    return true;
                case 3:
                    {
                        //--- 播放复原动作
                        if (!doBehaviorConfigStep(m_dataMediator.getRoleData().getCareer(), m_curBehaviorConfig.getType(), m_curBehaviorConfig.getBackBehavior(), 3))
                        {
                            m_curBehaviorStepIndex = 4;
                            m_playerScript.playAnimation(getCurrentBehaviorName());
                        }
                    }
                    return true;
            }
            return false;
        }

        /// <summary>
        /// With the default successStep of -1 the step index is left unchanged. For example,
        /// (career, type, preBehavior, 1) with a loadable name sets step 1 and plays the
        /// preparation clip; an empty name returns false and changes nothing.
        /// </summary>
        protected bool doBehaviorConfigStep(int career, int behaviorType, string behaviorName, int successStep = -1)
        {
            if (checkBehaviorClip(career, behaviorType, behaviorName))
            {
                if (successStep != -1)
                {
                    m_curBehaviorStepIndex = successStep;
                }

                m_playerScript.playAnimation(behaviorName);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Plays m_sCurrentBehavior while a config is active, without changing the step index or
        /// the locks.
        /// </summary>
        protected void recoverBehaviorConfig()
        {
            if (m_dataMediator == null)
            {
                return;
            }

            if (m_dataMediator.getRoleData().getType() != RoleData.RoleType.TYPE_PLAYER && m_dataMediator.getRoleData().getType() != RoleData.RoleType.TYPE_DUMMY)
            {
                return;
            }

            if (m_dataMediator.getSceneType() == 5
                || m_dataMediator.getSceneType() == 3)
            {
                return;
            }

            if (m_curBehaviorConfig != null)
            {
                m_playerScript.playAnimation(m_sCurrentBehavior);
            }
        }

        /// <summary>
        /// Does nothing for roles other than player or dummy, so any movement and turning locks
        /// stay in place for them. ignoreNext set to true keeps m_nextBehaviorData and
        /// m_nextBehaviorConfig, which step 4 relies on when replaying queued work.
        /// </summary>
        protected void clearBehaviorConfig(bool ignoreNext = false)
        {
            if (m_dataMediator == null)
            {
                return;
            }

            if (m_dataMediator.getRoleData().getType() != RoleData.RoleType.TYPE_PLAYER && m_dataMediator.getRoleData().getType() != RoleData.RoleType.TYPE_DUMMY)
            {
                return;
            }

            setLockMove(false);
            setLockTurn(false);

            m_curBehaviorConfig = null;
            m_curBehaviorStepIndex = 0;
            m_curBehaviorWaitTime = 0;

            if (!ignoreNext)
            {
                if (m_nextBehaviorData != null)
                {
                    m_nextBehaviorData.clear();
                }

                if (m_nextBehaviorConfig != null)
                {
                    m_nextBehaviorConfig.clear();
                }
            }
        }

        #endregion

        #region EventHandler

        /// <summary>
        /// Enter and exit events pass only this sprite and the other player to the listener; the
        /// trigger area is not forwarded.
        /// </summary>
        public void onSceneTriggerEnter(SceneTriggerArea area, IFightPlayer player)
        {
            if (m_pListener != null)
            {
                m_pListener.onPlayerEnter(this, player);
            }
        }

        public void onSceneTriggerExit(SceneTriggerArea area, IFightPlayer player)
        {
            if (m_pListener != null)
            {
                m_pListener.onPlayerExit(this, player);
            }
        }

        #endregion
    }
}
