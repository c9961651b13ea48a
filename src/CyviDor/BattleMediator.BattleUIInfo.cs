/*
 * Sets up the battle HUD at the start of a fight, driven by the copy config, the battle type and
 * the local player's state. initBattleUIInfo first hides or resets every widget, then returns
 * early if there is no local player. Otherwise it re-shows only what the current battle needs:
 * chat, skill icons, PvP or PvE head panels, per-copy-type panels, auto-fight, timers and the boss
 * HP bar. It reads shared mediator state (m_currentCopyConfig, m_currentPassProcessor,
 * m_cachedBattleTimeVisible, m_expeditionFinalBossID) and writes m_tempHP/MP/SP,
 * m_refreshStarState, m_starConditions and the cached flags. updateCallSkills, updateMagicSkills
 * and updateDodge share one gate pattern for their toolbar buttons, and updateTeamMemberView fills
 * teammate slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.enm;

namespace CyviDor
{
    public partial class BattleMediator : BaseNavigationApplicationViewMediator,
        IUITweenWrapperEventListener,
        IPromptEventListener,
        IBattleApplicationControllerEventListener,
        IDayCopyPassConditionProcessorEventListener,
        IRandomMonsterPassConditionProcessorEventListener,
        ISecretPassConditionProcessorEventListener,
        ITimePassConditionProcessorEventListener,
        ITowerPassConditionProcessorEventListener,
        IUIButtonWrapperEventListener,
        IUIToggleButtonWrapperEventListener,
        IGlobalTimerEventListener
    {
        /// <summary>
        /// Order matters: everything is reset first, then shown again case by case, so a widget
        /// left visible by a previous battle stays hidden unless a later branch shows it. The same
        /// rule applies across branches, so a later hide overrides an earlier show.
        /// </summary>
        private void initBattleUIInfo(BaseCopyConfigData config)
        {
            // Cleared before the early return, so a call with no player leaves auto-fight off. The
            // setAutoFightState call below also shows the off state until the real value is worked
            // out near the end.
            m_cachedAutoFightState = false;
            // Only cleared here. Whatever tracks the load timeout sets it again during the battle.
            m_loadTimeout = false;

            m_battleView.infoView.hide();
            m_battleView.comboView.resetCombo();
            m_battleView.monsterHpBarView.hide();
            // Gold and exp are written again near the end, after the view has been reconfigured.
            // This first write keeps the info view current while it is hidden.
            m_battleView.infoView.setGold(m_currentCoin);

            m_battleView.m_dayCopyWrapper.hide();
            m_battleView.hideParkourToolsBar();
            m_battleView.infoView.setExp(m_currentPoint);

            m_battleView.secretBarWrapper.reset();
            m_battleView.dayCopyInfo.reset();
            m_battleView.pveHeadContainer.initMagicSlots();
            m_battleView.battleHintLabel.hide();
            // The second argument is the force-fighting flag, which starts false and may be set
            // true further down for some copy types.
            m_battleView.setAutoFightState(m_cachedAutoFightState, false);
            m_battleView.weaponBuffView.hide();
            m_battleView.teamView.hide();
            m_battleView.teamView.teamStarContainer.hide();
            m_battleView.teamView.timeContainer.hide();
            m_battleView.timeView.setTime(0);
            m_battleView.timeCountDownView.setTime(0);
            m_battleView.timeCountDownView.hide();
            m_battleView.lemmaContainer.hide();
            m_battleView.battleXiuXingResult.hide();
            m_battleView.battleXiuXingResult.waitLabel.hide();
            m_battleView.battleXiuXingResult.nextButton.show();
            m_battleView.battleXiuXingResult.selectButton.show();
            m_battleView.battleKillCount.reset();
            m_battleView.battleKillCount.hide();
            // The net icons start off and are turned on only for the networked team battle types
            // below.
            m_battleView.infoView.showNetIcon(false);
            m_battleView.pvpHeadContainer.P1Info.showNetIcon(false);
            m_battleView.pvpHeadContainer.P2Info.showNetIcon(false);
            m_battleView.killTargetCounter.hide();

            //设置角色信息
            IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();

            // With no local player, nothing after this point runs. The info view stays hidden, the
            // cached end/exit flags are not cleared and the damage-number cache is not
            // initialised.
            if (player == null)
            {
                return;
            }

            //【竞技场】战斗【聊天】相关初始化
            if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen((int)kSysID.enmSystemID_ChatOpen) &&
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysCanShow((int)kSysID.enmSystemID_ChatOpen)) 
            {
                // The speaker control inside the label container is hidden for team battles whose
                // battle config is PvE, PvP or GvG. It is shown when there is no team or no battle
                // config.
                m_battleView.m_labelContainer.show();
                m_battleView.InitChatData();
                bool showSpeaker = true;
                var temMyTeam = AppCC.instance.teamController.getMyTeam();
                if (temMyTeam != null)
                {
                    // The battle config is looked up by the team's battleid, not by the copy
                    // config passed in.
                    var battleConfig = CDMC.instance.getData((int)ConfigDataType.BATTLE, temMyTeam.battleid) as BattleConfigData;
                    if (battleConfig != null)
                    {
                        var fightType = battleConfig.getFightType();
                        if (fightType == (int)BattleConfigData.FIGHT_TYPE_PVE
                            || fightType == (int)BattleConfigData.FIGHT_TYPE_PVP
                            || fightType == (int)BattleConfigData.FIGHT_TYPE_GVG)
                        {
                            showSpeaker = false;
                        }
                    }
                }

                if (showSpeaker)
                {
                    m_battleView.m_speakerCon.show();
                }
                else
                {
                    m_battleView.m_speakerCon.hide();
                }
            }
            else
            {
                m_battleView.m_labelContainer.hide();
            }

            // Runs after the chat block, so an expedition-scenario copy hides the label container
            // even when chat is open and allowed.
            CopyConfigData newConfig = CDMC.instance.getData((int)ConfigDataType.COPY, config.getId()) as CopyConfigData;
            if (newConfig != null && newConfig.getCopyType() == (int)CopyConfigData.COPY_TYPE_EXPEDITION_SCENARIO)
            {
                m_battleView.m_labelContainer.hide();
            }

            //是否开启自动攻击
            m_cachedAutoFightState = AppCC.instance.myPlayerController.isSysOpen((int)kSysID.enmSystemID_AutoFight);

            // Both the info panel and the battle view are filled from the same role data before
            // any skill or battle-type setup.
            m_battleView.infoView.setDetails(player.getRoleData());
            m_battleView.initWithData(player.getRoleData());

            //先尝试关闭魔力之书的打开
            closeMagicBook();

            //设置技能图标
            com.bridano.v2.skill.ClientSkillInfo slot0 = AppCC.instance.myPlayerController.getRoleData().getSlotSkillDataBy((int)SlotReadWriteController.SLOT_TYPE.SLOT1);
            com.bridano.v2.skill.ClientSkillInfo slot1 = AppCC.instance.myPlayerController.getRoleData().getSlotSkillDataBy((int)SlotReadWriteController.SLOT_TYPE.SLOT2);
            com.bridano.v2.skill.ClientSkillInfo slot2 = AppCC.instance.myPlayerController.getRoleData().getSlotSkillDataBy((int)SlotReadWriteController.SLOT_TYPE.SLOT3);
            com.bridano.v2.skill.ClientSkillInfo slot3 = AppCC.instance.myPlayerController.getRoleData().getSlotSkillDataBy((int)SlotReadWriteController.SLOT_TYPE.SLOT4);
            // Each of the four equipped slots is mapped through its realSkillID to a replace-skill
            // config, and the icon name is built from "skill_" and that config's icon ID. Slots 1
            // to 3 go to ToolSkill1 to ToolSkill3 and slot 4 goes to the big-skill button. A null
            // slot or a missing config skips the setIcon call, so that button's icon is left as it
            // was.
            ReplaceSkillConfigData rskillConfig = null;
            string icon = string.Empty;

            if (slot0 != null)
            {
                rskillConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.REPLACE_SKILL, slot0.realSkillID) as ReplaceSkillConfigData;
                if (rskillConfig != null)
                {
                    icon = StringUtils.combine("skill_", rskillConfig.getIconID());
                    m_battleView.toolsBar.ToolSkill1.setIcon(getSkillIconAtlas(), icon);
                }
            }

            if (slot1 != null)
            {
                rskillConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.REPLACE_SKILL, slot1.realSkillID) as ReplaceSkillConfigData;
                if (rskillConfig != null)
                {
                    icon = StringUtils.combine("skill_", rskillConfig.getIconID());
                    m_battleView.toolsBar.ToolSkill2.setIcon(getSkillIconAtlas(), icon);
                }
            }

            if (slot2 != null)
            {
                rskillConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.REPLACE_SKILL, slot2.realSkillID) as ReplaceSkillConfigData;
                if (rskillConfig != null)
                {
                    icon = StringUtils.combine("skill_", rskillConfig.getIconID());
                    m_battleView.toolsBar.ToolSkill3.setIcon(getSkillIconAtlas(), icon);
                }
            }

            // The big-skill button is optional in the toolbar, so its presence is checked before
            // the slot data is used.
            if (slot3 != null && m_battleView.toolsBar.ToolBigSkill != null)
            {
                rskillConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.REPLACE_SKILL, slot3.realSkillID) as ReplaceSkillConfigData;
                if (rskillConfig != null)
                {
                    icon = StringUtils.combine("skill_", rskillConfig.getIconID());
                    m_battleView.toolsBar.ToolBigSkill.setIcon(getSkillIconAtlas(), icon);
                    // The constant holds four numbers per career, in the order x, y, width,
                    // height. The career's block starts at (career - 1) * 4. For example, career 2
                    // reads entries 4 to 7. If the list has only 6 entries, x = list[4], y =
                    // list[5], and width and height stay unchanged.
                    ConstConfigData constConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONST, (int)ConstConfigData.BIG_SKILL_ICON_SETTINGS) as ConstConfigData;
                    if (constConfig != null)
                    {
                        List<int> offsetList = constConfig.getValueList();
                        int career = player.getRoleData().getCareer();
                        int index = (career - 1) * 4;
                        // A career of 0 or less gives a negative index, and a career past the end
                        // of the list gives an index at or beyond Count. In both cases the icon
                        // rectangle is left as it was.
                        if (index >= 0 && index < offsetList.Count)
                        {
                            if (index < offsetList.Count)
                            {
                                m_battleView.toolsBar.ToolBigSkill.m_icon.x = offsetList[index];
                            }
                            index++;
                            if (index < offsetList.Count)
                            {
                                m_battleView.toolsBar.ToolBigSkill.m_icon.y = offsetList[index];
                            }
                            index++;
                            if (index < offsetList.Count)
                            {
                                m_battleView.toolsBar.ToolBigSkill.m_icon.width = offsetList[index];
                            }
                            index++;
                            if (index < offsetList.Count)
                            {
                                m_battleView.toolsBar.ToolBigSkill.m_icon.height = offsetList[index];
                            }
                        }
                    }
                    else
                    {
                        // These fixed values apply only when the constant config is missing
                        // entirely, not when it exists but has no entry for this career.
                        m_battleView.toolsBar.ToolBigSkill.m_icon.x = -2;
                        m_battleView.toolsBar.ToolBigSkill.m_icon.y = -2;
                        m_battleView.toolsBar.ToolBigSkill.m_icon.width = 103;
                        m_battleView.toolsBar.ToolBigSkill.m_icon.height = 99;
                    }
                }
            }

            // The toolbar buttons are gated here. The single-copy branch further down hides
            // several of them again, and because that runs later, it wins.
            updateCallSkills();
            updateMagicSkills();
            updateDodge();

            // All timer displays are cleared before the battle type decides which of them to show.
            m_battleView.timeView.clearTime();
            m_battleView.timeCountDownView.clearTime();
            m_battleView.teamView.updateTimeCount(0);
            m_battleView.secretBarWrapper.clearTime();
            m_battleView.pvpBasicInfo.clearTime();
            m_battleView.dayCopyInfo.clearTime();
            m_battleView.dayCopyInfo.clearItem();

            BattleStateDefine.BattleType type = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();

            //设置pvp用头像等信息
            if (type == BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH || type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
            {
                // PK match and team PvP use the two-sided head container. The opponent is found
                // through the PK pass processor's player ID.
                m_battleView.pvpHeadContainer.P2Info.m_hideContent.show();
                m_battleView.ready4PVP(config);
                int pkPlayerID = (m_currentPassProcessor as PKPassConditionProcessor).getPkPlayer();
                IPlayer enemyPlayer = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(pkPlayerID);
                RoleData myRole = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                RoleData peerRole = enemyPlayer != null ? enemyPlayer.getRoleData() : null;
                // HP/MP/SP are captured from the local role before any side swap, so these values
                // are always the local player's own.
                m_tempHP = (int)myRole.getCurrentHP();
                m_tempMP = (int)myRole.getCurrentMP();
                m_tempSP = (int)myRole.getCurrentSP();

                if (type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
                {
                    // In team PvP the left (P1) panel shows the group that is not 2. A local
                    // player in group 2 is moved to the right panel and the enemy to the left. If
                    // the enemy player is not found, myRole becomes null.
                    if (myRole.groupID == 2)
                    {
                        peerRole = myRole;
                        myRole = enemyPlayer != null ? enemyPlayer.getRoleData() : null;
                    }

                    m_battleView.battleHintLabel.show();
                    m_battleView.battleHintLabel.setText(LanguageConfig.instance.getCommonString(865));

                    m_battleView.pvpHeadContainer.P1Info.showNetIcon(true);
                    m_battleView.pvpHeadContainer.P2Info.showNetIcon(true);
                }

                // headType stays -1 for copy types other than arena, expedition and tower, and is
                // passed as-is to setPvPHeadData.
                int headType = -1;
                if (config.getType() == (int)BaseCopyConfigData.TYPE_JJC)
                {
                    headType = (int)BaseCopyConfigData.TYPE_JJC;
                }
                else if (config.getType() == (int)BaseCopyConfigData.TYPE_EXPEDITION)
                {
                    headType = (int)BaseCopyConfigData.TYPE_EXPEDITION;
                    string avatarSpriteName = string.Empty;
                    // getCopyBossAtlasID fills the sprite name through the ref argument and
                    // returns a negative atlas ID when there is no boss avatar. In that case the
                    // opponent head icon is cleared instead of keeping the previous battle's
                    // image.
                    int atlasID = ApplicationControllerCenter.getInstance().copyApplicationController().getCopyBossAtlasID(m_expeditionFinalBossID, ref avatarSpriteName);
                    if (atlasID >= 0)
                    {
                        string atlasPath = ResourcePath.getCopyBossAtlasPath(atlasID);
                        // The atlas is loaded with startLoadNow, and its return value is assigned
                        // straight away, before snap() resizes the sprite.
                        UIAtlas atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, atlasPath, atlasPath, false, false, false);
                        m_battleView.pvpHeadContainer.P2Info.m_headIconSP.atlas = atlas;
                        m_battleView.pvpHeadContainer.P2Info.m_headIconSP.spriteName = avatarSpriteName;
                        m_battleView.pvpHeadContainer.P2Info.m_headIconSP.snap();
                    }
                    else
                    {
                        m_battleView.pvpHeadContainer.P2Info.m_headIconSP.atlas = null;
                        m_battleView.pvpHeadContainer.P2Info.m_headIconSP.spriteName = string.Empty;
                    }
                }
                else if (config.getType() == (int)CopyDefine.COPY_TYPE_TOWER)
                {
                    headType = (int)CopyDefine.COPY_TYPE_TOWER;
                }
                m_battleView.setPvPHeadData(myRole, peerRole, headType);

            }
            else
            {
                // Team PvE and team-single battles show the net icon and the team panel. Stars and
                // the time container are left hidden for the two expedition-scenario copy types,
                // or shown when there is no current copy config.
                if (type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE || type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE)
                {
                    m_battleView.battleHintLabel.show();
                    m_battleView.battleHintLabel.setText(LanguageConfig.instance.getCommonString(865));


                    m_battleView.infoView.showNetIcon(true);

                    m_battleView.teamView.show();
                    if (m_currentCopyConfig == null || (m_currentCopyConfig.getCopyType() != (int)CopyConfigData.COPY_TYPE_EXPEDITION_SCENARIO && m_currentCopyConfig.getCopyType() != (int)CopyConfigData.COPY_TYPE_EXPEDITION_SCENARIO_TRU3D))
                    {
                        m_battleView.teamView.teamStarContainer.show();
                        m_battleView.teamView.timeContainer.show();
                    }
                    updateTeamMemberView();
                }
                else if (type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG)
                {
                    // Team GvG shows the hint and net icon but not the team panel.
                    m_battleView.battleHintLabel.show();
                    m_battleView.battleHintLabel.setText(LanguageConfig.instance.getCommonString(865));
                    m_battleView.infoView.showNetIcon(true);
                }

                // Outside PvP, the temporary HP/MP/SP come from the player fetched at the start,
                // not from the myPlayer role-data accessor.
                m_tempHP = (int)player.getRoleData().getCurrentHP();
                m_tempMP = (int)player.getRoleData().getCurrentMP();
                m_tempSP = (int)player.getRoleData().getCurrentSP();
                // The newbie-guide flag is read from global state and passed to ready4PVE with the
                // copy config.
                bool isNewbieCopy = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE);
                m_battleView.ready4PVE(isNewbieCopy, config);

                int sceneID = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();

                // In the listed scenes, a skill button stays hidden until its slot system is open.
                // Slot 2 is checked for only one scene and slot 3 for all eight. ready4PVE runs
                // first, so these hides are not undone by it.
                if (sceneID == 11011 && !ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen((int)kSysID.enmSystemID_SkillSlot2))//魔神岛第一关第二关封印随机技能
                {
                    m_battleView.toolsBar.ToolSkill2.hide();
                }
                if (sceneID == 11011 || sceneID == 11021 || sceneID == 11031 || sceneID == 11041 || sceneID == 11051 || sceneID == 20111011 || sceneID == 20111021 || sceneID == 20111031)//魔神岛各BOSS关卡封印随机技能
                {
                    if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen((int)kSysID.enmSystemID_SkillSlot3))
                    {
                        m_battleView.toolsBar.ToolSkill3.hide();
                    }
                }

                //hpBottle 和 hpBottleDisappearEffect
                m_battleView.pveHeadContainer.hpBottle.hide();
                m_battleView.pveHeadContainer.hpBottleDisappearEffect.hide();
                // The HP bottle is shown only for main copies, and only when that system is open.
                // The single-copy drop object is turned on for main copies and off for elite
                // copies. For other scenes it is left in whatever state it had.
                if (CopyConfigData.isMainCopy(sceneID))
                {
                    m_battleView.pveHeadContainer.singleCopyDrop.SetActive(true);
                    if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(kSysID.enmSystemID_HPBottle))
                    {
                        m_battleView.pveHeadContainer.hpBottle.show();

                    }
                }
                else if (CopyConfigData.isEliteCopy(sceneID))
                {
                    m_battleView.pveHeadContainer.singleCopyDrop.SetActive(false);
                }
            }

            //weapon buff
            if (player.getRoleData().hasWeaponBuff())
            {
                // The icon sprite name is "weapon-buff" followed by the buff config's icon value,
                // so an icon value of 3 gives "weapon-buff3". The active-icon sprite uses the same
                // name.
                if (player.getRoleData().getWeaponBuffConfig() != null)
                {
                    m_battleView.weaponBuffView.bgSprite.show();
                    m_battleView.weaponBuffView.iconSprite.spriteName = string.Format("weapon-buff{0}", player.getRoleData().getWeaponBuffConfig().getIcon());
                    m_battleView.weaponBuffView.iconActSprite.spriteName = m_battleView.weaponBuffView.iconSprite.spriteName;
                }
                else
                {
                    m_battleView.weaponBuffView.clearBuff();
                }
            }
            else
            {
                m_battleView.weaponBuffView.clearBuff();
            }

            // The info view is shown with its prop view here. The secret and day-copy panels are
            // hidden so that only the matching copy-type branch below shows one, and those
            // branches hide the prop view again.
            m_battleView.resetSkillCDs();
            m_battleView.infoView.show();
            m_battleView.infoView.showPropView();
            m_battleView.secretBarWrapper.hide();
            m_battleView.dayCopyInfo.hide();

            //判断价值体系显示
            m_refreshStarState = false;
            // Star tracking is reset for each battle and enabled below only for team PvE and
            // expedition-scenario copies. For those copies the conditions come from the copy's
            // pass-condition list.
            m_starConditions = null;
            if (m_currentCopyConfig != null)
            {
                m_battleView.setSingleCopyStar(m_currentCopyConfig.getID(), type);
                int copyType = m_currentCopyConfig.getCopyType();

                if (copyType == (int)CopyDefine.COPY_TYPE_TOWER)
                {
                    // The tower config is keyed by the copy ID, not the copy config's own ID, and
                    // its layer is shown as the floor number.
                    TowerCopyConfigData towerCopyConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.TOWERCOPY, m_currentCopyConfig.getCopyID()) as TowerCopyConfigData;
                    if (towerCopyConfigData != null)
                    {
                        if (m_battleView.towerView != null)
                        {
                            m_battleView.towerView.show();
                            m_battleView.towerView.setTowerFloor(towerCopyConfigData.getLayer());
                        }
                    }
                    else
                    {
                        m_battleView.towerView.hide();
                    }
                }
                else if (copyType == (int)CopyDefine.COPY_TYPE_SECRET)
                {
                    m_battleView.secretBarWrapper.show();
                    m_battleView.secretBarWrapper.showBoss();
                    // The copy ID shown on the secret bar comes from the copy controller's
                    // secret-copy info, not from m_currentCopyConfig.
                    int copyID = AppCC.instance.copyController.getSecretCopyInfo().copyid;
                    m_battleView.secretBarWrapper.setCopyID(copyID);
                    m_battleView.infoView.hidePropView();
                }
                else if (copyType == (int)CopyDefine.COPY_TYPE_DAY1 ||
                    copyType == (int)CopyDefine.COPY_TYPE_DAY2 ||
                    copyType == (int)CopyDefine.COPY_TYPE_DAY3)
                {
                    m_battleView.dayCopyInfo.show();
                    m_battleView.dayCopyInfo.clearItem();
                    // Day copies start at progress 0 of the pass processor's total. Only the first
                    // item of the first drop bag is shown, with that same total. An empty bag list
                    // or item list leaves the item slot cleared.
                    m_battleView.dayCopyInfo.setProgress(0, (m_currentPassProcessor as DayCopyPassConditionProcessor).getProgressTotal());

                    List<int> dropBagIDList = m_currentCopyConfig.getDropBag();
                    if (dropBagIDList != null && dropBagIDList.Count > 0)
                    {
                        DropBagConfigData dropBagMonsterConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.DROP_BAG, dropBagIDList[0]) as DropBagConfigData;
                        if (dropBagMonsterConfig != null)
                        {
                            List<KeyValueVO> itemList = dropBagMonsterConfig.getDropList();
                            if (itemList != null && itemList.Count > 0)
                            {
                                m_battleView.dayCopyInfo.setItem(itemList[0], (m_currentPassProcessor as DayCopyPassConditionProcessor).getProgressTotal());
                            }
                        }
                    }

                    m_battleView.infoView.hidePropView();
                }
                else if (copyType == (int)CopyDefine.COPY_TYPE_TEAM_PVE ||
                    copyType == (int)CopyConfigData.COPY_TYPE_EXPEDITION_SCENARIO ||
                    copyType == (int)CopyConfigData.COPY_TYPE_EXPEDITION_SCENARIO_TRU3D)
                {
                    m_refreshStarState = true;
                    m_starConditions = m_currentCopyConfig.getPassConditionList();
                }
                else if (copyType == (int)CopyConfigData.COPY_TYPE_EXPEDITION_FINAL)
                {
                    // Same boss-avatar setup as the expedition PvP head above, but chosen by the
                    // current copy config's copy type rather than by the config argument's type.
                    string avatarSpriteName = string.Empty;
                    int atlasID = ApplicationControllerCenter.getInstance().copyApplicationController().getCopyBossAtlasID(m_expeditionFinalBossID, ref avatarSpriteName);
                    if (atlasID >= 0)
                    {
                        string atlasPath = ResourcePath.getCopyBossAtlasPath(atlasID);
                        UIAtlas atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, atlasPath, atlasPath, false, false, false);
                        m_battleView.pvpHeadContainer.P2Info.m_headIconSP.atlas = atlas;
                        m_battleView.pvpHeadContainer.P2Info.m_headIconSP.spriteName = avatarSpriteName;
                        m_battleView.pvpHeadContainer.P2Info.m_headIconSP.snap();
                    }
                    else
                    {
                        m_battleView.pvpHeadContainer.P2Info.m_headIconSP.atlas = null;
                        m_battleView.pvpHeadContainer.P2Info.m_headIconSP.spriteName = string.Empty;
                    }
                }
                else if (copyType == (int)CopyConfigData.COPY_TYPE_TOMBED)
                {
                    // Tombed copies turn off the whole main HUD container.
                    m_battleView.mainContainer.SetActive(false);
                }
                else if (copyType == (int)CopyConfigData.COPY_TYPE_PK_STAR)
                {
                    m_battleView.battleKillCount.show();
                    m_battleView.timeCountDownView.show();
                }

                //自动作战设置
                if (m_cachedAutoFightState)
                {
                    // Only reached when the auto-fight system is open. Team battle types always
                    // switch it off and PK match keeps it on. For other types, the copy-fight
                    // config keyed by copy type decides: a missing config or type 0 gives off,
                    // AUTOFIGHT_AVAILABLE gives on, and any other value defers to the copy's own
                    // enable flag. Arena, ladder and the two dynamic PK types are then forced off.
                    // If the system is closed, nothing here can turn it on.
                    if (type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP ||
                        type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE ||
                        type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG ||
                        type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE)
                    {
                        m_cachedAutoFightState = false;
                    }
                    else if (type != BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH)
                    {
                        CopyFightConfigData copyFightConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY_FIGHT, copyType) as CopyFightConfigData;
                        if (copyFightConfig != null && copyFightConfig.getAutoFightType() != 0)
                        {
                            if (copyFightConfig.getAutoFightType() == CopyFightConfigData.AUTOFIGHT_AVAILABLE)
                            {
                                m_cachedAutoFightState = true;
                            }
                            else
                            {
                                m_cachedAutoFightState = m_currentCopyConfig.getEnableAutoFight();
                            }

                            if (m_cachedAutoFightState)
                            {
                                if (copyType == (int)CopyConfigData.COPY_TYPE_ARENA ||
                                    copyType == (int)CopyConfigData.COPY_TYPE_LADDER ||
                                    copyType == (int)CopyConfigData.COPY_TYPE_PK_DYMIC ||
                                    copyType == (int)CopyConfigData.COPY_TYPE_PK_DYMIC_TEAM)
                                {
                                    m_cachedAutoFightState = false;
                                }
                            }
                        }
                        else
                        {
                            m_cachedAutoFightState = false;
                        }
                    }
                }
            }
            else if (m_cachedAutoFightState && 
                type != BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH)
            {
                // Without a copy config, auto-fight survives only for PK match.
                m_cachedAutoFightState = false;
            }

            //是否强制开启自动作战
            if (GameCommonInfo.bAlwaysEnableAutoFight)
            {
                // The global override runs after every other rule, so it turns auto-fight on even
                // where a copy type or battle type disabled it.
                m_cachedAutoFightState = true;
            }

            // Force-fighting is set only for secret and team-expedition copies while the
            // continue-auto-fight global state is set. It is passed to setAutoFightState together
            // with the cached state.
            bool forceFighting = false;
            if (m_currentCopyConfig != null)
            {
                if (m_currentCopyConfig.getCopyType() == (int)CopyDefine.COPY_TYPE_SECRET ||
                    m_currentCopyConfig.getCopyType() == (int)CopyConfigData.COPY_TYPE_TEAM_EXPEDITION)
                {
                    if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.CONTINUE_AUTO_FIGHT))
                    {
                        forceFighting = true;
                    }
                }
            }

            //体验副本的屠怪任务
            if (m_currentCopyConfig != null)
            {
                // Random-monster and team-expedition copies show the kill counter. Its numbers
                // come only from a RandomMonsterPassConditionProcessor, so with any other
                // processor the counter is shown but not updated here.
                if (m_currentCopyConfig.getCopyType() == (int)CopyType.COPY_RANDOM_MONSTERS ||
                    m_currentCopyConfig.getCopyType() == (int)CopyConfigData.COPY_TYPE_TEAM_EXPEDITION)
                {
                    m_battleView.killTargetCounter.show();
                    if (m_currentPassProcessor is RandomMonsterPassConditionProcessor)
                    {
                        int needKillCount = (m_currentPassProcessor as RandomMonsterPassConditionProcessor).GetNeedKillCount();
                        int curKillCount = (m_currentPassProcessor as RandomMonsterPassConditionProcessor).GetKillCountProgress();
                        updateKillTarget(curKillCount, needKillCount);
                    }
                }
            }

            //刷新自动作战状态
            m_battleView.setAutoFightState(m_cachedAutoFightState, forceFighting);

            // A boss monster whose groupID is not 0 is handed to onPlayerIsReady. Otherwise the
            // boss HP bar stays hidden.
            IPlayer monsterPlayer = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByType(RoleData.RoleType.TYPE_MONSTER, CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS);
            if (monsterPlayer != null && monsterPlayer.getRoleData().groupID != 0)
            {
                onPlayerIsReady(monsterPlayer);
            }
            else
            {
                m_battleView.monsterHpBarView.hide();
            }

            // m_cachedBattleTimeVisible equal to 1 outside PvP hides the basic-info panel.
            // Otherwise the panel is shown with the unlimited marker, and the marker is swapped
            // for a countdown only when a time pass processor reports more than 0 remaining after
            // the int cast.
            if (m_cachedBattleTimeVisible == 1 &&
                type != BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH && type != BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
            {
                m_battleView.pvpBasicInfo.hide();
                m_battleView.pvpBasicInfo.m_timeLabel.hide();
                m_battleView.pvpBasicInfo.m_unlimitSP.show();
                m_battleView.pvpBasicInfo.m_timeLabel.text = string.Empty;
            }
            else
            {
                m_battleView.pvpBasicInfo.show();
                m_battleView.pvpBasicInfo.m_timeLabel.hide();
                m_battleView.pvpBasicInfo.m_unlimitSP.show();
                if (m_currentPassProcessor is TimePassConditionProcessor)
                {
                    int yetTimes = (int)(m_currentPassProcessor as TimePassConditionProcessor).getHaveTime();
                    if (yetTimes > 0)
                    {
                        m_battleView.pvpBasicInfo.m_unlimitSP.hide();
                        m_battleView.pvpBasicInfo.m_timeLabel.show();
                        m_battleView.pvpBasicInfo.setTime(yetTimes);
                    }
                }
            }

            // cdata is null when the config argument is not a CopyConfigData, and every copy-type
            // test below then fails, except in the final else case.
            CopyConfigData cdata = config as CopyConfigData;
            //时间显示
            if (m_battleView.timeView != null)
            {
                // timeVisible is true by default for ordinary PvE. It is false for PvP types, for
                // 3D expedition scenarios, for team PvE copies played as team-single, and for
                // single copies. In every case the time view is shown only when
                // m_cachedBattleTimeVisible is also 1.
                bool timeVisible = false;
                if (type != BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH && type != BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
                {
                    //不是PVP才检查

                    if (cdata != null &&
                        cdata.getCopyType() == (int)CopyDefine.COPY_TYPE_EXPEDITION)
                    {
                        // Expedition copies show the elapsed timer unless a time pass processor
                        // gives a positive time limit. In that case the countdown moves to the
                        // basic-info panel and the main timer stays hidden.
                        timeVisible = true;

                        ///体验副本通过时间也要记录时间，也要显示
                        m_battleView.pvpBasicInfo.hide();
                        if (m_currentPassProcessor is TimePassConditionProcessor)
                        {
                            int needTimes = (int)((m_currentPassProcessor as TimePassConditionProcessor).getHaveTime());
                            if (needTimes > 0)
                            {
                                timeVisible = false;
                                m_battleView.pvpBasicInfo.show();
                                m_battleView.pvpBasicInfo.m_unlimitSP.hide();
                                m_battleView.pvpBasicInfo.m_timeLabel.show();
                                m_battleView.pvpBasicInfo.setTime(needTimes);
                            }
                        }
                    }
                    else if (cdata != null &&
                        cdata.getCopyType() == (int)CopyConfigData.COPY_TYPE_EXPEDITION_SCENARIO_TRU3D)
                    {
                        timeVisible = false;
                    }
                    else if (cdata != null &&
                        cdata.getCopyType() == (int)CopyDefine.COPY_TYPE_TEAM_PVE &&
                        type == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE)
                    {
                        timeVisible = false;
                    }
                    else if (cdata != null &&
                        cdata.getCopyType() == (int)CopyDefine.COPY_TYPE_SINGLE)
                    {
                        // Single copies remove the HUD down to the jump and attack buttons. This
                        // runs after the gated tool updates, so it overrides their show calls.
                        timeVisible = false;
                        m_battleView.autoFightButton.hide();
                        m_battleView.pauseButton.hide();
                        m_battleView.weaponBuffView.hide();

                        m_battleView.pvpHeadContainer.hide();
                        m_battleView.pveHeadContainer.hide();
                        m_battleView.pvpBasicInfo.hide();
                        m_battleView.toolsBar.hide();

                        //屏蔽掉不同职业的技能
               
                        m_battleView.toolsBar.ToolCall.hide();
                        m_battleView.toolsBar.ToolMagicSkill.hide();
                        m_battleView.toolsBar.ToolDodge.hide();
                        if (m_battleView.toolsBar.ToolBigSkill != null)
                        {
                            m_battleView.toolsBar.ToolBigSkill.hide();
                        }
                        m_battleView.toolsBar.ToolSkill1.hide();
                        m_battleView.toolsBar.ToolSkill2.hide();
                        m_battleView.toolsBar.ToolSkill3.hide();
                        m_battleView.toolsBar.ToolJump.show();
                        m_battleView.toolsBar.ToolAttack.show();

                    }
                    else
                    {
                        m_battleView.pvpBasicInfo.hide();
                        timeVisible = true;
                    }
                }

                if (m_cachedBattleTimeVisible == 1 && timeVisible)
                {
                    // The pause button sits at x 0 when the timer is visible and at x 65 when it
                    // is not.
                    m_battleView.timeView.show();
                    m_battleView.pauseButton.sprite.x = 0;

                    if (m_currentPassProcessor is TimePassConditionProcessor)
                    {
                        // A time pass processor either counts time spent, starting from 0, or
                        // counts down from its remaining time. Both paths go through the same
                        // handlers the processor uses during the battle.
                        if ((m_currentPassProcessor as TimePassConditionProcessor).isNeedCalTimeCost())
                        {
                            onPassConditionTimeCost(0f);
                        }
                        else
                        {
                            onPassConditionTimeLeft((m_currentPassProcessor as TimePassConditionProcessor).getHaveTime(), true);
                        }
                    }
                }
                else
                {
                    m_battleView.timeView.hide();
                    m_battleView.pauseButton.sprite.x = 65;
                }
            }

            // Gold and exp are written again after the view has been reconfigured, so the final
            // display uses the current coin and point values.
            m_battleView.infoView.setGold(m_currentCoin);
            m_battleView.infoView.setExp(m_currentPoint);

            // m_cachedBattleTimeVisible is read above and cleared here, so each value applies to
            // one battle setup only. The end and exit flags are cleared together for the new
            // battle.
            m_cachedBattleTimeVisible = 0;
            m_cachedEndBattle = false;
            m_cachedExitBattle = false;
            m_cachedExitBattleDirectly = false;
            m_cachedGuideEndBattle = false;

            // Any leftover hit camera effect from an earlier battle is deactivated.
            if (null != m_lastHitCameraEffectDummy)
            {
                m_lastHitCameraEffectDummy.gameObject.SetActive(false);
            }

            //伤血处理相关初始化
            BattleNumber.initCacheNumbers();
        }

        /// <summary>
        /// All three tool updates share a gate. The button is hidden when the system is closed or
        /// when the copy sub-type is not a common monster. With a copy config, the button is shown
        /// only if the copy-fight config for that copy type allows the feature. With no copy
        /// config, the button is shown whenever the system is open.
        /// </summary>
        protected void updateCallSkills()
        {
            if (m_battleView.toolsBar.ToolCall == null)
                return;

            if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(kSysID.SYS_ID_BATTLE_CALL))
            {
                m_battleView.toolsBar.ToolCall.hide();
                return;
            }
            
            if (m_currentCopyConfig != null &&
                m_currentCopyConfig.getSubType() != (int)CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON)
            {
                m_battleView.toolsBar.ToolCall.hide();
                return;
            }

            if (m_currentCopyConfig != null)
            {
                //特殊战斗检查
                m_battleView.toolsBar.ToolCall.hide();

                CopyFightConfigData copyFightConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY_FIGHT, m_currentCopyConfig.getCopyType()) as CopyFightConfigData;
                if (copyFightConfig == null || !copyFightConfig.getCanLingShou())
                {
                    return;
                }
            }
            
            m_battleView.toolsBar.ToolCall.show();
            // The base icon is set with an empty sprite name. The per-skill icons are then rebuilt
            // from scratch by clearIcons and addIcon.
            m_battleView.toolsBar.ToolCall.setIcon(getCallSkillIconAtlas(), string.Empty);

            //更新召唤兽技能
            m_battleView.toolsBar.ToolCall.clearIcons();

            // Call-skill IDs with no config are skipped. An empty or null list still reaches
            // updateIcons, leaving the button with no skill icons.
            List<int> llist = AppCC.instance.myPlayerController.getRoleData().getCallSkillList();
            if (llist != null && llist.Count > 0)
            {
                ShouSkillConfigData skillConfig = null;
                for (int i = 0, imax = llist.Count; i < imax; ++i)
                {
                    skillConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.SHOU_SKILL, llist[i]) as ShouSkillConfigData;
                    if (skillConfig == null)
                    {
                        continue;
                    }

                    m_battleView.toolsBar.ToolCall.addIcon(skillConfig.getId(), skillConfig.getIconID());
                }
            }
            m_battleView.toolsBar.ToolCall.updateIcons();
        }

        protected void updateMagicSkills()
        {
            if (m_battleView.toolsBar.ToolMagicSkill == null)
                return;

            if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(kSysID.enmSystemID_MgSkill))
            {
                m_battleView.toolsBar.ToolMagicSkill.hide();
                return;
            }

            if (m_currentCopyConfig != null &&
                m_currentCopyConfig.getSubType() != (int)CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON)
            {
                m_battleView.toolsBar.ToolMagicSkill.hide();
                return;
            }

            if (m_currentCopyConfig != null)
            {
                m_battleView.toolsBar.ToolMagicSkill.hide();

                CopyFightConfigData copyFightConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY_FIGHT, m_currentCopyConfig.getCopyType()) as CopyFightConfigData;
                if (copyFightConfig == null || !copyFightConfig.getCanMagicSkill())
                {
                    return;
                }
            }
            
            m_battleView.toolsBar.ToolMagicSkill.show();
            int tSlotID = AppCC.instance.myPlayerController.getRoleData().getEquipMagicSkillSlotID();
            // The magic-skill icon's sprite name is the equipped slot ID as text, so slot 2 gives
            // "2".
            m_battleView.toolsBar.ToolMagicSkill.setIcon(getMagicSkillIconAtlas(), tSlotID.ToString());
        }

        protected void updateDodge()
        {
            if (m_battleView.toolsBar.ToolDodge == null)
                return;

            if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(kSysID.enmSystemID_OpDodge))
            {
                m_battleView.toolsBar.ToolDodge.hide();
                return;
            }

            if (m_currentCopyConfig != null &&
                m_currentCopyConfig.getSubType() != (int)CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON)
            {
                m_battleView.toolsBar.ToolDodge.hide();
                return;
            }

            if (m_currentCopyConfig != null)
            {
                m_battleView.toolsBar.ToolDodge.hide();

                CopyFightConfigData copyFightConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY_FIGHT, m_currentCopyConfig.getCopyType()) as CopyFightConfigData;
                if (copyFightConfig == null || !copyFightConfig.getCanDodge())
                {
                    return;
                }
            }

            // Dodge has no icon to set. Passing the gate only shows the button.
            m_battleView.toolsBar.ToolDodge.show();
        }

        protected void updateTeamMemberView()
        {
            // Slots are cleared first, so teammates who have left do not keep stale entries.
            m_battleView.teamView.clearDatas();

            List<com.bridano.v2.copy.TeamMemberInfo> memberList = ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberList();
            if (memberList != null)
            {
                IPlayer member = null;
                // The local player is skipped and the captain always takes slot 0. If the local
                // player is captain, teammates fill slots from 0. Otherwise they fill from 1. For
                // example, a non-captain local player in a team of three gets the captain in slot
                // 0 and the other member in slot 1.
                int realIndex = ApplicationControllerCenter.getInstance().teamController.isMeCaptain() ? 0 : 1;
                for (int i = 0, imax = memberList.Count; i < imax; ++i)
                {
                    if (memberList[i].charid == GameCommonInfo.MY_UID)
                    {
                        continue;
                    }

                    // A teammate not yet present in the battle is passed with null role data, so
                    // the slot shows team info only.
                    member = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(memberList[i].charid);

                    if (memberList[i].isCaptain)
                    {
                        m_battleView.teamView.setMemberInfoAt(0, memberList[i], member != null ? member.getRoleData() : null);
                    }
                    else
                    {
                        m_battleView.teamView.setMemberInfoAt(realIndex, memberList[i], member != null ? member.getRoleData() : null);
                        realIndex++;
                    }
                }
            }
        }        
    }
}
