/*
 * Sets up the battle screen's mediator: it keeps shared battle state in fields, loads skill-icon
 * atlases on demand, wires the battle view when its UI is created, and lists the notifications it
 * handles. The constructor resets the challenge fields, allocates the drop caches and registers
 * the mediator with the battle application controller, so controller events can arrive before any
 * view exists. doInitUIs runs once the view object is available; it hooks view callbacks, computes
 * screen positions for locate icons, and either hides the main container or, in editor mode,
 * prepares a PVE battle directly. The three atlas getters are static and share their cache across
 * every instance.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.copy;

namespace CyviDor
{
    public partial class BattleMediator : BaseNavigationApplicationViewMediator, IUITweenWrapperEventListener,
        IPromptEventListener, 
        IBattleApplicationControllerEventListener,
        IDayCopyPassConditionProcessorEventListener, IRandomMonsterPassConditionProcessorEventListener,
        ISecretPassConditionProcessorEventListener, ITimePassConditionProcessorEventListener, ITowerPassConditionProcessorEventListener,
	    IUIButtonWrapperEventListener, IUIToggleButtonWrapperEventListener, IGlobalTimerEventListener
    {
		/// <summary>
		/// Static flag shared by all instances, set to true in doInitUIs once a view has been
		/// initialized.
		/// </summary>
		public static bool exist = false;

        /// <summary>
        /// Hides the base class NAME with the same string the constructor passes to the base, so
        /// lookups by either name agree.
        /// </summary>
        public new const string NAME = "BATTLE_MEDIATOR";

        /// <summary>
        /// Static caches filled by the matching getters below; a null value means not loaded yet or
        /// the last load failed, and in both cases the next getter call tries to load again.
        /// </summary>
        public static UIAtlas skillIconAtlas;
        public static UIAtlas callSkillIconAtlas;
        public static UIAtlas magicSkillIconAtlas;

        public const string SECRET_BOSS_SHOW_START = "secret_bss";
        public const string SECRET_BOSS_SHOW_END = "secret_bse";

        private BattleView m_battleView;

        private const int MAX_DROP_CLIPS = 4;

        // 战斗信息的延时刷新数据
        private int m_cachedBattleTimeVisible = 0;
        // 是否加载本地数据
        private bool m_cachedPrepareLocalData = false;
        private bool m_cachedEndBattle = false;
        private bool m_cachedExitBattle = false;
        private bool m_cachedExitBattleDirectly = false;
        private bool m_cachedGuideEndBattle = false;

        /// <summary>
        /// Starts at -1 and is reset to -1 by the constructor; the two player and band fields below
        /// start at 0.
        /// </summary>
        private int m_nChallengeType = -1;
        private List<int> m_nChallengePlayers = new List<int>();
        private List<int> m_nChallengePlayersReceived = new List<int>();

        private int m_nChallengePlayer = 0;
        private int m_nChallengeBand = 0;

        private CopyConfigData m_currentCopyConfig;
        // 当前战斗通关处理器
        private ICopyGatePassConditionProcessor m_currentPassProcessor;
        private MessageCopyEndNoti m_currentCopyEndNoti;
        private CopyPartConfigData m_currentCopyPart;

        /// <summary>
        /// The three drop dictionaries start null here but are allocated in the constructor, so
        /// they are non-null on every constructed instance.
        /// </summary>
        private Dictionary<BattleDropItem.DropType, List<GameObject>> m_dropCache = null;
        private Dictionary<BattleDropItem.DropType, List<GameObject>> m_dropTrailCache = null;
        private Dictionary<BattleDropItem.DropType, List<GameObject>> m_dropGainCache = null;
        private List<IBattleDropClip> m_dropClips = new List<IBattleDropClip>();
        private List<IBattleDropClip> m_dropClipRemoves = new List<IBattleDropClip>();
        private List<BattleDropItem> m_dropItems = new List<BattleDropItem>();

        private List<GameObject> m_freeSecretKillEffects = new List<GameObject>();
        private List<GameObject> m_busySecretKillEffects = new List<GameObject>();

        private BattleMediator.BattleUIState m_uiState = BattleUIState.None;

        private Animation m_currenAnimation = null;
        private float m_animationEndDelay = 0f;

        private int m_currentCoin;
        private int m_currentPoint;

        private IPlayer m_myPlayer;
        private List<AddPlayerVO> m_cachedPkPlayers;

        private IVirtualKeyEventListener m_keyListener;

        private bool m_dropClipUpdating = false;
        private bool m_listening = false;

        private int m_tempHP;
        private int m_tempMP;
        private int m_tempSP;

        private EventDelegate.Callback m_bigSkillModeCallback;
        private bool m_bossBattle = false;
        private GameObject m_bigSkillCameraEffectDummy = null;
        private GameObject m_lastHitCameraEffectDummy = null;
        private GameObject m_angryStateCameraEffectDummy = null;
        private bool m_refreshStarState = false;
        private List<KeyValueVO> m_starConditions = null;
        private bool m_cachedAutoFightState = false;

        private bool m_loadTimeout = false;

        private int m_expeditionFinalBossID = 1502;

        /// <summary>
        /// Registering with the battle application controller happens here, at construction, not in
        /// doInitUIs, so callbacks may reach this mediator while m_battleView is still null.
        /// </summary>
        public BattleMediator()
            : base("BATTLE_MEDIATOR", "BattlePF", UIWidget.Pivot.Center, -1, 0, 0, true, false)
        {
            m_nChallengeType = -1;
            m_nChallengePlayer = 0;
            m_nChallengeBand = 0;

            m_dropCache = new Dictionary<BattleDropItem.DropType, List<GameObject>>();
            m_dropTrailCache = new Dictionary<BattleDropItem.DropType, List<GameObject>>();
            m_dropGainCache = new Dictionary<BattleDropItem.DropType, List<GameObject>>();

            m_cachedPkPlayers = new List<AddPlayerVO>();

            setDontDestroyUIIfAlive(true);

            // The listener registration uses the controller instance current at construction; no
            // removal appears here.
            ApplicationControllerCenter.getInstance().battleApplicationController().addBattleApplicationControllerEventListener(this);
        }

		/// <summary>
		/// Loads the player's skill-icon atlas on first use, choosing the path and the load key
		/// from the role's config ID, for example config ID 3 gives key "3". Once loaded, the
		/// cached atlas is returned for every later call whatever the current role's config ID is.
		/// </summary>
		public static UIAtlas getSkillIconAtlas()
		{
			if(skillIconAtlas == null)
			{
                int nConfigID = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getConfigID();

                string file = ResourcePath.getUISkillIconPath(nConfigID);

                skillIconAtlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(
                    LoadApplicationController.LoadAssetType.Atlas, file, nConfigID.ToString(), false, false, false);

                // Failure is logged only when DEBUG is on; in any case the method returns null and
                // leaves the field null, so a later call retries the load.
                if (skillIconAtlas == null && DebugInfo.DEBUG)
                {
                    DebugInfo.LogError(string.Format("找不到角色{0}的技能图标！！！", nConfigID));
                }
			}

			return skillIconAtlas;
		}

        /// <summary>
        /// Same lazy pattern as getSkillIconAtlas, but the resource path serves as both the file
        /// and the load key, so it does not depend on the role.
        /// </summary>
        public static UIAtlas getCallSkillIconAtlas()
		{
            if (callSkillIconAtlas == null)
            {
                string file = ResourcePath.getUILingShouSkillIconPath();

                callSkillIconAtlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(
                    LoadApplicationController.LoadAssetType.Atlas, file, file, false, false, false);

                if (callSkillIconAtlas == null && DebugInfo.DEBUG)
                {
                    DebugInfo.LogError("找不到灵兽技能的技能Atlas！！！");
                }
            }

            return callSkillIconAtlas;
        }

        /// <summary>
        /// Same lazy pattern again for the magic skill atlas, with the path used as file and key.
        /// </summary>
        public static UIAtlas getMagicSkillIconAtlas()
		{
            if (magicSkillIconAtlas == null)
            {
                string file = ResourcePath.getUIMgSkillIconPath();

                magicSkillIconAtlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(
                    LoadApplicationController.LoadAssetType.Atlas, file, file, false, false, false);

                if (magicSkillIconAtlas == null && DebugInfo.DEBUG)
                {
                    DebugInfo.LogError("找不到魔法技能的技能Atlas！！！");
                }
            }

            return magicSkillIconAtlas;
        }

        /// <summary>
        /// Calls the base first, then marks exist; if the view object has no BattleView component,
        /// nothing else is set up and the callbacks stay unassigned.
        /// </summary>
        protected override void doInitUIs(GameObject view)
		{
			base.doInitUIs(view);

			exist = true;

            this.m_battleView = view.GetComponent<BattleView>();

            if (this.m_battleView != null)
            {
				this.m_battleView.init();

                // Routes the PVE head container's magic slot click, cancel and HP bottle actions
                // back to this mediator's handlers.
                this.m_battleView.pveHeadContainer.clickMagicCallback = onClickMagicSlot;
                this.m_battleView.pveHeadContainer.cancelMagicCallback = onCancelMagicSlot;
                this.m_battleView.pveHeadContainer.useHPBottleCallback = onUseHPBottle;


                // BattleNumber.NumberAtlas is static, so the atlas of the most recently
                // initialized view is used by all battle numbers.
                BattleNumber.NumberAtlas = this.m_battleView.battleAtlas;
                this.m_battleView.pvpHeadContainer.P1Info.pkHeadAtlas = this.m_battleView.roleHeadAtlas;
                this.m_battleView.pvpHeadContainer.P2Info.pkHeadAtlas = this.m_battleView.roleHeadAtlas;

                // Finds the pixel Y of the auto-fight button's bottom edge: the world Y is
                // converted to pixels, then the full height is subtracted for a top pivot, half
                // for a middle pivot, and nothing for a bottom pivot. Example: Center pivot at
                // pixel Y 500 with height 80 gives 460.
                float autofightButtonY = this.m_battleView.autoFightButton.transform.position.y;
                autofightButtonY = UIWrapperLayout.instance.globalToPixel(autofightButtonY);
                if (this.m_battleView.autoFightButton.pivot == UIWidget.Pivot.TopRight || this.m_battleView.autoFightButton.pivot == UIWidget.Pivot.Top || this.m_battleView.autoFightButton.pivot == UIWidget.Pivot.TopLeft)
                    autofightButtonY -= this.m_battleView.autoFightButton.height;
                else if (this.m_battleView.autoFightButton.pivot == UIWidget.Pivot.Right || this.m_battleView.autoFightButton.pivot == UIWidget.Pivot.Center || this.m_battleView.autoFightButton.pivot == UIWidget.Pivot.Left)
                    autofightButtonY -= this.m_battleView.autoFightButton.height * 0.5f;
                
                // Offsets the pause button's pixel Y using the auto-fight button's pivot and
                // height: the full height is added for a bottom pivot, half for a middle pivot,
                // nothing for a top pivot. Example: pause Y 120, auto-fight pivot Center, height
                // 80 gives 160.
                float pauseButtonY = this.m_battleView.pauseButton.transform.position.y;
                pauseButtonY = UIWrapperLayout.instance.globalToPixel(pauseButtonY);
                if (this.m_battleView.autoFightButton.pivot == UIWidget.Pivot.BottomRight || this.m_battleView.autoFightButton.pivot == UIWidget.Pivot.Bottom || this.m_battleView.autoFightButton.pivot == UIWidget.Pivot.BottomLeft)
                    pauseButtonY += this.m_battleView.autoFightButton.height;
                else if (this.m_battleView.autoFightButton.pivot == UIWidget.Pivot.Right || this.m_battleView.autoFightButton.pivot == UIWidget.Pivot.Center || this.m_battleView.autoFightButton.pivot == UIWidget.Pivot.Left)
                    pauseButtonY += this.m_battleView.autoFightButton.height * 0.5f; 

                // Both values are truncated to int before being passed; BattleLocateIcon receives
                // them as the two right-side Y positions to ignore.
                BattleLocateIcon.setRightIgnoreYs((int)autofightButtonY, (int)pauseButtonY);

                // Outside the game editor the whole main container is hidden until a battle
                // starts. In the editor the sub-views are hidden one by one instead, a PVE layout
                // is prepared from the terrain controller's current copy config, battle events are
                // added and the control panel mediator is shown.
                if (!GameCommonInfo.bGameEditor)
                {
                    this.m_battleView.mainContainer.SetActive(false);
                }
                else
                {
                    this.m_battleView.infoView.hide();
                    this.m_battleView.comboView.resetCombo();
                    this.m_battleView.monsterHpBarView.hide();
                    this.m_battleView.m_dayCopyWrapper.hide();
                    this.m_battleView.hideParkourToolsBar();
                    this.m_battleView.secretBarWrapper.hide();
                    this.m_battleView.dayCopyInfo.hide();
                    this.m_battleView.toolsBar.ToolMagic.hide();
                    this.m_battleView.pveHeadContainer.hide();
                    // Uses the copy config the terrain controller holds right now, so that
                    // controller must already have a current copy when the editor view
                    // initializes.
                    this.m_battleView.ready4PVE(false, ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBaseCopyConfigData());
                    this.addBattleEvent();

                    // Opens the control panel by its mediator name string, only in editor mode.
                    GameFunction.showMediator("CONTROL_PANEL_MEDIATOR");
                }
            }
		}

        /// <summary>
        /// Calls the base first so its notification names stay in the list, then appends this
        /// mediator's names in order; a List keeps duplicates, so a name added by both the base and
        /// this method would appear twice.
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            base.listNotificationInterestsInner(listInnerNotifies);

            // Covers copy results, PVP and expedition results, team and relay-server start flow,
            // loading requests, big-skill and guide steps, magic use, dynamic kill targets, pause
            // and resume, revive, boss HP bar and UI lock states.
            listInnerNotifies.Add("COPY_RESCUE_REQUEST");
            listInnerNotifies.Add("COPY_END_NOTI");
            listInnerNotifies.Add("RANDOM_SERIAL_NOTI");
            listInnerNotifies.Add("PK_MATCH_START_PK_END");
            listInnerNotifies.Add("EXPEDITION_START_PK_END");
            listInnerNotifies.Add("RECEIVE_CHAR_FIGHT_INFO");
            listInnerNotifies.Add("EXIT_COPY");
            listInnerNotifies.Add("EXIT_COPY_DIRECTLY");
            listInnerNotifies.Add("EXIT_TEAM_COPY_ON_DISCONNECT");
            listInnerNotifies.Add("START_BATTLE_NOW");
            listInnerNotifies.Add("END_BATTLE_NOW");
            listInnerNotifies.Add("START_BATTLE_TWEEN_NOW");
            listInnerNotifies.Add("STOP_BATTLE_TWEEN_NOW");
            listInnerNotifies.Add("EXIT_BATTLE_COPY_NOTI");
            listInnerNotifies.Add("START_TEAM_BATTLE_NOW");
            listInnerNotifies.Add("OPEN_COPY_BOX_NOTI");
            listInnerNotifies.Add("SHOW_BIG_SKILL_BUTTON");
            listInnerNotifies.Add("START_ROB_END");
            listInnerNotifies.Add("START_PK_SCORE_END");
            listInnerNotifies.Add("LOADING_START");
            listInnerNotifies.Add("SERVER_TOLD_TEAM_START_FIGHT_NOTI");
            listInnerNotifies.Add("SERVER_TOLD_TEAM_START_LOGIN_RELAYSERVER_NOTI");
            listInnerNotifies.Add("LOGIN_RELAYSERVER_SUCCESS_NOTI");
            listInnerNotifies.Add("LOADING_LOCAL_DATA_PREPARE_REQUEST");
            listInnerNotifies.Add("LOADING_REMOTE_DATA_PREPARE_REQUEST");
            listInnerNotifies.Add("BIGSKILL_ATTACK_START");
            listInnerNotifies.Add("BIGSKILL_ATTACK_END");
            listInnerNotifies.Add("SIMULATE_BIGSKILL_TOUCH");
            listInnerNotifies.Add("GUIDE_BATTLE_ATTACK_END");
            listInnerNotifies.Add("GUIDE_BATTLE_ATTACK_ALL_END");
            listInnerNotifies.Add("GUIDE_BATTLE_SKILL_1");
            listInnerNotifies.Add("GUIDE_BATTLE_SKILL_2");
            listInnerNotifies.Add("GUIDE_BATTLE_ATTACK_RELEASED");
            listInnerNotifies.Add("GUIDE_BATTLE_JUMP_RELEASED");
            listInnerNotifies.Add("GUIDE_BATTLE_BIGSKILL_RELEASED");
            listInnerNotifies.Add("GUIDE_BATTLE_BIGSKILL_PRESSED");
            listInnerNotifies.Add("GUIDE_BATTLE_CALLSKILL_RELEASED");
            listInnerNotifies.Add("GUIDE_BATTLE_CALLSKILL_PRESSED");
            listInnerNotifies.Add("GUIDE_BATTLE_RELEASE_CALLSKILL");
            listInnerNotifies.Add("GUIDE_COPY_END");
            listInnerNotifies.Add("USE_MAGIC_INCOPY_START");
            listInnerNotifies.Add("USE_MAGIC_INCOPY_END");
            listInnerNotifies.Add("START_USE_MAGIC_INCOPY");
            listInnerNotifies.Add("END_USE_MAGIC_INCOPY");
            listInnerNotifies.Add("NEW_SYS_OPEN_END");
            listInnerNotifies.Add("HIDE_THREE_STAR_TIPS");
            listInnerNotifies.Add("ENTER_BATTLE_ANGRY_STATE");
            listInnerNotifies.Add("BATTLE_GUIDE_NOTIFY");
            listInnerNotifies.Add("ADD_DYNAMIC_KILL_TARGET");
            listInnerNotifies.Add("REMOVE_DYNAMIC_KILL_TARGET");
            listInnerNotifies.Add("CLEAR_DYNAMIC_KILL_TARGETS");
            listInnerNotifies.Add("ACTIVE_DYNAMIC_KILL_PASS");
            listInnerNotifies.Add("DEACTIVE_DYNAMIC_KILL_PASS");
            listInnerNotifies.Add("REMOVE_OLD_TERRAIN_NOTI");
            listInnerNotifies.Add("RESET_GAME_NOTI");
            listInnerNotifies.Add("SKIP_DAY_NOTI");
            listInnerNotifies.Add("PAUSE_BATTLE");
            listInnerNotifies.Add("RESUME_BATTLE");
            listInnerNotifies.Add("BACK_ONLINE_NOTI");
            listInnerNotifies.Add("BREAK_PVP_BATTLE");
            listInnerNotifies.Add("RESET_BATTLE_VISUAL");
            listInnerNotifies.Add("RESET_BATTLE_SKILL_VISUAL");
            listInnerNotifies.Add("FIGHT_COPY_AGAIN");
            listInnerNotifies.Add("DO_START_BATTLE_ON_SERVER_TOLD");
            listInnerNotifies.Add("TEAM_COPY_REVIVE_NOTI");
            listInnerNotifies.Add("OPEN_COPY_BOX_END");
            listInnerNotifies.Add("ON_TREASURE_NPC_READY");
            listInnerNotifies.Add("LOCK_BATTLE_UI_NOW");
            listInnerNotifies.Add("UNLOCK_BATTLE_UI_NOW");
            listInnerNotifies.Add("REFRESH_BATTLE_TEAM_LIST");
            listInnerNotifies.Add("BATTLE_LOAD_TIME_OUT");
            listInnerNotifies.Add("BATTLE_OTHERS_LOAD_TIME_OUT");
            listInnerNotifies.Add("BATTLE_CONSUME_NOT_ENOUGH");
            listInnerNotifies.Add("SHOW_BATTLE_BOSS_HP_BAR");
            listInnerNotifies.Add("HIDE_BATTLE_BOSS_HP_BAR");
            listInnerNotifies.Add("SHOW_BATTLE_CONTROL_RELATED");
            listInnerNotifies.Add("HIDE_BATTLE_CONTROL_RELATED");
            listInnerNotifies.Add("SET_BATTLE_AUTO_FIGHT_STATE");
            listInnerNotifies.Add("NOTICE_UPDATE");
            listInnerNotifies.Add("SINGLE_COPY_REVIVE_FINISH");
            listInnerNotifies.Add("SINGLE_COPY_REVIVE_CANCEL");
            listInnerNotifies.Add("SINGLE_COPY_PART_REVIVE_FINISH");
            listInnerNotifies.Add("SINGLE_COPY_PART_REVIVE_CANCEL");
            listInnerNotifies.Add("CLOSE_BATTLE_NOW");
            listInnerNotifies.Add("FLOOR_100_COPY_END");
            listInnerNotifies.Add("METER_100_COPY_END");
            listInnerNotifies.Add("CLEAR_PK_RECORDS");
            listInnerNotifies.Add("TEAM_COPY_UPDATE_NETSTATE_NOTI");
            listInnerNotifies.Add("PLAYER_PROTECTED_TYPE");
            listInnerNotifies.Add("RELAY_SERVER_CONNECT_COUNTDOWN");
            // Each string here must match exactly the name used when that notification is sent, or
            // this mediator will not receive it.
            listInnerNotifies.Add("TEAM_NEXT_COPY_ERROR");
        }
    }
}
