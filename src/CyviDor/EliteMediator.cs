/*
 * Runs the elite floor window and its scene, using PureMVC notifications. TRY_ENTER_ELITE_SCENE
 * collects the floor's bag configs into m_list and, if the level check passes, asks for the entry
 * copy. Once that scene initialises, it sends DO_INIT_ELITE_COPY with its EliteScene, and the
 * monsters are positioned and created. TRY_ENTER_REAL_ELITE_COPY hides the window and starts the
 * fight. TRY_EXIT_REAL_ELITE_COPY tears the fight down and restores the scene through a trigger
 * callback. PROCESS_END_ELITE_COPY or the close button leaves through goBack. Index i in m_list is
 * matched to monster slot i of the scene throughout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using PureMVC.Interfaces;

using com.bridano.v2.character;

namespace CyviDor
{
    public class EliteMediator : BaseNavigationApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private EilteView m_view = null;
        /// <summary>
        /// Holds the bag configs of the current floor in floor copy list order. Position i is
        /// paired with scene monster slot i.
        /// </summary>
        private List<CopyBagConfigData> m_list = new List<CopyBagConfigData>();
        private EliteFloorConfigData m_floorConfig = null;
        /// <summary>
        /// Set by DO_INIT_ELITE_COPY and dropped by doClearEliteCopy and window destruction.
        /// </summary>
        private EliteScene m_scene = null;
        /// <summary>
        /// Set just before the window hides to start a fight, and read once by doHideWindowInner.
        /// </summary>
        private bool m_hideForEnterCopy = false;

        public EliteMediator()
            : base("ELITE_MEDIATOR", "ElitePF", UIWidget.Pivot.Center, -1, 0, 0, true, false)
        {
            
        }

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<EilteView>();
            m_view.setSceneScript(m_scene);
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("TRY_ENTER_ELITE_SCENE");
            listInnerNotifies.Add("DO_INIT_ELITE_COPY");
            listInnerNotifies.Add("TRY_ENTER_REAL_ELITE_COPY");
            listInnerNotifies.Add("TRY_EXIT_REAL_ELITE_COPY");
            listInnerNotifies.Add("PROCESS_END_ELITE_COPY");
            listInnerNotifies.Add("ADD_ELITE_BOSS");
            listInnerNotifies.Add("REMOVE_ELITE_BOSS");

            listInnerNotifies.Add("ELITE_COPY_NOTI");
            listInnerNotifies.Add("DAY_LIMIT_NOTI");
        }

        private int compare(CopyBagConfigData configx, CopyBagConfigData configy)
        {
            // Orders bag configs by ascending id.
            return UtilityFunction.compareInt(configx.getId(), configy.getId());
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("TRY_ENTER_ELITE_SCENE"))
            {
                // The body must be a boxed int floor id.
                int data = (int)notification.Body;
                m_floorConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigType.EliteFloorConfig, data) as EliteFloorConfigData;
                // If the battle is already in this floor's entry copy, nothing is rebuilt or
                // re-entered.
                if (m_floorConfig.getClientEnterCopyID() == ApplicationControllerCenter.getInstance().battleApplicationController().getCurrentCopyId())
                {
                    return;
                }

                m_list.Clear();
                int id = 0;
                CopyConfigData configCopy = null;
                CopyBagConfigData configBag = null;
                // Keeps only bags of type 5 whose elite spot equals the floor id. m_list is
                // cleared first, so it always describes a single floor.
                for (int i = 0, max = m_floorConfig.getCopyList().Count;i < max; ++ i)
                {
                    id = m_floorConfig.getCopyList()[i];
                    configCopy = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigType.CopyConfig, id) as CopyConfigData;
                    configBag = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigType.CopyBagConfig, configCopy.getCopyBag()) as CopyBagConfigData;
                    if (configBag.getBagType() != 5)
                    {
                        continue;
                    }

                    if (configBag.getEliteSpot() == data)
                    {
                        m_list.Add(configBag);
                    }
                }
                
                // The first kept bag's first copy sets the required level. For example, a level 20
                // player and an open level of 25 stop here without entering.
                CopyBagConfigData configFirstBag = m_list[0];
                CopyConfigData configFirst = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigType.CopyConfig, configFirstBag.getFirstCopyID()) as CopyConfigData;
                int level = AppCC.instance.myPlayerController.getRoleData().getLevel();
                if (level < configFirst.getOpenLevel())
                {
                    return;
                }
                
                // Entering the copy loads its scene, whose EliteScene.onInit later sends
                // DO_INIT_ELITE_COPY back here.
                SendNotification("ENTER_SINGLE_COPY_DO", m_floorConfig.getClientEnterCopyID());
            }
            else if (notification.Name.Equals("ELITE_COPY_NOTI"))
            {
                // Update notifications are ignored while the window is hidden, for example during
                // a fight.
                if (!isWindowVisibled())
                {
                    return;
                }

                // Monster positions are recomputed, then the existing monster players are reset
                // and shown.
                updateEliteSceneState(false);
                updateEliteMonsterStates(false, true);
                m_view.updateDetails();
            }
            else if (notification.Name.Equals("DAY_LIMIT_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.setLimitInfo();
            }
            else if (notification.Name.Equals("REMOVE_ELITE_BOSS"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                // The body must be a boxed int copy id. Removal happens only when that id is
                // currently listed.
                int cpid = (int)notification.Body;
                if (!m_view.m_fightCopyList.Contains(cpid))
                {
                    return;
                }

                m_view.m_fightCopyList.Remove(cpid);
                m_view.removeBossItem(cpid);
            }
            else if (notification.Name.Equals("ADD_ELITE_BOSS"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                int cpid = (int)notification.Body;
                if (m_view.m_fightCopyList.Contains(cpid))
                {
                    return;
                }

                CopyConfigData configC = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigType.CopyConfig, cpid) as CopyConfigData;
                // A copy is added only if its bag state is nonzero. For states 1 and 2 it must
                // also still have runs left, so total 3 with done 3 skips it. Other nonzero states
                // add without a count check.
                int state = AppCC.instance.copyController.getEliteCopyBagState(configC.getCopyBag());
                if (state == 0)
                {
                    return;
                }
                if (state == 2 || state == 1)
                {
                    int totle = AppCC.instance.copyApplicationController().getEliteTotleCout(cpid);
                    int done = AppCC.instance.copyApplicationController().getEliteDoneCout(cpid);
                    if (done >= totle)
                    {
                        return;
                    }
                }

                m_view.m_fightCopyList.Add(cpid);
                m_view.addBossItem(cpid);
            }
            else if (notification.Name.Equals("DO_INIT_ELITE_COPY"))
            {
                // m_scene is stored first because both update calls dereference it.
                m_scene = notification.Body as EliteScene;
                flagCityState();
                updateEliteSceneState(true);
                updateEliteMonsterStates(true, true);
            }
            else if (notification.Name.Equals("TRY_ENTER_REAL_ELITE_COPY"))
            {
                // The flag is set before hiding, so doHideWindowInner starts the fight once the
                // window is down.
                m_hideForEnterCopy = true;
                hideWindow(false);
            }
            else if(notification.Name.Equals("TRY_EXIT_REAL_ELITE_COPY"))
            {
                doExitEliteCopy();
            }
            else if(notification.Name.Equals("PROCESS_END_ELITE_COPY"))
            {
                goBack();
            }
        }

        protected void flagCityState()
        {
            // The IN_CITY global state is true outside a fight. flagCopyState below clears it.
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IN_CITY, true);
        }

        protected void flagCopyState()
        {
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IN_CITY, false);
        }

        /// <summary>
        /// For each bag in m_list, the monster goes to its open position when the bag state is 1 or
        /// 2 with done below total, and to its close position otherwise. For example, total 5 with
        /// done 3 is open. On first entry the marker transforms move and each bag's first copy id
        /// is registered against slot i. Later calls move the created players instead.
        /// </summary>
        protected void updateEliteSceneState(bool firstEnter)
        {
            bool val = false;
            int total = 0;
            int done = 0;
            int state = 0;
            for (int i = 0, max = m_list.Count; i < max; ++ i)
            {
                val = false;
                state = AppCC.instance.copyController.getEliteCopyBagState(m_list[i].getId());
                if (state == 0)
                {
                }
                else if (state == 2 || state == 1)
                {
                    total = AppCC.instance.copyApplicationController().getEliteTotleCout(m_list[i].getId());
                    done = AppCC.instance.copyApplicationController().getEliteDoneCout(m_list[i].getId());
                    if(done >= total)
                    {
                        val = false;
                    }
                    else
                    {
                        val = true;
                    }
                }

                if (val)
                {
                    m_scene.moveMonterToOpenBorn(i, firstEnter);
                }
                else
                {
                    m_scene.moveMonterToCloseBorn(i, firstEnter);
                }

                if (firstEnter)
                {
                    m_scene.addMonsterCopy(i, m_list[i].getFirstCopyID());
                }
            }
        }

        /// <summary>
        /// On first entry, a player is created from each scene monster object, and its face and
        /// rotation are recorded in the scene. Later calls reset the existing players to full HP
        /// and MP with SP 0, take them out of battle and AI, and then show them (restoring facing)
        /// or hide them.
        /// </summary>
        protected void updateEliteMonsterStates(bool firstEnter, bool showOrHide)
        {
            IPlayer player = null;
            if (firstEnter)
            {
                SceneConfigEnums.RoleFace face = SceneConfigEnums.RoleFace.Right;
                Vector3 rotation = Vector3.zero;
                CopyConfigData config = null;
                for (int i = 0, max = m_scene.monsters.Count; i < max; ++i)
                {
                    player = ApplicationControllerCenter.getInstance().playerApplicationController().createMonsterWithGameobject(m_scene.monsters[i].gameObject);
                    if (player == null)
                    {
                        continue;
                    }

					config = null;
        			// Relies on m_list having an entry for every scene monster index.
        			if (m_list[i] != null)
        			{  
						config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigType.CopyConfig, m_list[i].getFirstCopyID()) as CopyConfigData;
        			}
        			
                    if (config == null)
                    {
                        // Falls back to the battle's current copy config when the bag gives no
                        // copy config.
                        config = ApplicationControllerCenter.getInstance().battleApplicationController().getCurrentCopyConfig() as CopyConfigData;
                    }
                    
                    STerrainItemProcessor.initMonsterBattleInfo(player, m_scene.monsters[i], config, 0, null);
                    player.getFighter().getPlayerDataMediator().setCurrentCopyConfig(config);

                    player.setInitPosition3(m_scene.monsters[i].transform.position, false, false);
                    
                    m_scene.addMonsterPlayer(i, player);
                    // A positive scale x stores the enum value 1, and anything else stores 0. This
                    // records the facing the prefab was built with.
                    face = (SceneConfigEnums.RoleFace)(player.getVisualObject().transform.localScale.x > 0 ? 1 : 0);
                    m_scene.setMonsterFace(i, face);

                    rotation = player.getVisualObject().transform.localEulerAngles;
                    m_scene.setMonsterRotation(i, rotation);

                    // Monsters idle in group 0 until doEnterEliteCopy restores their original
                    // group for a fight.
                    player.getRoleData().groupID = 0;
                    ApplicationControllerCenter.getInstance().timerController.addPlayer(player);
                }
            }
            else
            {
                for (int i = 0, max = m_scene.monsterPlayers.Count; i < max; ++i)
                {
                    player = m_scene.monsterPlayers[i];
                    if (player == null)
                    {
                        continue;
                    }

                    // Each monster leaves the battle and loses its AI before its stats are
                    // refilled, so it stays idle in the scene.
                    ApplicationControllerCenter.getInstance().battleApplicationController().removePlayerByID(player.getRoleData().uniqueID);
                    ApplicationControllerCenter.getInstance().aiApplicationController().destroyAI(player.getFighter());

                    player.getRoleData().setCurrentHP(player.getRoleData().getHP());
                    // saveLastHP runs after HP is set to its maximum, so the saved value is the
                    // full HP.
                    player.getRoleData().saveLastHP();

                    player.getRoleData().setCurrentMP(player.getRoleData().getMP());
                    player.getRoleData().setCurrentSP(0);

                    player.getFighter().resetStates();
                    player.getFighter().reset();

                    if (showOrHide)
                    {
                        player.show();
                        updateMonsterPlayerState(player, m_scene.getMonsterFace(i), m_scene.getMonsterRotation(i));
                    }
                    else
                    {
                        player.hide();
                    }
                }
            }
        }

        /// <summary>
        /// Right, Up and Down map to their turns. Any other face, Left included, turns left.
        /// </summary>
        protected void updateMonsterPlayerState(IPlayer monster, SceneConfigEnums.RoleFace monsterFace, Vector3 monsterRotation)
        {
            if (monsterFace == SceneConfigEnums.RoleFace.Right)
            {
                monster.turnRight();
            }
            else if (monsterFace == SceneConfigEnums.RoleFace.Up)
            {
                monster.turnUp();
            }
            else if (monsterFace == SceneConfigEnums.RoleFace.Down)
            {
                monster.turnDown();
            }
            else
            {
                monster.turnLeft();
            }

            // A zero rotation is skipped, so the turn call's own orientation stays.
            if (!UtilityFunction.isVector3Zero(monsterRotation))
            {
                monster.getVisualObject().transform.localEulerAngles = monsterRotation;
            }

            monster.getRoleData().groupID = 0;
            monster.playBehavior(1, true);
            ApplicationControllerCenter.getInstance().timerController.addPlayer(monster);
        }

        /// <summary>
        /// Refills the local player's HP and MP, zeroes SP, and places the player at the scene's
        /// player spawn facing right. The player is then added back to the battle.
        /// </summary>
        protected void updatePlayerStates()
        {
            IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();

            player.getRoleData().setCurrentHP(player.getRoleData().getHP());
            player.getRoleData().saveLastHP();

            player.getRoleData().setCurrentMP(player.getRoleData().getMP());
            player.getRoleData().setCurrentSP(0);

            player.updateBattleStatus(0);

            player.getFighter().reset();
            player.getFighter().turnRight();

            player.setPosition3Directly(m_scene.playerBorn.position, 0, true);
            ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(player, false);
        }

        /// <summary>
        /// Maps each entry copy id to a monster slot through the scene, skipping ids with no slot
        /// (-1). For example, ids [1001, 1003] mapped to slots 0 and 2 make monsters 0 and 2 fight
        /// with AI and original groups, while monster 1 is hidden. Trigger 9 at the start point
        /// then calls onFightStart.
        /// </summary>
        protected void doEnterEliteCopy()
        {
            flagCopyState();
            List<int> enterList = new List<int>();
            List<int> tempList = ApplicationControllerCenter.getInstance().copyApplicationController().getEliteEnterCopyList(m_floorConfig.getClientEnterCopyID());
            int monsterIdx = 0;
            int count = tempList.Count;
            for (int i = 0; i < count; ++i)
            {
                monsterIdx = m_scene.getCopyMonsterIndex(tempList[i]);
                if (monsterIdx < 0)
                {
                    continue;
                }
                enterList.Add(monsterIdx);
            }

            IPlayer temp = null;
            count = m_scene.monsterPlayers.Count;
            for (int i = 0; i < count; ++i)
            {
                temp = m_scene.monsterPlayers[i];
                if (temp == null)
                {
                    continue;
                }

                if (enterList.Contains(i))
                {
                    temp.getRoleData().groupID = temp.getOriginalGroupID();
                    ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(temp, false);
                    ApplicationControllerCenter.getInstance().aiApplicationController().createAI(temp.getFighter());
                }
                else
                {
                    temp.hide();
                }
            }

            TriggerManager.instance.startTrigger(9, m_scene.fightStartTrigger, onFightStart);
        }

        protected void onFightStart(SceneTriggerPoint point, object param)
        {
            sendNotification("ACTIVE_DYNAMIC_KILL_PASS", null);
            sendNotification("START_BATTLE_TWEEN_NOW", null);
        }

        /// <summary>
        /// Monsters are reset and hidden before all battle players are destroyed and the battle
        /// exits. The stop trigger then leads to onFightEnd, which shows the monsters again.
        /// </summary>
        protected void doExitEliteCopy()
        {
            updateEliteMonsterStates(false, false);
            
            sendNotification("DEACTIVE_DYNAMIC_KILL_PASS", null);
            sendNotification("CLEAR_DYNAMIC_KILL_TARGETS", null);

            ApplicationControllerCenter.getInstance().battleApplicationController().destroyAllPlayers();
            ApplicationControllerCenter.getInstance().battleApplicationController().exitBattle(false);
            
            TriggerManager.instance.startTrigger(9, m_scene.fightStopTrigger, onFightEnd);

            ApplicationControllerCenter.getInstance().audioApplicationController().stopBGM(AudioPlayer.StopMode.Immediate);//更换背景音乐
            ApplicationControllerCenter.getInstance().audioApplicationController().playBGMCurrent(AudioPlayer.StartMode.Immediate);

            // Host AI is switched off before the battle visuals are reset.
            ApplicationControllerCenter.getInstance().aiApplicationController().switchHostAI(false);
            sendNotification("STOP_BATTLE_TWEEN_NOW", null);
            sendNotification("RESET_BATTLE_VISUAL", null);
        }

        /// <summary>
        /// Runs after the stop trigger. It returns to the city state, removes summons, restores the
        /// player, moves monsters by their updated bag state, shows them with their recorded
        /// facing, and reshows the window.
        /// </summary>
        protected void onFightEnd(SceneTriggerPoint point, object param)
        {
            flagCityState();

            ApplicationControllerCenter.getInstance().battleApplicationController().killAndRemoveAllSummons(true);

            updatePlayerStates();
            updateEliteSceneState(false);

            IPlayer player = null;
            for (int i = 0, max = m_scene.monsterPlayers.Count; i < max; ++i)
            {
                player = m_scene.monsterPlayers[i];
                if (player == null)
                {
                    continue;
                }

                player.show();
                updateMonsterPlayerState(player, m_scene.getMonsterFace(i), m_scene.getMonsterRotation(i));
            }

            showWindow(false);
        }
        
        /// <summary>
        /// Destroys every monster player and clears the scene's list before the scene reference is
        /// dropped. After this, any handler that reads m_scene needs a new DO_INIT_ELITE_COPY
        /// first.
        /// </summary>
        protected void doClearEliteCopy()
        {
            flagCopyState();

            m_hideForEnterCopy = false;
            IPlayer m_player = null;
            for (int i = 0, max = m_scene.monsterPlayers.Count; i < max; ++i)
            {
                m_player = m_scene.monsterPlayers[i];
                if (m_player == null)
                {
                    continue;
                }
                ApplicationControllerCenter.getInstance().timerController.removePlayer(m_player);
                ApplicationControllerCenter.getInstance().battleApplicationController().removePlayerByID(m_player.getRoleData().uniqueID);
                ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(m_player);
            }
            m_scene.monsterPlayers.Clear();
            m_scene = null;
        }
        
        protected override void doPrepareWindow()
        {
            m_hideForEnterCopy = false;
            m_view.reset();
            // The title comes from the floor config found by the floor's entry copy id.
            EliteFloorConfigData config = ConfigDataManagerCenter.getConfig(m_floorConfig.getClientEnterCopyID());
            m_view.m_titleTxt.text = config.getName();
        }

        protected override void doShowWindowInner()
        {
            initData();
        }

        protected override void doHideWindowInner()
        {
            // The flag is cleared before entering, so a later plain hide does not start another
            // fight.
            if (m_hideForEnterCopy)
            {
                m_hideForEnterCopy = false;
                doEnterEliteCopy();
            }
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // Drops the view, scene and floor references and empties m_list, so a new
            // TRY_ENTER_ELITE_SCENE must rebuild them.
            m_view = null;
            m_scene = null;
            m_floorConfig = null;
            m_list.Clear();
        }

        protected void initData()
        {
            m_view.setBossList(m_list, m_floorConfig.getClientEnterCopyID());
            m_view.updateDetails();

            m_view.setLimitInfo();
        }

        protected override void addEvent()
        {
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }

        /// <summary>
        /// Clears the scene first, then reports leaving the entry copy. It then moves to the island
        /// bag of the first bag in m_list, which must not be empty here.
        /// </summary>
        protected void goBack()
        {
            doClearEliteCopy();
            sendNotification("EXIT_BATTLE_COPY_NOTI", m_floorConfig.getClientEnterCopyID());
            CopyBagConfigData configBag = m_list[0];
            SendNotification("ENTER_ISLAND_BAG", configBag.getIsLandBag());
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_btnClose))
            {
                goBack();
            }
        }
        
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
    }
}
