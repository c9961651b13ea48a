/*
 * Mediates a score-match battle screen. It registers four battle notifications, routes each to the
 * view, and fills both side headers and the own team's member slots. doInitUIs caches the view
 * component and doDestroyWindowInner clears it. Every handler returns early while the view is
 * null, and all but the prepare-data handler also return while the window is hidden, so prepared
 * data can fill the view before it shows. Each member head icon carries its role's char id as a
 * parameter. onPlayerIsDead and onUpdateRoleData compare that id with a role's uniqueID to find
 * the slot to gray out or whose HP bar to update.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

using com.bridano.v2.gang;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
    /// <summary>
    /// (当前) 战斗界面必须实现的界面
    /// </summary>
    public class PKScoreBattleMediator: BaseNavigationApplicationViewMediator
    {
        /// <summary>
        /// Null until doInitUIs runs, and null again after the window is destroyed.
        /// </summary>
        private PKScoreBattleView m_view;

        public PKScoreBattleMediator(): base("PK_SCORE_BATTLE_MEDIATOR",
            "PKScoreBattlePF",
            UIWidget.Pivot.Center,
            -1,
            0,
            0,
            true,
            false)
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            base.doInitUIs(view);
            m_view = view.GetComponent<PKScoreBattleView>();


        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            base.listNotificationInterestsInner(listInnerNotifies);

            listInnerNotifies.Add("BATTLE_TIME_LEFT_COUNT_DOWN");
            listInnerNotifies.Add("BATTLE_PLAYER_IS_DEAD");
            listInnerNotifies.Add("BATTLE_PREPARE_DATA");
            listInnerNotifies.Add("BATTLE_ROLE_DATA_UPDATE");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            base.handleNotificationInner(notification);

            string name = notification.Name;

            if (name.Equals("BATTLE_TIME_LEFT_COUNT_DOWN"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }

                if (m_view == null)
                {
                    return;
                }

                // The body is unboxed as an int, so any other body type throws; the value goes to
                // the time view unchanged.
                int passSecs = (int)notification.Body;
                if (m_view.timeView != null)
                {
                    m_view.timeView.setTime(passSecs);
                }
            }
            else if (name.Equals("BATTLE_PLAYER_IS_DEAD"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                if (m_view == null)
                {
                    return;
                }

                onPlayerIsDead(notification.Body as IPlayer);
            }
            else if (name.Equals("BATTLE_PREPARE_DATA"))
            {
                if (m_view == null)
                {
                    return;
                }

                doPrepareData(notification.Body as CopyConfigData);
            }
            else if (name.Equals("BATTLE_ROLE_DATA_UPDATE"))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }

                if (m_view == null)
                {
                    return;
                }
                onUpdateRoleData(notification.Body as RoleData);
            }
        }

        protected override void doShowWindowInner()
        {
            base.doShowWindowInner();

            //主界面显示完之后才允许隐藏loading
            sendNotification("LOADING_LOCAL_DATA_PREPARE_END");
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            m_view = null;
        }

        protected void onPlayerIsDead(IPlayer player)
        {
            // Slots without a parameter (blank or unresolved) are skipped, and only the first
            // matching slot is grayed.
            int length = m_view.memberHeadIcons.Count;
            for (int i = 0; i < length; ++i)
            {
                if (m_view.memberHeadIcons[i].getParam() == null)
                {
                    continue;
                }
                if ((int)m_view.memberHeadIcons[i].getParam() == player.getRoleData().uniqueID)
                {
                    UIUtility.grayColorUISprite(m_view.memberHeadIcons[i]);
                    break;
                }
            }
        }

        /// <summary>
        /// The HP bar at the matched icon's index is set from current HP, zero and the role's max
        /// HP. Its last flag is false here but true in doPrepareData.
        /// </summary>
        protected void onUpdateRoleData(RoleData roleData)
        {
            int length = m_view.memberHeadIcons.Count;
            for (int i = 0; i < length; ++i)
            {
                if (m_view.memberHeadIcons[i].getParam() == null)
                {
                    continue;
                }
                if ((int)m_view.memberHeadIcons[i].getParam() == roleData.uniqueID)
                {
					m_view.memberHPBars[i].setValue( (int)roleData.getCurrentHP(), 0, roleData.getHP(), false);
                    break;
                }
            }
        }

        protected void doPrepareData(CopyConfigData copyConfig)
        {
            //这个战队不存在 || config error
            if (copyConfig == null)
            {
                return;
            }

            // Both sides are blanked first, so a missing band, score info or opponent leaves empty
            // fields instead of earlier values.
            m_view.leftNameLabel.clearText();
            m_view.leftPowerLabel.text = string.Empty;
            m_view.leftLevelSpt.spriteName = string.Empty;

            m_view.rightNameLabel.clearText();
            m_view.rightPowerLabel.text = string.Empty;
            m_view.rightLevelSpt.spriteName = string.Empty;

            ClientGangDetailInfo myBand = ApplicationControllerCenter.getInstance().gangController.getMyBandInfo();
            if (myBand != null)
            {
                // The left name is the own band's gang name passed with its gang id through the
                // merge-name helper.
                m_view.leftNameLabel.setText(ConfigDataManagerCenter.getServerMergeGangName(myBand.general_info.gang_name, myBand.general_info.gang_id));
            }

            ClientPKScorePlayerInfo myPkScoreInfo = PkMatchProxy.getMyPKScoreInfoHelper();
            if (myPkScoreInfo != null)
            {
                //show score level
                PkScoreLvConfigData pkScoreLvConfigData = ConfigDataManagerCenter.getPkScoreLvConfig(myPkScoreInfo.score);
                // The own level sprite name combines "small_" with the id of the level config
                // chosen by score.
                m_view.leftLevelSpt.spriteName = StringUtils.combine("small_", pkScoreLvConfigData.getId());
            }

            int cTotalPower = 0;
            int cHPLevel = 0;
            // The sign of this global value picks the opponent. A negative value is an NPC band
            // whose config id is its negation, so -12 reads entry 12 of table 268. Zero or a
            // positive value is passed to the fight-info helper.
            int npcRoleTop = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.PK_SCORE_TARGET_BAND_ID);

            if (npcRoleTop < 0)
            {
                PkScoreBandNpcConfigData pkScoreBandNpcConfigData = ConfigDataManagerCenter.getInstance().getData(268, -npcRoleTop) as PkScoreBandNpcConfigData;
                if (pkScoreBandNpcConfigData != null)
                {
                    m_view.rightNameLabel.setText(pkScoreBandNpcConfigData.getName());

                    SimulateNPCConfigData simulateNPCConfigData = null;
                    int npcCount = pkScoreBandNpcConfigData.getNpcList().Count;                 
                    for (int i = 0; i < npcCount; ++i )
                    {
                        // Each NPC id is looked up in table 267 and its power is summed; ids with
                        // no config add nothing.
                        simulateNPCConfigData = ConfigDataManagerCenter.getInstance().getData(267, pkScoreBandNpcConfigData.getNpcList()[i]) as SimulateNPCConfigData;
                        if(simulateNPCConfigData!=null)
                        {
                            cTotalPower += simulateNPCConfigData.getPkPower();
                        }
                    }

                    //show score level
                    cHPLevel = pkScoreBandNpcConfigData.getLevel();
                }

            }
            else
            {
                ClientPKScorePlayerInfo pkScorePlayer = PkMatchProxy.getPkScoreFightInfoHelper(npcRoleTop);
                if (pkScorePlayer!=null)
                {
                    m_view.rightNameLabel.setText(pkScorePlayer.name);

                    int roleCount = pkScorePlayer.roles.Count;                   
                    for (int i = 0; i < roleCount; ++i)
                    {
                        cTotalPower += pkScorePlayer.roles[i].pkpower;
                    }
                    
                    //show score level
                    PkScoreLvConfigData pkScoreLvConfigData = ConfigDataManagerCenter.getPkScoreLvConfig(pkScorePlayer.score);
                    cHPLevel = pkScoreLvConfigData.getId();
                }
            }
            // With no opponent data found, power shows 0 and the level sprite is built from 0.
            m_view.rightPowerLabel.text=cTotalPower.ToString();
            m_view.rightLevelSpt.spriteName = StringUtils.combine("small_",cHPLevel);

            int cMyTeamPowerTotal = 0;
            ClientPKScorePlayerInfo myScoreInfo = PkMatchProxy.getMyPKScoreInfoHelper();
            int length = m_view.memberHeadIcons.Count;
            IPlayer player1 = null;
            // Slot i shows own role i. Slots past the role count, or all slots when score info is
            // missing, are blanked and hidden. Each parameter is first reset to null so an earlier
            // id never matches a later notification.
            for (var i = 0; i < length; ++i )
            {
                m_view.memberHeadIcons[i].setParam(null);
                if (myScoreInfo == null || i >= myScoreInfo.roles.Count)
                {
                    m_view.memberHeadIcons[i].spriteName = string.Empty;
                    m_view.memberHeadIcons[i].hide();
                    m_view.memberHPBars[i].hide();
                    m_view.memberNames[i].clearText();
                    m_view.memberNames[i].hide();
                    continue;
                }
                else
                {
                    cMyTeamPowerTotal += myScoreInfo.roles[i].pkpower;
                    // A role whose player is not in the battle is blanked like an empty slot, but
                    // its power was already added to the left total.
                    player1 = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(myScoreInfo.roles[i].charid);
                    if(player1!=null)
                    {
                        m_view.memberHeadIcons[i].spriteName = StringUtils.combine("CareerHead", player1.getRoleData().getCareer());
                        m_view.memberHeadIcons[i].show();
                        // The head is grayed or recovered to match the fighter's current alive
                        // state.
                        if(player1.getFighter().isAlive() == false)
                        {
                            UIUtility.grayColorUISprite(m_view.memberHeadIcons[i]);
                        }
                        else
                        {
                            UIUtility.recoverColorUISprite(m_view.memberHeadIcons[i]);
                        }
                        // The parameter is set only once the player resolves, so only shown slots
                        // answer dead and update notifications.
                        m_view.memberHeadIcons[i].setParam(myScoreInfo.roles[i].charid);

                        m_view.memberHPBars[i].show();
                        m_view.memberHPBars[i].setValue( (int)player1.getRoleData().getCurrentHP(), 0, player1.getRoleData().getHP(), true);
                        m_view.memberNames[i].setText(player1.getRoleData().getName());
                        m_view.memberNames[i].show();
                    }
                    else
                    {
                        m_view.memberHeadIcons[i].spriteName = string.Empty;
                        m_view.memberHeadIcons[i].hide();
                        m_view.memberHPBars[i].hide();
                        m_view.memberNames[i].clearText();
                        m_view.memberNames[i].hide();
                    }
                }
            }
            // The left power is the sum of pkpower over all own roles, including ones not found in
            // the battle.
            m_view.leftPowerLabel.text = cMyTeamPowerTotal.ToString();
            
        }
    }
}
