/*
 * Manages a player sprite's animation set and visual and audio effects. Animation setup records
 * each career's or model's original clip names once, then keeps or re-adds only the clips needed
 * by the current copy and by the character's skills. Frame callbacks from the sprite script are
 * forwarded to m_pListener unless isPauseBreak() holds, and are turned into particle effects and
 * sounds. Effects are cached in dictionaries keyed by effect id, with the negated id used for the
 * left-facing copy of a non-mirrored effect, and are shown or hidden as facing changes. Sounds are
 * tracked through AudioEffectToken entries in m_lActionAudios so later frames can reuse or stop
 * them.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

using CyviDor;
using System.Linq;

namespace CyviDor
{
    public partial class SPlayerSprite : IPlayerScriptEventListener, ISceneTriggerAreaEventListener, IPlayerSprite, IActivityVisualController
    {
        private void initPlayerAnimations()
        {
            // The snapshot cache m_sPlayerOrginAnimations is keyed by career, so every sprite of
            // the same career reuses the clip list recorded by the first one.
            int kCareer = m_dataMediator.getRoleData().getCareer();
            List<string> originAni;
            // The snapshot is taken from m_animationNames before the first-init clear below;
            // reversing these two blocks would record an empty list for a career seen for the
            // first time.
            if (!m_sPlayerOrginAnimations.TryGetValue(kCareer, out originAni))
            {
                originAni = new List<string>();
                int nCount = m_playerScript.m_animationNames.Count;
                for (int i = 0; i < nCount; ++i)
                {
                    // Null or empty slots in the script's name list are skipped, so originAni
                    // holds only real clip names.
                    if (!string.IsNullOrEmpty(m_playerScript.m_animationNames[i]))
                    {
                        originAni.Add(m_playerScript.m_animationNames[i]);
                    }
                }
                m_sPlayerOrginAnimations.Add(kCareer, originAni);
            }
            // The flag stays set only until the first init, so the clear runs once per script.
            if (m_playerScript.m_bAnimationFirstInit)
            {
                m_playerScript.m_animationNames.Clear();
                m_playerScript.m_bAnimationFirstInit = false;
            }
            List<string> pAttackAni = getPlayerAnimations();
            List<string> copyAni = null;
            // Copy animation set 2 is the fallback when no current copy config is available;
            // GetHostAni() replaces it when one is.
            int copyId = 2;
            CopyConfigData copyCfg = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBaseCopyConfigData() as CopyConfigData;
            if (copyCfg != null)
            {
                copyId = copyCfg.GetHostAni();
            }
            CopyAnimationConfig copyAniCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY_ANIMATION, copyId) as CopyAnimationConfig;
            if (copyAniCfg != null)
            {
                copyAni = copyAniCfg.m_lCopyAnimations;
            }
            // When neither the config lookup nor its list gives a result, the built-in
            // PlayerBehaviorDefine.copyAnimations list is copied and used instead.
            if (null == copyAni)
            {
                copyAni = new List<string>(PlayerBehaviorDefine.copyAnimations.ToArray());
            }
            // Union drops duplicates, so the kept set is each copy animation plus each skill
            // animation once; for example copy [idle, run] and skills [run, attack_1] give [idle,
            // run, attack_1].
            copyAni = copyAni.Union(pAttackAni).ToList();
            int nOrigin = originAni.Count;
            for (int i = 0; i < nOrigin; ++i)
            {
                // Original clips outside the kept set are removed from the script, and clips
                // inside it are re-registered through checkBehaviorClip.
                if (!copyAni.Contains(originAni[i]))
                {
                    m_playerScript.removeAnimation(originAni[i]);
                }
                else
                {
                    //外部副本将铠甲给扒掉, 只有真男/真女/元素师铠甲动作存在, 重新加一下吧
                    checkBehaviorClip(m_dataMediator.getRoleData().getCareer(), -1, originAni[i]);
                }
            }
            
        }

        /// <summary>
        /// Like initPlayerAnimations, but the snapshot is keyed by m_nModle, and clips are only
        /// re-registered; none are removed.
        /// </summary>
        private void initShengLingAnimations()
        {
            bool isInCopy = this.isInCopy();
            List<string> originAni;
            int kCareer = m_nModle;
            if (!m_sPlayerOrginAnimations.TryGetValue(kCareer, out originAni))
            {
                originAni = new List<string>();
                int nCount = m_playerScript.m_animationNames.Count;
                for (int i = 0; i < nCount; ++i)
                {
                    if (!string.IsNullOrEmpty(m_playerScript.m_animationNames[i]))
                    {
                        originAni.Add(m_playerScript.m_animationNames[i]);
                    }
                }
                m_sPlayerOrginAnimations.Add(kCareer, originAni);
            }
            if (m_playerScript.m_bAnimationFirstInit)
            {
                m_playerScript.m_animationNames.Clear();
                m_playerScript.m_bAnimationFirstInit = false;
            }
            foreach (string aniName in originAni)
            {
                // Inside a copy only names containing "ui_" are skipped. Outside a copy names
                // containing "skill" are skipped as well, so a clip such as "skill_1" is added
                // only inside a copy.
                if (isInCopy)
                {
                    //副本中不添加头像动作
                    if (!aniName.Contains("ui_"))
                        checkBehaviorClip(kCareer, -1, aniName);
                }
                else
                {
                    //圣灵不会有技能动作, 而且头像动作会阻止其他动作的播放
                    if (!aniName.Contains("skill") && !aniName.Contains("ui_"))
                        checkBehaviorClip(kCareer, -1, aniName);
                }
            }
        }

        private bool isInCopy()
        {
            // Any state other than IN_CITY counts as being in a copy.
            return !GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);
        }

        private List<string> getPlayerAnimations()
        {
            // The result can hold duplicates and null names, because each skill list appends
            // without checking.
            List<string> attackAnis = new List<string>();
            // With no data mediator the list is returned empty, without the extra entry added at
            // the end.
            if (m_dataMediator == null)
            {
                return attackAnis;
            }
            // The eight skill lists are gathered in turn into one list, and getAnimationsBySkills
            // ignores any list that is null.
            List<int> skillIds = null;
            skillIds = m_dataMediator.getCommonAttackList();
            getAnimationsBySkills(skillIds, attackAnis);
            skillIds = m_dataMediator.getSkillAttackList();
            getAnimationsBySkills(skillIds, attackAnis);
            skillIds = m_dataMediator.getRemoteAttackList();
            getAnimationsBySkills(skillIds, attackAnis);
            skillIds = m_dataMediator.getCommonAttackInSkyList();
            getAnimationsBySkills(skillIds, attackAnis);
			skillIds = m_dataMediator.getCommonRunAttackInSkyList();
			getAnimationsBySkills(skillIds, attackAnis);
            skillIds = m_dataMediator.getRunAttackList();
            getAnimationsBySkills(skillIds, attackAnis);
            skillIds = m_dataMediator.getJumpAttackList();
            getAnimationsBySkills(skillIds, attackAnis);
            skillIds = m_dataMediator.getSkillAttackInSkyList();
            getAnimationsBySkills(skillIds, attackAnis);

            // The behavior name for action id 3030 is always appended once the mediator exists, so
            // that clip is never treated as unused.
            string uiSkill = PlayerBehaviorDefine.getInstance().getBehaviorNameByActionID(3030);
            attackAnis.Add(uiSkill);
            return attackAnis;
        }

        private void removeUnuseAnimations()
        {
            // Only clips whose names start with "attack_", "runAttack" or "skill" can be removed
            // here. Every other copy animation is left in place whatever the skills are.
            List<string> lAttackAni = getPlayerAnimations();

            int nAnimation = PlayerBehaviorDefine.copyAnimations.Count;
            for (int i = 0; i < nAnimation; ++i)
            {
                // IndexOf(...) == 0 is a prefix test, so "skill_2" matches while "my_skill" does
                // not.
                if (PlayerBehaviorDefine.copyAnimations[i].IndexOf("attack_") == 0 ||
					PlayerBehaviorDefine.copyAnimations[i].IndexOf("runAttack") == 0 ||
                    PlayerBehaviorDefine.copyAnimations[i].IndexOf("skill") == 0)
                {
                    if (!lAttackAni.Contains(PlayerBehaviorDefine.copyAnimations[i]))
                    {
                        m_playerScript.removeAnimation(PlayerBehaviorDefine.copyAnimations[i]);
                    }
                }
            }
        }

        /// <summary>
        /// A null list adds nothing, so a mediator that returns null for a category is tolerated.
        /// </summary>
        private void getAnimationsBySkills(List<int> list, List<string> attackAnis)
        {
            if (list == null)
            {
                return;
            }
            int nCount = list.Count;
            for (int i = 0; i < nCount; ++i)
            {
                getAnimationsBySkill(list[i], attackAnis);
            }
        }

        /// <summary>
        /// Walks one skill and, recursively, the skills linked to it, appending their behavior
        /// names. Recursion stops at id 0 or at an id with no config.
        /// </summary>
        private void getAnimationsBySkill(int nSkill, List<string> attackAnis)
        {
            if (nSkill == 0)
            {
                return;
            }
            SkillInfoConfigData cfgData = (SkillInfoConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_SKILL, nSkill);
            if (cfgData != null)
            {
                // The configured behavior is an action id, and it is turned into a clip name
                // through PlayerBehaviorDefine.
                int behaviorName = cfgData.getBehaviorName();
                string kBehaviorName = PlayerBehaviorDefine.getInstance().getBehaviorNameByActionID(behaviorName);
                attackAnis.Add(kBehaviorName);
                // 为了保险起见, 错误技能引发的错误解决方式(选中技能后不能移动、技能不能放出来等), 技能对应所有动作加入
                if (cfgData.m_keepSkillTime > 0f)
                {
                    attackAnis.Add(string.Format("{0}_idle", kBehaviorName));
                    attackAnis.Add(string.Format("{0}_walk", kBehaviorName));
                    attackAnis.Add(string.Format("{0}_run", kBehaviorName));
                    getAnimationsBySkill(cfgData.m_keepLeakReleaseSkillID, attackAnis);
                    getAnimationsBySkill(cfgData.m_keepFullReleaseSkillID, attackAnis);
                }
                // The follow-up skill is walked last, so a chain such as A → B → 0 collects the
                // names of both A and B.
                getAnimationsBySkill(cfgData.m_nextSkill, attackAnis);
            }
        }

        public void onAwake()
        {
            // A reuse request made before the object woke up is carried out now, and the flag is
            // cleared first so it runs only once.
            if (m_waitForReuse)
            {
                m_waitForReuse = false;
                this.reuse();
            }

            // The sprite registers with the NPC trigger area only when the script has one, so that
            // it receives onTriggerStart and onTriggerEnd.
            if (m_playerScript.npcArea != null)
            {
                m_playerScript.npcArea.addListener(this);
            }
        }

        /// <summary>
        /// Like the frame callbacks below, this ignores the event while isPauseBreak() is true and
        /// otherwise forwards it to the listener.
        /// </summary>
        public void onAttackFrame(int frameid)
        {
            if (isPauseBreak())
            {
                return;
            }
            if (m_pListener != null)
            {
                m_pListener.onAttackFrame(this, frameid, null);
            }
        }
        public void onMoveFrame(int frameid, float frameTime)
        {
            if (isPauseBreak())
            {
                return;
            }
            // The frame index is stored even when there is no listener, so other code can read the
            // latest move frame.
            m_nFrameIndex = frameid;
            if (m_pListener != null)
            {
                m_pListener.onMoveFrame(this, frameid, frameTime);
            }
        }

        public void onSkyFrame(bool bInSky)
        {
            if (isPauseBreak())
            {
                return;
            }
            if (m_pListener != null)
            {
                m_pListener.onInSkyFrame(this, bInSky);
            }
        }

        public void onTimeScale(float scale)
        {
            if (isPauseBreak())
            {
                return;
            }
            if (m_pListener != null)
            {
                m_pListener.onTimeScale(this, scale);
            }
        }
		
        public void onShakeFrame(int nShake)
        {
            if (isPauseBreak())
            {
                return;
            }
            if (m_pListener != null)
            {
                m_pListener.onShakeFrame(this, nShake);
            }
        }

        public void onEffectFrame(int nEffect, bool bAttach, string sBody)
        {
            if (isPauseBreak())
            {
                return;
            }

            // showAttackEffect fills kEffectPos through ref, but the sound below is played through
            // the getPosition() overload.
            Vector3 kEffectPos = Vector3.zero;
            // Cache level defaults to None and the listener may raise it. The same query is made
            // before every effect object is fetched in this file.
            CacheManager.CacheLevel cache = CacheManager.CacheLevel.None;
            if (m_pListener != null)
            {
                m_pListener.onRequestCacheLevel(this, ref cache);
            }

            // The frame sound plays only when showAttackEffect reports that the effect was shown.
            if (BattleEffectManger.instance.showAttackEffect(nEffect, bAttach, sBody, m_playerObject, ref kEffectPos, false, true, cache))
            {
                playAudioEffect(SoundEffectToIDConfigData.getFrameKey(nEffect), kEffectPos);
            }
        }

        public void onActionEffect(int nEffect)
        {
            if (isPauseBreak())
            {
                return;
            }

            // An effect already active in this action is not shown again until removeActionEffects
            // clears lCurActionEffects.
            if (lCurActionEffects.Contains(nEffect))
            {
                return;
            }
            // Effects created before are reused from the two dictionaries, and only the side
            // matching the current facing is turned on.
            if (dicActionRightEffects.ContainsKey(nEffect))
            {
                if (isFaceRight())
                {
                    if (null != dicActionRightEffects[nEffect])
                    {
                        dicActionRightEffects[nEffect].gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Entries are always added to both dictionaries together, so this lookup does
                    // not throw once the right-side key exists.
                    if (null != dicActionLeftEffects[nEffect])
                    {
                        dicActionLeftEffects[nEffect].gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                // First use builds the effect objects. With no config, a debug message is logged
                // and nothing is recorded.
                AttackEffectConfig effectCfg = (AttackEffectConfig)ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ATTACK_EFFECT, nEffect);
                if (effectCfg == null)
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.Log(string.Format("Miss AttackEffectConfig with ID: {0}", nEffect));
                    }
                    return;
                }

                GameObject kEffectObject = initActionEffectInner(effectCfg, false);
                dicActionRightEffects.Add(effectCfg.getId(), kEffectObject);

                // A mirrored effect uses one object for both sides and the same reference goes
                // into both dictionaries. It is turned on whatever the facing, because
                // initActionEffectInner(false) made it active only when facing right.
                if (effectCfg.isMirror())
                {
                    dicActionLeftEffects.Add(effectCfg.getId(), kEffectObject);
                    if (null != kEffectObject)
                    {
                        kEffectObject.SetActive(true);
                    }
                }
                else
                {
                    // A non-mirrored effect gets a second object for the left side. It is
                    // requested under the negated id, so the left and right variants stay distinct
                    // in the effect manager.
                    kEffectObject = initActionEffectInner(effectCfg, true);
                    dicActionLeftEffects.Add(effectCfg.getId(), kEffectObject);
                }
            }
            // Records that the effect is active, even when config gave a null object, so repeated
            // frames in the same action stay ignored.
            lCurActionEffects.Add(nEffect);
        }

        /// <summary>
        /// Gets a pooled effect object, parents it to the player at zero local offset and makes
        /// sure it has a ParticleBodyEffect. Returns null when the manager has none.
        /// </summary>
        GameObject initActionEffectInner(AttackEffectConfig effectCfg, bool bLeft)
        {
            // Writes the nRealEffect field as a side effect. The negative id marks the left
            // variant of a non-mirrored effect, so for id 12 the left copy is requested as -12.
            if (bLeft && !effectCfg.isMirror())
            {
                nRealEffect = -effectCfg.getId();
            }
            else
            {
                nRealEffect = effectCfg.getId();
            }
            CacheManager.CacheLevel cache = CacheManager.CacheLevel.None;
            if (m_pListener != null)
            {
                m_pListener.onRequestCacheLevel(this, ref cache);
            }

            GameObject kEffectObject = BattleEffectManger.instance.getBodyEffectObject(nRealEffect, effectCfg, cache);
            if (null == kEffectObject)
            {
                return null;
            }
            ParticleBodyEffect kEffect = kEffectObject.GetComponent<ParticleBodyEffect>();
            if (null == kEffect)
            {
                kEffect = kEffectObject.AddComponent<ParticleBodyEffect>();
            }
            
            kEffectObject.transform.parent = m_playerTransform;
            kEffectObject.transform.localPosition = Vector3.zero;
            // Visible only when facing matches the side. With bLeft false it is active when facing
            // right, and with bLeft true it is active when not facing right.
            kEffectObject.SetActive(!(isFaceRight() == bLeft));
            return kEffectObject;
        }

        /// <summary>
        /// Hides every action effect started in this action, then drops audio tokens of removeType
        /// and any token whose source is gone.
        /// </summary>
        public void removeActionEffects(int removeType)
        {
            // The left and right dictionaries have an entry for each id in lCurActionEffects,
            // because onActionEffect adds both before recording the id.
            int nCount = lCurActionEffects.Count;
            for (int i = 0; i < nCount; ++i)
            {
                if (null != dicActionRightEffects[lCurActionEffects[i]])
                {
                    dicActionRightEffects[lCurActionEffects[i]].SetActive(false);
                }

                if (null != dicActionLeftEffects[lCurActionEffects[i]])
                {
                    dicActionLeftEffects[lCurActionEffects[i]].SetActive(false);
                }

            }
            lCurActionEffects.Clear();

            nCount = m_lActionAudios.Count;
            // The index only advances when a token is kept, so RemoveAt never skips an element.
            // For types [1,2,1] with removeType 1 and live sources, indexes 0 and 2 are removed
            // and the type-2 token stays.
            for (int i = 0; i < nCount; )
            {
                if (removeType == m_lActionAudios[i].getType())
                {
                    // Only tokens flagged to stop at the end are silenced. Others are dropped from
                    // tracking but their sound is not stopped here.
                    if (m_lActionAudios[i].getEndStop())
                    {
                        m_lActionAudios[i].stopSelf();
                    }
                    m_lActionAudios.RemoveAt(i);
                    nCount--;
                }
                else
                {
                    // Tokens of other types are also pruned once their audio source has become
                    // null.
                    if (null == m_lActionAudios[i].m_source)
                    {
                        m_lActionAudios.RemoveAt(i);
                        nCount--;
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Plays a configured frame sound that follows the sprite's sound location. It is not
        /// tracked as a token, so removeActionEffects cannot stop it.
        /// </summary>
        public void playAudioEffect(string frameKey)
        {
            if (string.IsNullOrEmpty(frameKey))
            {
                return;
            }
            SoundFrameConfigData cfgData = ConfigDataManagerCenter.getInstance().getStrData(ConfigDataType.SOUND_FRAME, frameKey) as SoundFrameConfigData;
            if (cfgData == null)
            {
                return;
            }

            ApplicationControllerCenter.getInstance().audioApplicationController().playEffectSound(cfgData.getAudioId(), getUniqueID().ToString(), SoundLocation.Type.Location, getSoundLocation(), null, (SoundTrack.PlayStyle)cfgData.getPlayStyle(), cfgData.getPlayWait(), cfgData.getLoop());
        }

        /// <summary>
        /// Same as the overload above, except that the sound is placed by vector at getPosition()
        /// and not by the tracking location.
        /// </summary>
        public void playAudioEffect(string frameKey, Vector3 pos)
        {
            if (string.IsNullOrEmpty(frameKey))
            {
                return;
            }
            SoundFrameConfigData cfgData = ConfigDataManagerCenter.getInstance().getStrData(ConfigDataType.SOUND_FRAME, frameKey) as SoundFrameConfigData;
            if (cfgData == null)
            {
                return;
            }

            ApplicationControllerCenter.getInstance().audioApplicationController().playEffectSound(cfgData.getAudioId(), getUniqueID().ToString(), SoundLocation.Type.Vector, getPosition(), null, (SoundTrack.PlayStyle)cfgData.getPlayStyle(), cfgData.getPlayWait(), cfgData.getLoop());
        }

        protected bool hasAudioEffect(string id)
        {
            int nCount = m_lActionAudios.Count;
            // Searching from the end finds the newest token with the id first.
            for (int i = nCount - 1; i >= 0; --i)
            {
                if (m_lActionAudios[i].getAudioId().Equals(id))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the newest token for the audio id, or null. onAudioEffectInner uses this to
        /// reuse a token for sounds whose type is not 0.
        /// </summary>
        protected AudioEffectToken getAudioEffect(string id)
        {
            int nCount = m_lActionAudios.Count;
            for (int i = nCount - 1; i >= 0; --i)
            {
                if (m_lActionAudios[i].getAudioId().Equals(id))
                {
                    return m_lActionAudios[i];
                }
            }
            return null;
        }

        void stopAudioEffect(string id)
        {
            int nCount = m_lActionAudios.Count;
            // Iterating backwards lets RemoveAt run safely inside the loop, so every token with
            // the id is stopped and removed, not just the first one.
            for (int i = nCount - 1; i >= 0; --i)
            {
                if (m_lActionAudios[i].getAudioId().Equals(id))
                {
                    m_lActionAudios[i].stopSelf();
                    m_lActionAudios.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Only type-2 tokens flagged to stop at the end are silenced. The whole list is then
        /// cleared, so other sounds keep playing untracked.
        /// </summary>
        void releaseAudioEffects()
        {
            int nCount = m_lActionAudios.Count;

            for (int i = 0; i < nCount; ++i)
            {
                if (m_lActionAudios[i].getType() == 2 &&
                    m_lActionAudios[i].getEndStop())
                {
                    m_lActionAudios[i].stopSelf();
                }
            }
            m_lActionAudios.Clear();
        }

        /// <summary>
        /// Re-applies left/right visibility to the active action effects after a turn. Mirrored
        /// effects are skipped because both dictionaries point to the same object, which stays on.
        /// </summary>
        void actionEffectsTurn()
        {
            int nCount = lCurActionEffects.Count;
            for (int i = 0; i < nCount; ++i)
            {
                if (dicActionRightEffects[lCurActionEffects[i]] != dicActionLeftEffects[lCurActionEffects[i]])
                {
                    if (null != dicActionRightEffects[lCurActionEffects[i]])
                    {
                        dicActionRightEffects[lCurActionEffects[i]].SetActive(isFaceRight());
                    }

                    if (null != dicActionLeftEffects[lCurActionEffects[i]])
                    {
                        dicActionLeftEffects[lCurActionEffects[i]].SetActive(isFaceLeft());
                    }
                }
            }

        }

        /// <summary>
        /// Public entry that routes through onBodyEffect, so the pause check applies here too.
        /// </summary>
        public void setBodyEffect(int nEffect, string sBody, bool bAttach)
        {
            onBodyEffect(nEffect, sBody, bAttach);
        }

        /// <summary>
        /// With bAttach true, shows or restarts the effect on the named body part. With bAttach
        /// false, hides both the right and the left (negated id) variants.
        /// </summary>
        public void onBodyEffect(int nEffect, string sBody, bool bAttach)
        {
            if (isPauseBreak())
            {
                return;
            }

            if (bAttach)
            {
                AttackEffectConfig effectCfg = (AttackEffectConfig)ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ATTACK_EFFECT, nEffect);
                if (effectCfg == null)
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.Log(string.Format("Miss AttackEffectConfig with ID: {0}", nEffect));
                    }
                    return;
                }

                // The negated id is used for the left-facing copy only when the effect is not
                // mirrored, so effect 7 shown while facing left is cached as -7.
                if (isFaceLeft() && !effectCfg.isMirror())
                {
                    nRealEffect = -nEffect;
                }
                else
                {
                    nRealEffect = nEffect;
                }

                ParticleBodyEffect kEffect = null;
                // An unknown body part is logged as an error and ends the call before any effect
                // object is touched.
                Transform kBodyTrans = getEffectBody(sBody);
                if (null == kBodyTrans)
                {
                    DebugInfo.LogError(string.Format("特效{0}找不到部位『{1}』", nEffect, sBody));
                    return;
                }

                GameObject kEffectObject = null;
                // A cached entry whose object has been destroyed (it compares equal to null) is
                // removed so it can be fetched again below.
                if (m_dicBodyEffects.ContainsKey(nRealEffect))
                {
                    kEffectObject = m_dicBodyEffects[nRealEffect];
                    if (m_dicBodyEffects[nRealEffect] != null)
                    {
                        // An already active effect is switched off and on, so showing it again
                        // takes it through a deactivate/activate cycle.
                        if (m_dicBodyEffects[nRealEffect].activeSelf)
                        {
                            m_dicBodyEffects[nRealEffect].SetActive(false);
                        }
                        m_dicBodyEffects[nRealEffect].SetActive(true);
                    }
                    else
                    {
                        m_dicBodyEffects.Remove(nRealEffect);
                    }
                }
                if (null == kEffectObject)
                {
                    CacheManager.CacheLevel cache = CacheManager.CacheLevel.None;
                    if (m_pListener != null)
                    {
                        m_pListener.onRequestCacheLevel(this, ref cache);
                    }

                    // When nothing is cached the object comes from the effect manager and is
                    // stored under nRealEffect for the next call.
                    kEffectObject = BattleEffectManger.instance.getBodyEffectObject(nRealEffect, effectCfg, cache);

                    if (null == kEffectObject)
                    {
                        return;
                    }
                    kEffectObject.SetActive(true);
                    kEffect = kEffectObject.GetComponent<ParticleBodyEffect>();
                    if (null == kEffect)
                    {
                        kEffect = kEffectObject.AddComponent<ParticleBodyEffect>();
                    }
                    m_dicBodyEffects.Add(nRealEffect, kEffectObject);
                }
                Transform kEffectTrans = kEffectObject.transform;
                // A reused object may not have a ParticleBodyEffect reference yet, so it is looked
                // up or added before use.
                if (null == kEffect)
                {
                    kEffect = kEffectObject.GetComponent<ParticleBodyEffect>();
                }
                if (null == kEffect)
                {
                    kEffect = kEffectObject.AddComponent<ParticleBodyEffect>();
                }

                if (null != kEffect)
                {
                    // The component follows the body part and is told the facing, so it can keep
                    // its position and orientation.
                    kEffect.followTarget = kBodyTrans;
                    kEffect.bFaceLeft = isFaceLeft();
                }

                kEffectTrans.localScale = resetSc;
                kEffectTrans.position = kBodyTrans.position;
                // Facing right copies the body part's rotation directly. Facing left leaves
                // placement to updateTargetPosition on the component.
                if (isFaceRight())
                {
                    kEffectTrans.rotation = kBodyTrans.rotation;
                }
                else
                {
                    kEffect.updateTargetPosition();
                }

            }
            else
            {
                // Both signed keys are checked because the call does not know which facing the
                // effect was shown with.
                if (m_dicBodyEffects.ContainsKey(nEffect) && m_dicBodyEffects[nEffect] != null)
                {
                    m_dicBodyEffects[nEffect].SetActive(false);
                }

                if (m_dicBodyEffects.ContainsKey(-nEffect) && m_dicBodyEffects[-nEffect] != null)
                {
                    m_dicBodyEffects[-nEffect].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Finds a named transform under the player, caching it in m_lEffectsBodys. The first
        /// cached name match wins, and a miss searches the hierarchy and then caches the result.
        /// </summary>
        Transform getEffectBody(string sBody)
        {
            int nCount = m_lEffectsBodys.Count;
            for (int i = 0; i < nCount; ++i)
            {
                if (m_lEffectsBodys[i].name.Equals(sBody))
                {
                    return m_lEffectsBodys[i];
                }
            }
            Transform bodyCtrl = UtilityFunction.FindChild(m_playerObject, sBody);
            if(null != bodyCtrl)
            {
                m_lEffectsBodys.Add(bodyCtrl);
                return bodyCtrl;
            }
            return null;
        }

        /// <summary>
        /// Creates the right-side variant first and then the left one. Each ends up in its own
        /// weapon-effect list.
        /// </summary>
        protected void addWeaponEffect(int nEffect, string sBody)
        {
            addWeaponEffectInner(nEffect, sBody, false);
            addWeaponEffectInner(nEffect, sBody, true);
        }

        protected void addWeaponEffectInner(int nEffect, string sBody, bool bLeft)
        {
            AttackEffectConfig effectCfg = (AttackEffectConfig)ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ATTACK_EFFECT, nEffect);
            if (effectCfg == null)
            {
                if (DebugInfo.DEBUG)
                {
                    Debug.Log(string.Format("Miss AttackEffectConfig with ID: {0}", nEffect));
                }
                return;
            }
            // Same signed-id rule as onBodyEffect, but chosen by the requested side and not by the
            // current facing.
            if (bLeft && !effectCfg.isMirror())
            {
                nRealEffect = -nEffect;
            }
            else
            {
                nRealEffect = nEffect;
            }

            ParticleBodyEffect kEffect = null;
            // Every child transform is scanned each call. Only the first one whose name equals
            // sBody receives the effect, and the loop stops after it.
            Transform[] lbodys = m_playerObject.GetComponentsInChildren<Transform>();
            int nCount = lbodys.Length;
            for (int i = 0; i < nCount; ++i)
            {
                Transform kBodyTrans = lbodys[i];
                if (kBodyTrans.name == sBody)
                {
                    GameObject kEffectObject = null;
                    // Cached objects are reused and destroyed entries are dropped, as in
                    // onBodyEffect, but without the off/on restart.
                    if (m_dicBodyEffects.ContainsKey(nRealEffect))
                    {
                        kEffectObject = m_dicBodyEffects[nRealEffect];
                        if (m_dicBodyEffects[nRealEffect] != null)
                        {
                            m_dicBodyEffects[nRealEffect].SetActive(true);
                        }
                        else
                        {
                            m_dicBodyEffects.Remove(nRealEffect);
                        }
                    }
                    if (null == kEffectObject)
                    {
                        CacheManager.CacheLevel cache = CacheManager.CacheLevel.None;
                        if (m_pListener != null)
                        {
                            m_pListener.onRequestCacheLevel(this, ref cache);
                        }

                        kEffectObject = BattleEffectManger.instance.getBodyEffectObject(nRealEffect, effectCfg, cache);
                        if (null == kEffectObject)
                        {
                            return;
                        }
                        kEffect = kEffectObject.GetComponent<ParticleBodyEffect>();
                        if (null == kEffect)
                        {
                            kEffect = kEffectObject.AddComponent<ParticleBodyEffect>();
                        }
                        m_dicBodyEffects.Add(nRealEffect, kEffectObject);
                    }
                    Transform kEffectTrans = kEffectObject.transform;
                    if (null == kEffect)
                    {
                        kEffect = kEffectObject.GetComponent<ParticleBodyEffect>();
                    }
                    if (null == kEffect)
                    {
                        kEffect = kEffectObject.AddComponent<ParticleBodyEffect>();
                    }
                    if (null != kEffect)
                    {
                        kEffect.followTarget = kBodyTrans;
                        // bFaceLeft comes from the requested side, so each variant keeps its own
                        // orientation whatever the current facing.
                        kEffect.bFaceLeft = bLeft;
                    }
                    kEffectTrans.localScale = resetSc;
                    kEffectTrans.position = kBodyTrans.position;
                    kEffect.updateTargetPosition();
                    // Only the variant for the current facing is left visible.
                    kEffectObject.SetActive(isFaceLeft() == bLeft);

                    if (bLeft)
                    {
                        m_lWeaponEffectsLeft.Add(kEffectObject);
                    }
                    else
                    {
                        m_lWeaponEffectsRight.Add(kEffectObject);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Hides every weapon effect and empties both lists. The objects stay in m_dicBodyEffects,
        /// so a later addWeaponEffect can reuse them.
        /// </summary>
        protected void removeWeaponEffects()
        {
            int nCount = m_lWeaponEffectsRight.Count;
            for (int i = 0; i < nCount; ++i)
            {
                m_lWeaponEffectsRight[i].SetActive(false);
            }
            nCount = m_lWeaponEffectsLeft.Count;
            for (int i = 0; i < nCount; ++i)
            {
                m_lWeaponEffectsLeft[i].SetActive(false);
            }

            m_lWeaponEffectsRight.Clear();
            m_lWeaponEffectsLeft.Clear();
        }

        public void onAudioEffect(string sounds)
        {
            if (isPauseBreak())
            {
                return;
            }

            // The shared sound location is created once and then moved to the current transform
            // and height, so non-static sounds follow the sprite.
            if (m_soundLoc == null)
            {
                m_soundLoc = new SoundLocation(m_playerTransform, getHeight());
            }
            else
            {
                m_soundLoc.setLocation(m_playerTransform, getHeight());
            }
            onAudioEffectInner(sounds);
        }

        public void onFootStepFrame()
        {
            if (isPauseBreak())
            {
                return;
            }

            if (m_dataMediator == null)
            {
                return;
            }
            // Footsteps play only when the data mediator exists and reports footsteps for this
            // role.
            if (!m_dataMediator.hasFootStep())
            {
                return;
            }

            if (m_footLoc == null)
            {
                // The first footstep location is created at height 0, and later calls set it to
                // getHeight().
                m_footLoc = new SoundLocation(m_playerTransform, 0f);
            }
            else
            {
                m_footLoc.setLocation(m_playerTransform, getHeight());
            }
            ApplicationControllerCenter.getInstance().audioApplicationController().playEnvironmentSound(m_dataMediator.getFootStepAudio(), SoundLocation.Type.Location, m_footLoc, SoundTrack.PlayStyle.Replace);
        }

        /// <summary>
        /// Handles a comma-separated list one entry at a time by recursion. "a,b,c" processes "a"
        /// and then recurses with "b,c", then "c".
        /// </summary>
        protected void onAudioEffectInner(string sounds)
        {
            if (string.IsNullOrEmpty(sounds))
            {
                return;
            }
            int nPos = sounds.IndexOf(',');
            string kCurrent;
            if (nPos == -1)
            {
                kCurrent = sounds;
            }
            else
            {
                kCurrent = sounds.Substring(0, nPos);
            }

            SoundFrameConfigData cfgData = ConfigDataManagerCenter.getInstance().getStrData(ConfigDataType.SOUND_FRAME, kCurrent) as SoundFrameConfigData;
            if (cfgData != null)
            {
                // A stop entry halts and untracks every token with the configured audio id instead
                // of playing anything.
                if (cfgData.getStop())
                {
                    stopAudioEffect(cfgData.getAudioId());
                }
                else
                {
                    AudioEffectToken kAudioToken = getAudioEffect(cfgData.getAudioId());
                    // Type 0 always gets a new token, while other types reuse the newest token
                    // with the same audio id and create one only when none exists.
                    if (cfgData.getType() == 0 ||
                        kAudioToken == null)
                    {
                        kAudioToken = new AudioEffectToken(cfgData);
                        m_lActionAudios.Add(kAudioToken);
                    }

                    // Static sounds are placed once at the current position. Other sounds use
                    // m_soundLoc, which onAudioEffect keeps attached to the sprite.
                    if (cfgData.getStatic())
                    {
                        ApplicationControllerCenter.getInstance().audioApplicationController().playEffectSound(cfgData.getAudioId(), getUniqueID().ToString(), SoundLocation.Type.Vector, getPosition(), kAudioToken, (SoundTrack.PlayStyle)cfgData.getPlayStyle(), cfgData.getPlayWait(), cfgData.getLoop());
                    }
                    else
                    {
                        ApplicationControllerCenter.getInstance().audioApplicationController().playEffectSound(cfgData.getAudioId(), getUniqueID().ToString(), SoundLocation.Type.Location, m_soundLoc, kAudioToken, (SoundTrack.PlayStyle)cfgData.getPlayStyle(), cfgData.getPlayWait(), cfgData.getLoop());
                    }
                }
            }

            if (nPos != -1)
            {
                kCurrent = sounds.Substring(nPos + 1);
                onAudioEffectInner(kCurrent);
            }
        }

        #region 触发区域
        /// <summary>
        /// Trigger events are forwarded without the pause check that the frame callbacks apply.
        /// </summary>
        public void onTriggerStart(object trigger)
        {
            if (m_pListener != null)
            {
                m_pListener.onTriggerStart(this, trigger);
            }
        }

        public void onTriggerEnd(object trigger)
        {
            if (m_pListener != null)
            {
                m_pListener.onTriggerEnd(this, trigger);
            }
        }
        #endregion

        public void onSeeSawEnter(SceneSeeSawObject obj)
        {
            // Only the first see-saw entered activates see-saw mode, with rotation locked when
            // that object does not enable rotation. Later objects are only counted as users.
            if (!m_seeSawObjs.hasUser())
            {
                activeSeesaw(!obj.enableRotation);
            }
            m_seeSawObjs.addUser(obj);
        }

        public void onSeeSawExit(SceneSeeSawObject obj)
        {
            // See-saw mode is turned off only after the last user leaves, so overlapping see-saws
            // do not switch it off early.
            m_seeSawObjs.removeUser(obj);
            if (!m_seeSawObjs.hasUser())
            {
                deactiveSeesaw();
            }
        }

        public void onControllerColliderHit(ControllerColliderHit hit)
        {
        }

        public void onInOutCamera(bool bInCamera)
        {
            // The bInCamera argument is not read. When the script is not rendering, a five-frame
            // window is set, which keeps isShowInCamera true while nOutCameraFrame stays above
            // zero.
            if (!m_playerScript.isRending)
                nOutCameraFrame = 5;
        }

        public void onPickDrop(BattleDropItem dropItem)
        {
            if (m_pListener != null)
            {
                m_pListener.onPickDrop(this, dropItem);
            }
        }

        public bool isShowInCamera()
        {
            if(null == m_playerScript)
            {
                return false;
            }
            // Visible when the show-time flag is set, when the script is rendering, or while the
            // out-of-camera frame count is positive.
            return m_isShowTime || m_playerScript.isRending || nOutCameraFrame > 0;
        }

        public bool isHideInDistance()
        {
            // Without a script the sprite is treated as hidden at distance.
            if (null != m_playerScript)
            {
                return m_playerScript.bHideInDistance;
            }
            return true;
        }

        public RoleSpriteConfig getPlayerScript()
        {
            return m_playerScript;
        }

        public int getUniqueID()
        {
            // The data mediator's id is used first, then the script's, and 0 when neither exists.
            // This id also labels the sounds played above.
            if (m_dataMediator != null)
            {
                return m_dataMediator.getPlayerData().uniqueID;
            }
            else if (m_playerScript != null)
            {
                return m_playerScript.uniqueID;
            }
            return 0;
        }

        public GameObject getAnimationObject()
        {
            if (m_playerScript != null)
            {
                return m_playerScript.m_animationObject;
            }
            return null;
        }

        public void playJumpAudio()
        {
            if (m_dataMediator != null && m_dataMediator.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
            {
                playAudioEffect(m_dataMediator.getPlayerData().getRoleConfig().getJumpVocal());
            }
        }

        public void playEnvironmentAudio(string audio)
        {
            if (!string.IsNullOrEmpty(audio))
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().playEnvironmentSound(audio, SoundLocation.Type.Location, getSoundLocation());
            }
        }

        public void stopEnvironmentAudio(string audio)
        {
            if (!string.IsNullOrEmpty(audio))
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().stopEnvironmentSound(audio);
            }
        }

        public GameObject getInnerAnimationObject()
        {
            if (m_playerScript != null)
            {
                // The first child of the animation object is cached into the script the first time
                // it is needed. It stays null while that object has no children.
                if (m_playerScript.m_innerAnimationObject == null &&
                    m_playerScript.m_animationObject != null &&
                    m_playerScript.m_animationObject.transform.childCount > 0)
                {
                    m_playerScript.m_innerAnimationObject = m_playerScript.m_animationObject.transform.GetChild(0).gameObject;
                }
                return m_playerScript.m_innerAnimationObject;
            }
            return null;
        }

        public bool checkDefaultAnimation(bool applyFirst = false)
        {
            // With no script the default animation is reported as present.
            if (m_playerScript != null)
            {
                return m_playerScript.checkDefaultAnimation(applyFirst);
            }
            return true;
        }
        public float getAnimationProgress()
        {
			// Normalized time runs 0 to 1, so in reverse a value of 0.3 reports 0.7. A clip that
			// is not playing reports 1 either way, meaning finished.
			if( m_reverse )
			{
                if (m_playerScript.getAnimationIsPlaying(m_sCurrentBehavior))
                {
                    return 1f - m_playerScript.getAnimationNormalizedTime(m_sCurrentBehavior);
                }
                
                return 1f;
			}
			else
			{
                if (m_playerScript.getAnimationIsPlaying(m_sCurrentBehavior))
                {
                    return m_playerScript.getAnimationNormalizedTime(m_sCurrentBehavior);
                }

                return 1f;
			}
        }

        /// <summary>
        /// The behavior id is turned into a clip name through PlayerBehaviorDefine, and the script
        /// is queried by that name. The two methods below do the same.
        /// </summary>
        public bool isAnimationPlaying(int behaviorId)
        {
            string sBehaviorName = PlayerBehaviorDefine.getInstance().getBehaviorNameByActionID(behaviorId);
            return m_playerScript.getAnimationIsPlaying(sBehaviorName);
        }

        public float getAnimationLength(int behaviorId)
        {
            string sBehaviorName = PlayerBehaviorDefine.getInstance().getBehaviorNameByActionID(behaviorId);
            return m_playerScript.getAnimationLength(sBehaviorName);
        }

        public bool isAnimationLoop(int behaviorId)
        {
            string sBehaviorName = PlayerBehaviorDefine.getInstance().getBehaviorNameByActionID(behaviorId);
            return m_playerScript.isAnimationLoop(sBehaviorName);
        }

        protected void updateAnimation()
        {
            // Nothing runs until the player object, its script and at least one animation exist.
            if (null == m_playerObject || null == m_playerScript || !m_playerScript.hasAnimation())
            {
                return;
            }

            // When the behavior config was changed this frame, the loop and finish handling is
            // left for a later call.
            if (updateBehaviorConfig())
            {
                return;
            }

            if (m_pControllerEventListener != null && isAnimationEnd())
            {
                // m_loop counts the plays still to run. With m_loop 2, the first end replays the
                // clip (1 left) and the second end finishes the behavior.
                m_loop--;
                if (m_loop > 0)
                {
                    // On sync frames the behavior data is re-applied with the remaining loop count
                    // before the clip restarts.
                    if (isSyncFrame())
                    {
                        m_playerScript.setAnimationBehaviorData(getAnimationBehaviorData(getCurrentBehavior()), m_loop);
                    }
                    m_playerScript.playAnimation(m_sCurrentBehavior);
                }
                else
                {
                    // The listener field is cleared before the callback, so onBehaviorFinished can
                    // start a new behavior and set a new listener without it being overwritten.
                    IActivityVisualControllerEventListener listener = m_pControllerEventListener;
                    m_pControllerEventListener = null;
                    listener.onBehaviorFinished(m_nCurrentAction, this);
                }
            }
        }
    }
}
