/*
 * Handles battle events for the mediator's view and drives the animated pickup of battle drops.
 * Player events update the boss HP bar, locate icons, snipers, the revive hint and a cached
 * last-hit camera effect. In PK-score and team-activity battles some of these events are sent on
 * as notifications instead. A drop is split into display layers; each layer gets a bounce
 * particle, a trail particle flying to the local player, or both chained through nextClip, and the
 * active clip is kept in m_dropClips. While clips exist the mediator listens to GlobalTimer, and
 * onGlobalTimerEvent advances them, hands off to the next clip, applies the gain when the last one
 * ends and queues removals until after its loop. Prompt answers and button clicks are routed to
 * copy-exit notifications and view toggles.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace CyviDor
{
    public partial class BattleMediator : BaseNavigationApplicationViewMediator,
        global::IUITweenWrapperEventListener,
        IPromptEventListener,
        IBattleApplicationControllerEventListener,
        IDayCopyPassConditionProcessorEventListener,
        IRandomMonsterPassConditionProcessorEventListener,
        ISecretPassConditionProcessorEventListener,
        ITimePassConditionProcessorEventListener,
        ITowerPassConditionProcessorEventListener,
        global::IUIButtonWrapperEventListener,
		global::IUIToggleButtonWrapperEventListener , IGlobalTimerEventListener
    {
        #region Operation Function
        /// <summary>
        /// Both fields are set before processCurrentPassCondition runs, so anything it reads from
        /// them already holds the new part and processor.
        /// </summary>
        public void onStartCopyPart(CopyPartConfigData copyPart, ICopyGatePassConditionProcessor processor)
        {
            m_currentCopyPart = copyPart;
            m_currentPassProcessor = processor;
            processCurrentPassCondition();
        }

        /// <summary>
        /// Null players, players without role data and missiles are ignored. In a PK-score battle
        /// only the notification is sent and the view is left alone. Otherwise it hides the monster
        /// HP bar when that bar tracks this fighter. For the local player in copy type 22 it sets
        /// PLAYER_DEAD_STATE_IN_WORLDBOSS. It then removes the locate icon and sniper and refreshes
        /// the visible kill counter from the controller's total.
        /// </summary>
        public void onPlayerIsDead(IPlayer player)
        {
            if (player == null || player.getRoleData() == null)
            {
                return;
            }

            if (player.getRoleData().getType() == RoleData.RoleType.TYPE_MISSILE)
            {
                return;
            }

            if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE)
            {
                sendNotification("BATTLE_PLAYER_IS_DEAD", player, string.Empty);
                return;
            }

            if (m_battleView == null)
            {
                return;
            }

            if (m_battleView.monsterHpBarView != null && m_battleView.monsterHpBarView.visible && m_battleView.monsterHpBarView.getUID() == player.getFighter().getID())
            {
                m_battleView.monsterHpBarView.hide();
            }

            if (GameCommonInfo.MY_UID == player.getFighter().getID())
            {
                if (m_currentCopyConfig != null && m_currentCopyConfig.getCopyType() == 22)
                {
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.PLAYER_DEAD_STATE_IN_WORLDBOSS, true);
                }
            }

            m_battleView.removeLocateIcon(player);
            m_battleView.removeSniper(player.getFighter());

            if (m_battleView.battleKillCount != null && m_battleView.battleKillCount.visible)
            {
                m_battleView.battleKillCount.killCount.text = ApplicationControllerCenter.getInstance().battleApplicationController().getKillMonstersTotal().ToString();
            }
        }

        /// <summary>
        /// Team-activity battles hand the countdown off as a notification instead of using the hint
        /// label.
        /// </summary>
        public void onMyPlayerReviveCountDown(float cdTime)
        {
            if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY)
            {
                sendNotification("TEAM_COPY_REVIVE_COUNTDOWN", cdTime, string.Empty);
                return;
            }

            if (m_battleView == null)
            {
                return;
            }

            // Rounds up so a fractional remainder still shows a whole second: 2.3 seconds displays
            // 3, and 0.1 displays 1.
            int countdown = Mathf.CeilToInt(cdTime);
            m_battleView.battleHintLabel.setText(LanguageConfig.instance.getCommonString(874, countdown), false);
            m_battleView.battleHintLabel.show();
        }

        /// <summary>
        /// Mirrors onMyPlayerReviveCountDown: team-activity battles notify, others clear and hide
        /// the hint label that the countdown filled.
        /// </summary>
        public void onMyPlayerReviveEnd()
        {
            if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY)
            {
                sendNotification("TEAM_COPY_REVIVE_END", null, string.Empty);
                return;
            }

            if (m_battleView == null)
            {
                return;
            }

            m_battleView.battleHintLabel.clearText();
            m_battleView.battleHintLabel.hide();
        }
		

        /// <summary>
        /// Only a boss monster sets m_bossBattle and fills the monster HP bar with its UID, config
        /// ID, name, level and HP. If the view has no HP bar the method returns there, so that boss
        /// gets no locate icon or sniper. Every ready player that reaches the end gets a locate
        /// icon, plus a sniper while BIG_SKILL_ATTACK_MODE is on.
        /// </summary>
        public void onPlayerIsReady(IPlayer player)
        {
            if (m_battleView == null)
            {
                return;
            }

            if (player.getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER && player.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS)
            {
                m_bossBattle = true;
                if (m_battleView.monsterHpBarView == null)
                {
                    return;
                }
                // The bar's data is still filled when MONSTER_HP_BAR_KEEP_HIDE is set; only the
                // show call is skipped.
                if (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.MONSTER_HP_BAR_KEEP_HIDE))
                {
                    m_battleView.monsterHpBarView.show();
                }
                m_battleView.monsterHpBarView.setUID(player.getRoleData().uniqueID);
                m_battleView.monsterHpBarView.setConfigID(player.getRoleData().getConfigID());
                m_battleView.monsterHpBarView.setName(player.getRoleData().getName());
                m_battleView.monsterHpBarView.setLv(player.getRoleData().getLevel());
                m_battleView.monsterHpBarView.setHp(player.getRoleData().getHP(), false);
                m_battleView.monsterHpBarView.resetHP();
                m_battleView.monsterHpBarView.setHPValue((int)player.getRoleData().getCurrentHP(), player.getRoleData().getHP());
            }

            m_battleView.showLocateIcon(player);

            if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.BIG_SKILL_ATTACK_MODE))
            {
                m_battleView.showSniper(player.getFighter());
            }
        }

        protected void setBattleEnterAngryState(bool angry = false)
        {
        }

        /// <summary>
        /// Creates the last-hit camera effect once and caches it in m_lastHitCameraEffectDummy. It
        /// clones lastHitEffect1, 2 or 3 under the main camera, choosing by the local player's role
        /// config ID 1, 2 or 3. Later calls only reactivate the cached clone. For any other ID, or
        /// when the chosen prefab is missing, nothing is cached and the next call tries again.
        /// </summary>
        public void onLastHitPlayStart()
        {
            var hostCamera = Camera.main.GetComponent<HostCameraBase>();
            if (null == m_lastHitCameraEffectDummy)
            {
                int configID = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getConfigID();
                if (1 == configID)
                {
                    if (m_battleView.lastHitEffect1)
                    {
                        m_lastHitCameraEffectDummy = UIWrapperHelper.instance.clone(m_battleView.lastHitEffect1, hostCamera.gameObject);
                    }
                }
                else if (2 == configID)
                {
                    if (m_battleView.lastHitEffect2)
                    {
                        m_lastHitCameraEffectDummy = UIWrapperHelper.instance.clone(m_battleView.lastHitEffect2, hostCamera.gameObject);
                    }
                }
                else if (3 == configID)
                {
                    if (m_battleView.lastHitEffect3)
                    {
                        m_lastHitCameraEffectDummy = UIWrapperHelper.instance.clone(m_battleView.lastHitEffect3, hostCamera.gameObject);
                    }
                }

                if (m_lastHitCameraEffectDummy)
                {
                    // Zeroes the local rotation so the clone is aligned with the camera it is
                    // parented to.
                    m_lastHitCameraEffectDummy.transform.localRotation = Quaternion.Euler(0, 0, 0);
                }
            }
            else
            {
                m_lastHitCameraEffectDummy.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Deactivates rather than destroys the effect so the next onLastHitPlayStart reuses it.
        /// </summary>
        public void onLastHitPlayEnd()
        {
            if (null != m_lastHitCameraEffectDummy)
            {
                m_lastHitCameraEffectDummy.gameObject.SetActive(false);
            }
        }

        public void onMyPlayerReleaseSkill(int skillID)
        {
        }
        #endregion

        #region BattleDrop
        /// <summary>
        /// A single drop passes no exclude list; onBattleDropInner creates one only if the drop
        /// uses the Common category.
        /// </summary>
        public void onBattleDrop(DropItemVO vo)
        {
            onBattleDropInner(vo, null);
        }
        /// <summary>
        /// One exclude list is shared by the whole batch, so Common bounce indexes picked for
        /// earlier items are passed to rangeInt as exclusions for later items too.
        /// </summary>
        public void onBattleDrop(List<DropItemVO> voList)
        {
            List<int> excludeList = new List<int>();
            int len = voList.Count;
            for(int i=0;i<len;i++)
            {
                onBattleDropInner(voList[i], excludeList);
            }
        }

        /// <summary>
        /// Splits one drop into generateDisplayDropCount layers. For each layer it picks a bounce
        /// config index and a random trail config index, then animates the layer through
        /// onBattleDropSingleInner. In the game editor nothing is dropped. A non-custom drop with a
        /// count of zero or less is ignored, while custom items pass even with no count.
        /// </summary>
        protected void onBattleDropInner(DropItemVO vo, List<int> excludeList)
        {

			if (GameCommonInfo.bGameEditor)
			{
				return;
			}

            if (!vo.isCustomItem && vo.dropCount <= 0)
            {				
                return;
            }

            BattleDropItem.DropType dropType = getDropType(vo);
            BattleDropItem.DropConfigCategory confCategory = getDropConfigCategory(dropType);
            // ThrowHP, ThrowMP and ThrowSP make this a throw item, which onBattleDropSingleInner
            // gives a BattleDropItem and excludes from auto-recycling.
            bool isThrowItem = dropType == BattleDropItem.DropType.ThrowHP || dropType == BattleDropItem.DropType.ThrowMP || dropType == BattleDropItem.DropType.ThrowSP;

            // 当前层数
            int displayDropCount = generateDisplayDropCount(dropType);
            IPlayer followPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
            int bounceConfIndex = 0;
            int originDropCount = vo.dropCount;
            // 基本层数显示数值
            int displayBaseDropCount = vo.dropCount / displayDropCount;
            int displayDropNum = 0;
            // Every layer but the last shows dropCount / layers, and the last takes what remains,
            // so the layers sum to dropCount: 10 over 3 layers gives 3, 3 and 4.
            for (int i = 0; i < displayDropCount;i++ )
            {
                if (i >= (displayDropCount - 1))
                {
                    displayDropNum = originDropCount;
                }
                else
                {
                    displayDropNum = displayBaseDropCount;
                    originDropCount -= displayDropNum;
                }

                // choose drop configuration
                if(confCategory == BattleDropItem.DropConfigCategory.Common)
                {
                    // Common category: the random pick excludes indexes already chosen and then
                    // records its own, spreading layers over different bounce configs.
                    if(excludeList==null)
                    {
                        excludeList = new List<int>();
                    }
                    bounceConfIndex = UtilityFunction.rangeInt(0,GameCommonRes.instance.dropDataBag.getDropBounceConfigCount(confCategory) - 1,excludeList);
                    excludeList.Add(bounceConfIndex);
                }
                else if(confCategory == BattleDropItem.DropConfigCategory.Throw || confCategory == BattleDropItem.DropConfigCategory.ThrowS)
                {
                    // Throw categories use the index dropDataBag maps from vo.faceRight instead of
                    // a random one.
                    bounceConfIndex = GameCommonRes.instance.dropDataBag.getDropThrowConfigIndex(vo.faceRight);
                }
                else
                {
                    // Other categories pick any index with no exclusions.
                    bounceConfIndex = UtilityFunction.rangeInt(0,GameCommonRes.instance.dropDataBag.getDropBounceConfigCount(confCategory) - 1, null);
                }

                // execute drop action
                onBattleDropSingleInner(vo, dropType, displayDropNum, isThrowItem, followPlayer, confCategory, bounceConfIndex, UtilityFunction.rangeInt(0,GameCommonRes.instance.dropDataBag.getDropTrailConfigCount(confCategory) - 1));
            }
        }

        /// <summary>
        /// Animates one layer. Non-throw drops that are not items and not dropType 8 skip the
        /// animation once four clips are running; their counter and gain are applied at once.
        /// Otherwise it takes a pooled bounce object and a pooled trail object, activates each
        /// against its config, and returns either one to its pool if activation fails. With a
        /// bounce, the trail becomes its nextClip and carries dropNum. A trail alone is registered
        /// directly, and with neither the gain is applied immediately.
        /// </summary>
        protected void onBattleDropSingleInner(DropItemVO vo, BattleDropItem.DropType dropType, int dropNum, bool isThrowItem, IPlayer followPlayer, BattleDropItem.DropConfigCategory confCategory, int bounceConfIndex, int trailConfIndex)
        {
            if (!isThrowItem)
            {
                if (!vo.isItem && vo.dropType != 8)
                {
                    if (m_dropClips.Count >= 4)
                    {
                        onBattleDropProperty(vo, dropNum);
                        onBattleDropComplete(vo, dropNum);
                        return;
                    }
                }
            }

            GameObject goBounce = getDropItem(dropType);
            BattleDropParticle dropBounce = null;
            BattleDropParticle dropTrail = null;
           
            // Throw items are activated without auto-recycle; they go back to the pool through the
            // BattleDropItem recycle callback set below.
            if (!activeDropBounce(ref dropBounce, goBounce != null ? goBounce.gameObject : null,vo.dropPosition,confCategory, bounceConfIndex, true, !isThrowItem))
            {
                recycleDropItem(dropType, goBounce);
                dropBounce = null;
            }

            GameObject goTrail = getDropTrail(dropType);
            // The trail is shown at once only when there is no bounce; otherwise
            // onGlobalTimerEvent shows it when the bounce completes.
            if (!activeDropTrail(ref dropTrail,goTrail, vo.dropPosition, followPlayer,confCategory, trailConfIndex, dropBounce == null, true))
            {
                recycleDropTrail(dropType, goTrail);
                dropTrail = null;
            }

            if (dropBounce != null)
            {
                (dropBounce as BattleDropParticle).dropParam = null;
                // Coin and point totals are credited when the bounce starts, not when it lands.
                onBattleDropProperty(vo, dropNum);
                if (isThrowItem)
                {
                    // Throw items get a BattleDropItem carrying group, time, type and the full
                    // vo.dropCount as value. It is stored as dropParam so the timer can enable its
                    // collider on landing, and it stays in m_dropItems until onBattleDropRecycle
                    // removes it.
                    BattleDropItem bdi = dropBounce.GetComponent<BattleDropItem>();
                    if (bdi == null)
                    {
                        bdi = dropBounce.gameObject.AddComponent<BattleDropItem>();
                    }
                    bdi.reset();
                    bdi.setColliderSize(getDropItemColliderSize(dropType));
                    bdi.setDropGroup(vo.dropGroup);
                    bdi.setDropTime(vo.dropTime);
                    bdi.setDropValue(vo.dropCount);
                    bdi.setDropType(dropType);
                    bdi.setRecycleCallback(onBattleDropRecycle);
                    bdi.initGuide();

                    (dropBounce as BattleDropParticle).dropParam = bdi;
                    if (!m_dropItems.Contains(bdi))
                    {
                        m_dropItems.Add(bdi);
                    }
                }

                // Items and dropType 8 are drawn as an icon: custom items use their own atlas and
                // sprite, others use the item icon atlas with the drop type as sprite name.
                if (vo.isItem || vo.dropType == 8)
                {
                    MeshUIHook meshHook = dropBounce.GetComponent<MeshUIHook>();
                    if (meshHook != null)
                    {
                        if (vo.isCustomItem)
                        {
                            meshHook.setHookData(vo.atlas, vo.sprite, 1);
                        }
                        else
                        {
                            meshHook.setHookData(ResourcePath.ITEM_ICON_ATLAS, vo.dropType.ToString(), 1);
                         
                        }
                        meshHook.wrapper.localAlpha = 1f;
                    }

                    SceneObject lootSceneObject = dropBounce.GetComponent<SceneObject>();
                    if (lootSceneObject != null)
                    {
                        lootSceneObject.transform.localScale = Vector3.one;
                    }
                }

                // dropNum rides on the clip that ends the chain, because onBattleDropComplete is
                // reached only for a clip with no nextClip. A bounce followed by a trail therefore
                // carries 0.
                dropBounce.dropData = vo;
                dropBounce.dropNum = 0;
                if (dropTrail != null)
                {
                    dropTrail.dropData = vo;
                    dropTrail.dropNum = dropNum;
                    dropBounce.nextClip = dropTrail;
                }
                else
                {
                    dropBounce.dropNum = dropNum;
                    dropBounce.nextClip = null;
                }
                
                addDropClip(dropBounce);
                // Registers with GlobalTimer unless already registered, so the new clip gets
                // updated.
                listen();
            }
            else if (dropTrail != null)
            {
                dropTrail.dropData = vo;
                dropTrail.dropNum = dropNum;
                addDropClip(dropTrail);
                listen();
            }
            else
            {
                onBattleDropProperty(vo, dropNum);
                onBattleDropComplete(vo, dropNum);
            }
        }

        /// <summary>
        /// Binds a BattleDropParticle to go with a fixed destination and the bounce config, showing
        /// it and setting auto-recycle as requested. It returns false, with dropParticle null, when
        /// go or the config is missing, so the caller can recycle go.
        /// </summary>
        protected bool activeDropBounce(ref BattleDropParticle dropParticle, GameObject go, Vector3 startPosition, BattleDropItem.DropConfigCategory confCategory, int confIndex, bool show = true, bool autoRecycle = true)
        {
            dropParticle = null;
            if (go == null)
            {
                return false;
            }
            var cfg = GameCommonRes.instance.dropDataBag.getDropBounceConfig(confCategory, confIndex);
            if (cfg == null)
            {
                dropParticle = null;
                return false;
            }
            BattleDropParticle particle = go.GetComponent<BattleDropParticle>();
            if (particle == null)
            {
                particle = go.AddComponent<BattleDropParticle>();
            }
            particle.useDynamicDestination(false);
            particle.setAutoRecycle(autoRecycle);
            // When dataScaleEnable is set, a new value from rangeNumber(-0.5, 0.5) is written onto
            // the returned config on each activation.
            if (cfg.dataScaleEnable)
            {
                cfg.dataScale = UtilityFunction.rangeNumber(-0.5f, 0.5f);
            }
            particle.setupParticle(0, startPosition, Vector3.zero, cfg);
            if (show)
            {
                particle.show();
            }
            dropParticle = particle;
            return true;
        }

        /// <summary>
        /// Like activeDropBounce, but with a dynamic destination tied to player. The target is the
        /// player's position raised by 70% of its height, so a player 2 units tall is aimed 1.4
        /// above its position. setTrailWait supplies the first setupParticle argument.
        /// </summary>
        protected bool activeDropTrail(ref BattleDropParticle dropParticle, GameObject go, Vector3 startPosition, IPlayer player, BattleDropItem.DropConfigCategory confCategory, int confIndex, bool show = true, bool autoRecycle = true)
        {
            dropParticle = null;
            if (go == null)
            {
                return false;
            }
            var cfg = GameCommonRes.instance.dropDataBag.getDropTrailConfig(confCategory, confIndex);
            if (cfg == null)
            {
                dropParticle = null;
                return false;
            }
            BattleDropParticle particle = go.GetComponent<BattleDropParticle>();
            if (particle == null)
            {
                particle = go.AddComponent<BattleDropParticle>();
            }
            particle.useDynamicDestination(true);
            particle.setAutoRecycle(autoRecycle);
            particle.setPlayer(player);
            particle.setupParticle(setTrailWait(go), startPosition, player.getPosition3() + new Vector3(0, player.getPlayerHeight() * 0.7f, 0), cfg);

            if (show)
            {
                particle.show();
            }
            dropParticle = particle;
            return true;
        }

        /// <summary>
        /// Returns the time of the first TrailRenderer under go, inactive ones included, or 0 when
        /// there is none.
        /// </summary>
        protected float setTrailWait(GameObject go)
        {
            TrailRenderer[] trailRenderers = go.GetComponentsInChildren<TrailRenderer>(true);
            if (trailRenderers!=null && trailRenderers.Length > 0)
            {
                return trailRenderers[0].time;
            }
            return 0;
        }

        /// <summary>
        /// Recycle callback for throw-item BattleDropItems: drops the item from m_dropItems and
        /// returns its object to the pool for its drop type.
        /// </summary>
        protected void onBattleDropRecycle(BattleDropItem item)
        {
            if (m_dropItems.Contains(item))
            {
                m_dropItems.Remove(item);
            }
            recycleDropItem(item.getDropType(), item.gameObject);
        }

        protected void addDropClip(IBattleDropClip clip)
        {
            m_dropClips.Add(clip);
        }
        /// <summary>
        /// While onGlobalTimerEvent is iterating, removals are queued in m_dropClipRemoves and
        /// applied after its loop, so indexes in m_dropClips do not shift under it.
        /// </summary>
        protected void removeDropClip(IBattleDropClip clip)
        {
            if (m_dropClipUpdating)
            {
                m_dropClipRemoves.Add(clip);
            }
            else
            {
                if (m_dropClips.Contains(clip))
                {
                    m_dropClips.Remove(clip);
                }
            }
        }

        /// <summary>
        /// Only Coin and Point drops change running totals. The view animates from the old total to
        /// the new one, so 120 coins plus a layer of 30 animates from 120 to 150.
        /// </summary>
        protected void onBattleDropProperty(DropItemVO vo, int dropNum)
        {
            BattleDropItem.DropType t = getDropType(vo);
            if (t == BattleDropItem.DropType.Coin)
            {
                int lastVal = m_currentCoin;
                m_currentCoin += dropNum;
                if (m_battleView != null)
                {
                    m_battleView.infoView.setGoldFrom(lastVal, m_currentCoin);
                }
            }
            else if (t == BattleDropItem.DropType.Point)
            {
                int lastVal = m_currentPoint;
                m_currentPoint += dropNum;
                if (m_battleView != null)
                {
                    m_battleView.infoView.setExpFrom(lastVal, m_currentPoint);
                }
            }
        }

        /// <summary>
        /// Applies a finished drop to the local player's fighter: HP and MP add dropNum, while SP
        /// adds the full SP from the player's data regardless of dropNum. It plays a gain effect on
        /// the body and passes the drop type as param, so onBattleGainEffectComplete returns the
        /// effect to the right pool. A gain number is shown only when the type has a style.
        /// </summary>
        protected void onBattleDropComplete(DropItemVO vo, int dropNum)
        {
            IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
            BattleDropItem.DropType t = getDropType(vo);
            if (t == BattleDropItem.DropType.HP)
            {
                player.getFighter().addCurrentHP(dropNum);
            }
            else if (t == BattleDropItem.DropType.MP)
            {
                player.getFighter().addCurrentMP(dropNum);
            }
            else if (t == BattleDropItem.DropType.SP)
            {
                player.getFighter().addCurrentSP(player.getFighter().getPlayerData().getSP());
            }
			
            //effect
            GameObject effectObject = getDropGainEffect(t);
            if (effectObject != null)
            {
                effectObject.SetActive(true);
                player.showBodyMagicEffectWithOffset(new Vector3(0, 0.3f, -0.1f), effectObject, 3f, true, onBattleGainEffectComplete, t, false);
            }

            // number
            BattleNumber.BNumberStyle style = getGainNumberStyle(t);
            if (style != BattleNumber.BNumberStyle.None)
            {
                BattleNumber.showNumber(style, dropNum, player.getFighter());
            }
        }

        /// <summary>
        /// param is the drop type that onBattleDropComplete passed along with the effect.
        /// </summary>
        protected void onBattleGainEffectComplete(GameObject go, object param)
        {
            recycleDropGain((BattleDropItem.DropType)param, go);
        }

        /// <summary>
        /// Shows the bottom prompt at most once per drop object, because freshPrompt is cleared
        /// before showing. Custom items need a non-empty description. Other drops need a positive
        /// count, which is sent as a key/value pair of drop type and count.
        /// </summary>
        protected void showItemPrompt(DropItemVO vo)
        {
            if (!vo.freshPrompt)
            {
                return;
            }
            vo.freshPrompt = false;
            
            if (vo.isCustomItem)
            {
                if (!string.IsNullOrEmpty(vo.desc))
                {
                    ApplicationControllerCenter.getInstance().promptApplicationController().showBottomPromptAssistBox(vo.desc, (object)null, (IPromptEventListener)null, vo.atlas, vo.sprite, true, PromptDefine.AudioStyle.Item);
                }
            }
            else
            {
                if (vo.dropCount > 0)
                {
                    KeyValueVO item = new KeyValueVO(0, 0);
                    item.m_key = vo.dropType;
                    item.m_value = vo.dropCount;
                    ApplicationControllerCenter.getInstance().promptApplicationController().showBottomPromptItemBox(item, null, null, true, PromptDefine.AudioStyle.Item);
                }
            }
        }

        /// <summary>
        /// For a guide box it enables the global event treasure_ plus the box ID, so box 5 gives
        /// treasure_5, and gives control back to the player. Guide trigger 700 is tried with the
        /// box ID for every box.
        /// </summary>
        protected void processBoxGuideSituation(int boxID)
        {
            if (ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideBox(boxID))             
            {
                UIRootWrapper.instance.enableGlobalEvent("treasure_"+boxID);
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().tryEnablePlayerControl();
            }
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(700, new object[]{boxID});
            
        }

        /// <summary>
        /// Per-tick driver of the drop clips, registered by listen. The loop bound is read once, so
        /// clips added during the tick wait for the next one, and m_dropClipUpdating routes
        /// removals into m_dropClipRemoves. A completed clip with a nextClip is replaced in its
        /// slot by that clip, which is then shown. A completed last clip applies the gain and is
        /// then removed. When the list is empty the listener unregisters itself. Returns false in
        /// every case.
        /// </summary>
        public bool onGlobalTimerEvent(GlobalTimerParam param)
        {
            m_dropClipUpdating = true;
            if (m_dropClips.Count > 0)
            {
                for (int i = m_dropClips.Count, j = 0; j < i; j++)
                {
                    m_dropClips[j].update(param.deltaTime);
                    if (m_dropClips[j].isComplete())
                    {
                        if (m_dropClips[j].nextClip != null)
                        {
                            // The next clip starts where the finished clip's visual currently is.
                            if (m_dropClips[j].nextClip is BattleDropParticle && m_dropClips[j].visualObject != null)
                            {
                                (m_dropClips[j].nextClip as BattleDropParticle).setBornPosition(m_dropClips[j].visualObject.transform.position);
                            }
                            // A bounce with a SceneObject starts its landing motion, and the next
                            // clip starts 0.2 above it; onBattleDropMotionComplete recycles the
                            // bounce object later. Without a SceneObject, the bounce object is
                            // recycled at once if auto-recycle is on.
                            if (!(m_dropClips[j] as BattleDropParticle).isDynamicDestination)
                            {
                                SceneObject destMotionObject = (m_dropClips[j] as BattleDropParticle).GetComponent<SceneObject>();
                                if (destMotionObject != null)
                                {
                                    destMotionObject.setMotionCompleteCallback(onBattleDropMotionComplete);
                                    destMotionObject.startMotion();
                                    (m_dropClips[j].nextClip as BattleDropParticle).setBornPosition(destMotionObject.transform.position + new Vector3(0, 0.2f, 0));
                                }
                                else
                                {
                                    if ((m_dropClips[j] as BattleDropParticle).isAutoRecycle)
                                    {
                                        recycleDropItem(getDropType(m_dropClips[j].dropData), m_dropClips[j].visualObject);
                                    }
                                }
                                
                            }
                            else
                            {
                                // A finished dynamic-destination clip that has a successor goes
                                // back to the trail pool.
                                if ((m_dropClips[j] as BattleDropParticle).isAutoRecycle)
                                {
                                    recycleDropTrail(getDropType(m_dropClips[j].dropData), m_dropClips[j].visualObject);
                                }
                            }

                            // Swapping in place keeps the chain in the same slot; continue skips
                            // the end-of-chain handling below.
                            m_dropClips[j] = m_dropClips[j].nextClip;
                            m_dropClips[j].show();
                            continue;
                        }
                        // this is the final destination point
                        onBattleDropComplete(m_dropClips[j].dropData, m_dropClips[j].dropNum);
                        // A landing bounce enables its throw-item collider. With a SceneObject it
                        // is not removed here and stays in the list; onBattleDropMotionComplete
                        // removes it when the motion ends.
                        if (!(m_dropClips[j] as BattleDropParticle).isDynamicDestination)
                        {
                            BattleDropItem destItem = m_dropClips[j].dropParam as BattleDropItem;
                            if (destItem != null)
                            {
                                destItem.activeCollider();
                            }
                            SceneObject destMotionObject = (m_dropClips[j] as BattleDropParticle).GetComponent<SceneObject>();
                            if (destMotionObject != null)
                            {
                                // The motion start, item prompt and box guide handling run only
                                // while the motion is not already playing.
                                if (!destMotionObject.isPlaying)
                                {
                                    destMotionObject.setMotionCompleteCallback(onBattleDropMotionComplete);
                                    destMotionObject.startMotion();
                                    DropItemVO vo = (m_dropClips[j] as BattleDropParticle).dropData;
                                    showItemPrompt(vo);

                                    int boxID = (m_dropClips[j] as BattleDropParticle).dropData.box;
                                    if (boxID > 0)
                                    {
                                        processBoxGuideSituation(boxID);
                                    }
                                }
                                continue;
                            }
                            if ((m_dropClips[j] as BattleDropParticle).isAutoRecycle)
                            {
                                recycleDropItem(getDropType(m_dropClips[j].dropData), m_dropClips[j].visualObject);
                            }
                        }
                        else
                        {
                            // A trail reaching the player shows the item prompt only while IN_CITY
                            // is set, then returns to the trail pool if auto-recycle is on.
                            bool bInCity = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);
                            if (bInCity)
                            {
                                DropItemVO vo = (m_dropClips[j] as BattleDropParticle).dropData;
                                showItemPrompt(vo);
                            }

                            if ((m_dropClips[j] as BattleDropParticle).isAutoRecycle)
                            {
                                recycleDropTrail(getDropType(m_dropClips[j].dropData), m_dropClips[j].visualObject);
                            }
                        }

                        // Queued rather than removed, since m_dropClipUpdating is still true here.
                        removeDropClip(m_dropClips[j]);
                    }
                }
            }
            else
            {
                unlisten();
            }

            m_dropClipUpdating = false;
            // With the flag cleared, removeDropClip now removes directly; the queue is drained
            // from its end.
            if (m_dropClipRemoves.Count > 0)
            {
                int len = m_dropClipRemoves.Count;
                for (int i = len - 1; i >= 0; i--)
                {
                    removeDropClip(m_dropClipRemoves[i]);
                    m_dropClipRemoves.RemoveAt(i);
                }
            }

            return false;
        }

        /// <summary>
        /// Called when a bounce's landing motion ends. If the particle is still in m_dropClips and
        /// has a nextClip, that clip takes its slot and starts at the particle's position;
        /// otherwise the particle is removed. If the timer loop already swapped the bounce out,
        /// IndexOf gives -1 and the removal finds nothing. The bounce object is then recycled if
        /// auto-recycle is set.
        /// </summary>
        protected void onBattleDropMotionComplete(SceneObject so)
        {
            BattleDropParticle particle = so.GetComponent<BattleDropParticle>();
            if (particle != null)
            {
                int index = m_dropClips.IndexOf(particle);
                if (particle.nextClip != null && index != -1)
                {
                    m_dropClips[index] = particle.nextClip;
                    (particle.nextClip as BattleDropParticle).setBornPosition(particle.transform.position);
                    particle.nextClip.show();
                }
                else
                {
                    removeDropClip(particle);
                }
                if (particle.isAutoRecycle)
                {
                    recycleDropItem(getDropType(particle.dropData), particle.visualObject);
                }
            }
        }

        /// <summary>
        /// m_listening makes listen and unlisten idempotent, so repeated listen calls never add the
        /// mediator to GlobalTimer twice.
        /// </summary>
        protected void listen()
        {
            if (m_listening)
            {
                return;
            }
            m_listening = true;
            GlobalTimer.getInstance().addGlobalTimerEventListener(this);
        }
        protected void unlisten()
        {
            if (!m_listening)
            {
                return;
            }
            m_listening = false;
            GlobalTimer.getInstance().removeGlobalTimerEventListener(this);
        }

		#endregion
		
		/// <summary>
		/// Routes prompt answers by the string form of param. quitcopy with Ok leaves the copy
		/// according to battle and copy type, and posts statistics type 18 with the copy ID when a
		/// copy config is set. With Cancel it clears the pause and auto-fight buttons, and outside
		/// team battle types it restores key control, AI and the battle. skip_day with Ok exits the
		/// copy. A timeout_ prefix is stripped and the rest sent as a notification, so timeout_FOO
		/// sends FOO.
		/// </summary>
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			string paramVal = param.ToString();
            if (paramVal.Equals("quitcopy"))
			{
                if (PromptDefine.ButtonStyle.Ok == buttonStyle)
				{
                    if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY)
                    {
                        sendNotification("EXIT_ACTIVITY_COPY", null, string.Empty);
                    }
                    else
                    {
                        if (m_currentCopyConfig != null)
                        {
                            // Copy types 30 and 31 go through onCopyPassSuccess instead of an exit
                            // notification.
                            if (m_currentCopyConfig.getCopyType() == 26)
                            {
                                sendNotification("EXIT_XIUXING_COPY", null, string.Empty);
                            }
                            else if (m_currentCopyConfig.getCopyType() == 30 || m_currentCopyConfig.getCopyType() == 31)
                            {
                                onCopyPassSuccess(m_currentCopyConfig);
                            }
                            else
                            {
                                ApplicationFacade.getInstance().SendNotification("EXIT_COPY");
                                ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
                            }
                        }
                        else
                        {
                            ApplicationFacade.getInstance().SendNotification("EXIT_COPY");
                            ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
                        }
                    }

                    if (m_currentCopyConfig != null)
                    {
                        int did = m_currentCopyConfig.getCopyID();
                        StatisticsVo tempvo = new StatisticsVo();
                        tempvo.nType = 18;
                        tempvo.nValue = (int)did;
                        this.SendNotification("POST_STATISTICS_MESSAGE", tempvo);
                    }
				}
				else if (PromptDefine.ButtonStyle.Cancel == buttonStyle)
				{
					// 玩家操作后及时重置自动战斗按钮
					m_battleView.pauseButton.isSelected = false;
                    m_battleView.autoFightButton.isSelected = false;

                    BattleStateDefine.BattleType battleType = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();
                    if (battleType != BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE
                        && battleType != BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE
                        && battleType != BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG
                        && battleType != BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY)
                    {
                        ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
                        ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
                        ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
                    }
				}
			}
            else if (paramVal.Equals("skip_day"))
            {
                if (PromptDefine.ButtonStyle.Ok == buttonStyle)
                {
                    ApplicationFacade.getInstance().SendNotification("EXIT_COPY");
                    ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
                }
            }
            else if (paramVal.StartsWith("timeout_"))
            {
                string noteName = paramVal.Substring("timeout_".Length);
                sendNotification(noteName, null, string.Empty);
            }
            else if (paramVal.Equals("EXIT_TEAM_COPY_ON_DISCONNECT"))
            {
                // The disconnect exit runs only outside the city; team PvP uses the direct exit,
                // every other type the normal one.
                bool bInCity = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);
                if (!bInCity)
                {
                    BattleStateDefine.BattleType battleType = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();

                    if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
                    {
                        sendNotification("EXIT_COPY_DIRECTLY", null, string.Empty);
                    }
                    else
                    {
                        sendNotification("EXIT_COPY", null, string.Empty);
                    }
                }
            }
		}

        #region global::IUIButtonWrapperEventListener
        /// <summary>
        /// The star-in and star-out buttons swap visibility with each other. Any other button is
        /// matched against the XiuXing result panel's next and select buttons, and only when that
        /// panel exists.
        /// </summary>
        public void onUIButtonWrapperClick(global::IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_battleView.m_btnStarIn))
            {
                m_battleView.m_btnStarIn.hide();
                m_battleView.m_btnStarOut.show();
            }
            else if (wrapper.Equals(m_battleView.m_btnStarOut))
            {
                m_battleView.m_btnStarIn.show();
                m_battleView.m_btnStarOut.hide();
            }
            else if (m_battleView.battleXiuXingResult != null)
            {
                if (wrapper.Equals(m_battleView.battleXiuXingResult.nextButton))
                {
                    sendNotification("GOTO_NEXT_XIUXING_COPY", null, string.Empty);
                }
                else if (wrapper.Equals(m_battleView.battleXiuXingResult.selectButton))
                {
                    sendNotification("TRY_OPEN_XIUXING_MEDIATOR_IN_COPY", null, string.Empty);
                }
            }
        }

        public void onUIButtonWrapperDoubleClick(global::IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(global::IUIButtonWrapper wrapper, bool pressed)
        {
        }
        #endregion
    }
}
