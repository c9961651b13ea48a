/*
 * Acts as a PureMVC mediator registered under the name "PLAYER_WITH_MEDIATOR". It holds the
 * per-scene state for the local player, other players, NPCs, path finding, magic effects and
 * movement sync, and the constructor builds almost all of that state up front. The static isInCity
 * finds the mediator through the facade by that same name, so the name passed to the base
 * constructor and the lookup string have to stay identical. doInitialize must run before terrain
 * controller events reach the mediator, because that is where it registers itself as a listener.
 * listNotificationInterestsInner lists every notification name the mediator reacts to. The
 * constructor also points the room and expedition operators' callbacks at this instance, so those
 * operators report their finished steps back into the mediator.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using com.bridano.v2.scene;
using UnityEngine;
using com.bridano.v2.character;
using UIStatic;
using com.bridano.v2.utils;
using com.bridano.v2.copy;
namespace CyviDor
{
	public partial class PlayerWithTerrainMediator : BaseApplicationViewMediator, ITerrainApplicationControllerEventListener, IGlobalTimerLocalListener, IGlobalTimerSyncListener
	{
        /// <summary>
        /// Allocated empty in the constructor, like the other player caches around it, so callers
        /// can add to it without a null check.
        /// </summary>
        private Dictionary<int, IPlayer> m_cachedAddPlayerDict;
        private Dictionary<int, IPlayer> m_newComingPlayer;
        private List<int> m_cachedPlayerList;
        //存储其他玩家数据
        private Dictionary<int, RoleData> m_cachedPlayerDataMap;
        private List<AddPlayerVO> m_cachedAddPlayerDataList;
        private List<AddNPCVO> m_cachedAddNPCDataList;
        private List<int> m_cachedRemovePlayerIdList;

        /// <summary>
        /// Holds ids, and the map two fields below holds the matching AddPlayerVO data under the
        /// same int key, so the two should be updated together.
        /// </summary>
        private List<int> m_cachedReAddPlayerIdList;

        private Dictionary<int, AddPlayerVO> m_cachedReAddPlayerDataMap;


        /// <summary>
        /// Not created by the constructor, so it stays null until something assigns it.
        /// </summary>
        private List<RoleData> m_nearPlayerList;

        /// <summary>
        /// Starts true, so getIsInCity reports true before any scene change has updated it.
        /// </summary>
        protected bool m_bInCity = true;

        protected int m_curSceneType;
        protected int m_curSceneMoveType;

        /// <summary>
        /// Starts null; the constructor does not set it.
        /// </summary>
        protected ISceneNPCObject m_currentExpeditionNpc;

        protected Dictionary<string, DoubleVector3VO> m_cachedScenePosition;
        protected Dictionary<int, PathNPCVO> m_npcFindMap;
        /// <summary>
        /// Of these three path fields, only m_currentPathParams is created in the constructor; the
        /// paused and next PathVO fields start null.
        /// </summary>
        protected PathParams m_currentPathParams;
        protected PathVO m_currentPausedPathVO;
        protected PathVO m_currentNextPathVO;
        protected PathStepCreator m_pathStepCreator;

        /// <summary>
        /// Not created by the constructor, unlike m_currentPathParams, so it is null until
        /// assigned.
        /// </summary>
        protected PathParams m_currentBackPathParams;

        /// <summary>
        /// Both LastSceneVO fields are created in the constructor, so they are never null at first
        /// use.
        /// </summary>
        protected LastSceneVO m_lastSceneVO;

        protected LastSceneVO m_lastCityOrSeaVO;

        protected Dictionary<int, List<PathTypeNPCVO>> m_npcTypeMap;


        protected List<object> m_hidenNPCList;

        protected DynamicGuideArrow m_guideArrow;

        protected Dictionary<String, GameObject> m_magicEffectCacheMap;
        /// <summary>
        /// The only collection in this group created by its own initializer rather than by the
        /// constructor.
        /// </summary>
        protected Dictionary<int, TreasureNPCObject> m_treasureNPCs = new Dictionary<int, TreasureNPCObject>();


        protected PKMatchOperator m_boatRoomOperator;
        protected ExpeditionOperator m_expeditionOperator;
        protected SecretCopyOperator m_secretOperator;
        protected WantedSceneOperator m_wantedOpereator;

        /// <summary>
        /// Two separate executor instances, so step state run by one does not mix with the other's.
        /// </summary>
        protected MagicStepExecutor m_magicExecuter;
        protected MagicStepExecutor m_magicExecuterOthers;

        protected global::SeaDriftBottleManager m_driftBottleManager;

        //同步
        private IPlayer movePlayer;
        /// <summary>
        /// Starts false, and the cached sync move below it starts null.
        /// </summary>
        private bool m_syncListening = false;
        private EntityMove m_cachedSyncMove = null;
        /// <summary>
        /// The constructor does not create this map, so it starts as null, unlike the
        /// inline-created lists below.
        /// </summary>
        private Dictionary<int, List<EntityMove>> m_cachedPlayerSyncMoves;

        /// <summary>
        /// Both timers start at zero.
        /// </summary>
        private float f_CurTime = 0;
        private float my_CurTime = 0;

        private MessageCheckWaiGuaNoti m_checkMsg;

        private List<AttrKeyValue> m_attrList;

        private ConstConfigData m_serverConst;
        private ConstConfigData m_myConst;

        private Vector3 serverPos = new Vector3();

        private int m_randomIndex = 0;

        private bool notify = true;

        /// <summary>
        /// Created inline, so these lists exist even before the constructor body runs.
        /// </summary>
        private List<EntityMove> m_syncMoves = new List<EntityMove>();
        private List<EntityMove> m_syncExecuteMoves = new List<EntityMove>();

        /// <summary>
        /// Both trigger times start at -1 instead of zero.
        /// </summary>
        private float f_TriggerTime = -1;
        
        private float my_TriggerTime = -1;
        private float fPosRate = 0.001f;

        private Vector3 serverBoatForward = Vector3.zero;

        /// <summary>
        /// Starts at GamePlayerState.TURN_RIGHT.
        /// </summary>
        private int direction = GamePlayerState.TURN_RIGHT;

        private Dictionary<int, Vector3> dicPlayerPositionInQueue = new Dictionary<int,Vector3>();

        /// <summary>
        /// Static, so a single value is shared by every instance of the mediator; it starts at
        /// -999.
        /// </summary>
        private static int ms_syncPositionDirect = -999;




        /// <summary>
        /// The name given to the base is the key that RetrieveMediator in isInCity looks up. If one
        /// of the two strings changes without the other, isInCity always returns false.
        /// </summary>
        public PlayerWithTerrainMediator():
			base("PLAYER_WITH_MEDIATOR")
		{
			m_cachedAddPlayerDict = new Dictionary<int, IPlayer> ();
            m_newComingPlayer = new Dictionary<int, IPlayer>();
			m_cachedPlayerList = new List<int> ();
			m_cachedPlayerDataMap = new Dictionary<int, RoleData> ();
            m_cachedAddPlayerDataList = new List<AddPlayerVO>();
            m_cachedAddNPCDataList = new List<AddNPCVO>();
			m_cachedRemovePlayerIdList = new List<int> ();
			m_cachedReAddPlayerIdList = new List<int> ();
			m_cachedReAddPlayerDataMap = new Dictionary<int, AddPlayerVO> ();
			
			// Scene positions are keyed by string, unlike the int-keyed player and NPC maps.
			m_cachedScenePosition = new Dictionary<string, DoubleVector3VO>();
            m_npcFindMap = new Dictionary<int, PathNPCVO>();
            m_npcTypeMap = new Dictionary<int, List<PathTypeNPCVO>>();
            m_hidenNPCList = new List<object>();
            m_magicEffectCacheMap = new Dictionary<string, GameObject>();
            m_currentPathParams = new PathParams();
            
            // The path step creator and both last-scene records are created once here and kept for
            // the mediator's lifetime.
            m_pathStepCreator = new PathStepCreator();
            m_lastSceneVO = new LastSceneVO();
            m_lastCityOrSeaVO = new LastSceneVO();

            // Both executors get a delegate to the same getMagicEffect method, so every magic
            // effect is created by that one method while each executor keeps its own step state.
            m_magicExecuter = new MagicStepExecutor(new MagicStepExecutor.MagicEffectCreatorDelegate(getMagicEffect));
            m_magicExecuterOthers = new MagicStepExecutor(new MagicStepExecutor.MagicEffectCreatorDelegate(getMagicEffect));

            // Uses the global namespace qualifier, so a type with the same name in an imported
            // namespace cannot be picked up by mistake.
            m_driftBottleManager = new global::SeaDriftBottleManager();

            
            // Six callbacks are wired to the PK match operator: up rooms, down rooms, their
            // immediate variants, and up and down for the player's own room.
            m_boatRoomOperator = new PKMatchOperator();
            m_boatRoomOperator.callback4UpRooms = onCallbackUpRoomsComplete;
            m_boatRoomOperator.callback4UpRoomsImmediately = onCallbackUpRoomsCompleteImmediately;

            m_boatRoomOperator.callback4DownRooms = onCallbackDownRoomsComplete;
            m_boatRoomOperator.callback4DownRoomsImmediately = onCallbackDownRoomsCompleteImmediately;
            m_boatRoomOperator.callback4UpMyRoom = onCallbackUpMyRoomComplete;
            m_boatRoomOperator.callback4DownMyRoom = onCallbackDownMyRoomComplete;

            // Five expedition callbacks are wired: opening, ending, enter, pass and first-time
            // shows.
            m_expeditionOperator = new ExpeditionOperator();
            m_expeditionOperator.callbackOpeningShow = onCallbackExpeditionOpeningShowComplete;
            m_expeditionOperator.callbackEndingShow = onCallbackExpeditionEndingShowComplete;
            m_expeditionOperator.callbackEnterShow = onCallbackExpeditionEnterShowComplete;
            m_expeditionOperator.callbackPassShow = onCallbackExpeditionPassShowComplete;
            m_expeditionOperator.callbackFirstTimeShow = onCallbackFirstTimeShow;

            // The secret copy and wanted scene operators get no callbacks in the constructor.
            m_secretOperator = new SecretCopyOperator();

            m_wantedOpereator = new WantedSceneOperator();
		}

        /// <summary>
        /// Static entry point that needs no instance reference. It asks the facade for the mediator
        /// each time, so it follows whichever instance is currently registered.
        /// </summary>
        public static bool isInCity()
        {
            PlayerWithTerrainMediator mediator = ApplicationFacade.getInstance()
                .RetrieveMediator("PLAYER_WITH_MEDIATOR") as PlayerWithTerrainMediator;
            // The lookup uses "as", so the result is also false when nothing is registered under
            // that name or the registered mediator is of another type.
            if (null == mediator)
            {
                return false;
            }
            return mediator.getIsInCity();
        }

        /// <summary>
        /// Returns the instance flag directly. It starts true and is not changed by any code in
        /// this class body.
        /// </summary>
        public bool getIsInCity()
        {
            return m_bInCity;
        }
       
		public override bool doInitialize ()
		{
            // The base initialization runs before the listener is added, so terrain events cannot
            // arrive before the base is set up.
            base.doInitialize();
            
			ApplicationControllerCenter.getInstance().terrainApplicationController().addTerrainApplicationControllerEventListener(this);
			// Returns true in every case; there is no failure path here.
			return true;
		}
		
		/// <summary>
		/// Adds names to the list supplied by the base class. A notification that is not added here
		/// is not delivered to this mediator, even if a handler for it exists.
		/// </summary>
		protected override void listNotificationInterestsInner (List<string> listInnerNotifies)
		{
			// App focus, pause and reset notifications come first, ahead of the scene transitions.
			listInnerNotifies.Add("APP_FOCUS_NOTI");
			listInnerNotifies.Add("APP_PAUSE_NOTI");
			listInnerNotifies.Add("RESET_GAME_NOTI");

			// Scene and copy entry notifications, including the server-driven
			// SERVER_TOLD_ENTER_SCENE_NOTI as well as client requests such as TRY_ENTER_COPY.
			listInnerNotifies.Add("ENTER_SCENE");
			listInnerNotifies.Add("ENTER_SUB_SCENE");
			listInnerNotifies.Add("SERVER_TOLD_ENTER_SCENE_NOTI");
			listInnerNotifies.Add("ENTER_COPY");
			listInnerNotifies.Add("ENTER_SEABAG");
			listInnerNotifies.Add("ENTER_ISLAND_BAG");
			listInnerNotifies.Add("ENTER_MAIN_CITY");
			listInnerNotifies.Add ("TRY_ENTER_COPY");
			listInnerNotifies.Add ("ENTER_EXPEDITION_SCENE");
            listInnerNotifies.Add("ENTER_PK_MATCH_SCENE");
			listInnerNotifies.Add ("ENTER_CAMPUS_SCENE");
			listInnerNotifies.Add ("ENTER_PK_MATCH_COPY");
			listInnerNotifies.Add ("ENTER_PK_SCORE_COPY");
			listInnerNotifies.Add ("ENTER_CAMPUS_COPY");

            listInnerNotifies.Add("ENTER_SECRET_COPY");
            listInnerNotifies.Add("GOTO_THE_NEXT_SECRET_COPY");

            // Return and exit notifications, one for each kind of scene entry listed above.
            listInnerNotifies.Add("GO_BACK_CITY");

            listInnerNotifies.Add("BACK_FROM_PK_MATCH_COPY");

            listInnerNotifies.Add("ENTER_EXPEDITION_COPY");

            listInnerNotifies.Add("BACK_FROM_EXPEDITION_COPY");

            listInnerNotifies.Add("EXIT_SECRET_SCENE");

            listInnerNotifies.Add("ENTER_SHIP_SCENE");

            listInnerNotifies.Add("ENTER_SHIP_ROB_COPY");

            listInnerNotifies.Add("BACK_FROM_SHIP_ROB_COPY");

            listInnerNotifies.Add("ENTER_GANG_SCENE");
			
			// All four loading phases are registered: late data prepare, start, activated and end.
			listInnerNotifies.Add("LOADING_LATE_DATA_PREPARE_REQUEST");
			listInnerNotifies.Add("LOADING_END");
			listInnerNotifies.Add("LOADING_START");
			listInnerNotifies.Add("LOADING_ACTIVATED");

			listInnerNotifies.Add("ENTER_BUILDING_START");
			listInnerNotifies.Add("ENTER_BUILDING_SUCCESS");

            listInnerNotifies.Add("PK_MATCH_FIGHT_LIST_NOTI");
            listInnerNotifies.Add("TRY_FIGHT_ROOM");

			listInnerNotifies.Add("EXPEDITION_INFO_NOTI");
			
			listInnerNotifies.Add("TRY_FIGHT_EXPEDITION");
			listInnerNotifies.Add("TRY_OPEN_EXPEDITION");
			listInnerNotifies.Add("GAIN_EXPEDITION_AWARD_END");
			listInnerNotifies.Add("PLAY_EXPEDITION_ENTER_ANIMATION");
			listInnerNotifies.Add("PLAY_SHOW_EXPEDITION_BOX");
			listInnerNotifies.Add("EXPEDITION_AWARD_PROMPT_END");
			
			// Other players and NPCs are added, removed and moved in the scene through these
			// notifications.
			listInnerNotifies.Add("SCENE_ADD_PLAYER");
			listInnerNotifies.Add("SCENE_REMOVE_PLAYER");
			listInnerNotifies.Add("SCENE_MOVE_PLAYER");
			listInnerNotifies.Add("SCENE_MOVE_PLAYER_REGION");
			
			listInnerNotifies.Add("SCENE_ADD_NPC");
			listInnerNotifies.Add("SCENE_REMOVE_NPC");
			
			listInnerNotifies.Add("UPDATE_MYPLAYER_MODEL");
			listInnerNotifies.Add("UPDATE_MYPLAYER_BEHAVIOR");
			listInnerNotifies.Add("UPDATE_MYPLAYER_CARRIER");
			
			listInnerNotifies.Add("EQUIP_TITLE_END");
			listInnerNotifies.Add("UNEQUIP_TITLE_END");
			
			listInnerNotifies.Add("BATTLE_WIN_BACK");
			
			listInnerNotifies.Add("LOAD_SCENE_SUCCESS");
			listInnerNotifies.Add("EXPEDITION_AWARD_DRAWN");
			listInnerNotifies.Add("COPY_BAG_PROGRESS_NOTI");
			listInnerNotifies.Add("ROLE_LEVEL_UP");
			listInnerNotifies.Add("ELITE_COPY_NOTI");
			// Path finding requests by path id, copy bag, NPC type or position, along with break,
			// stop, pause and resume controls.
			listInnerNotifies.Add("TRY_FIND_PATH");
			listInnerNotifies.Add("TRY_FIND_PATH_BY_PATHID");
			listInnerNotifies.Add("TRY_FIND_PATH_BY_COPYBAG");
			listInnerNotifies.Add("TRY_FIND_PATH_BY_NPC_TYPE");
			listInnerNotifies.Add("TRY_FIND_POSITION");
			listInnerNotifies.Add("TRY_BREAK_PATH_FIND");
            listInnerNotifies.Add("TRY_STOP_ALL_PATH_FIND");
            listInnerNotifies.Add("TRY_PAUSE_PATH_FIND");
            listInnerNotifies.Add("TRY_RESUME_PATH_FIND");
            // Landing and unlanding have both start and complete notifications, plus lock and
            // unlock at LANDING_LOCK and LANDING_UNLOCK.
            listInnerNotifies.Add("LANDING_COMPLETE");
            listInnerNotifies.Add("UNLANDING_COMPLETE");
            listInnerNotifies.Add("LANDING_START");
            listInnerNotifies.Add("UNLANDING_START");
            listInnerNotifies.Add("FIND_BACK_SCENE_SUCCESS");
            listInnerNotifies.Add("FIND_BACK_SCENE_FAILED");
            listInnerNotifies.Add("GOTO_CURRENT_MAIN_CITY_OR_SEA");
            listInnerNotifies.Add("GO_BACK_LAST_SCENE");
            listInnerNotifies.Add("NPC_EVENT_START_COMPLETE");
            listInnerNotifies.Add("GUIDE_COMPLETE_NOTI");
            listInnerNotifies.Add("COMMIT_TASK_END");
            listInnerNotifies.Add("ACCEPT_TASK_END");
            listInnerNotifies.Add("TRY_SHOW_GUIDE_ARROW");
            listInnerNotifies.Add("SHOW_GUIDE_ARROW");
            listInnerNotifies.Add("HIDE_GUIDE_ARROW");
            // Magic, transport and magic box notifications.
            listInnerNotifies.Add("CLIENT_START_MAGIC");
            listInnerNotifies.Add("TRANSPORT_WITH_GATE_NPC");
            listInnerNotifies.Add("TRANSPORT_WITH_PATH_ID");
            listInnerNotifies.Add("OPEN_MAGIC_BOX_NPC");
            listInnerNotifies.Add("MAGIC_BOX_LIST_NOTI");
            listInnerNotifies.Add("REFRESH_MAGIC_BOX_LIST");
            listInnerNotifies.Add("OPEN_MAGIC_BOX_END");
            listInnerNotifies.Add("OPEN_ONCE_BOX_END");
            listInnerNotifies.Add("CONTINUE_CURRENT_MAGIC_NOTI");
            listInnerNotifies.Add("TASK_INFO_NOTI");
            listInnerNotifies.Add("CITY_REFRESH_NPC_NOTI");
            listInnerNotifies.Add("NEW_SYS_OPEN_NOTI");
            listInnerNotifies.Add("NOTI_COPYSPOT_CLICK");
            listInnerNotifies.Add("GUIDE_BACK_MAIN_CITY");
            listInnerNotifies.Add("GUIDE_TRANSPORT_TO_FAIRY_ISLAND");
            listInnerNotifies.Add("GUIDE_SHOW_SCENE_UI");
            listInnerNotifies.Add("GANG_BUSINESS_NOTI");
            listInnerNotifies.Add("LANDING_LOCK");
            listInnerNotifies.Add("LANDING_UNLOCK");
            listInnerNotifies.Add("ONCE_BOX_LIST_NOTI");
            // The visibility toggles for other players and the REFRESH visual notifications at the
            // end of the list change how other entities are shown.
            listInnerNotifies.Add("TRY_SHOW_OTHER_PLAYER");
            listInnerNotifies.Add("TRY_HIDE_OTHER_PLAYER");
            listInnerNotifies.Add("WANTED_NPC_RUNAWAY_START");
            listInnerNotifies.Add("WANTED_NPC_RUNAWAY_END");
            listInnerNotifies.Add("BOTTLE_INFO_NOTI");
            listInnerNotifies.Add("OPEN_BOTTLE_INFO_NOTI");
            listInnerNotifies.Add("BOTTLE_PICK_LIMIT_CHANGE");
            listInnerNotifies.Add("ADD_FRIEND_NOTI");
            listInnerNotifies.Add("REMOVE_FRIEND_NOTI");
            listInnerNotifies.Add("PK_MATCH_PLAYER_NOT_IN_FIGHTLIST_ERROR");
            listInnerNotifies.Add("GANG_MEMBER_AVATAR_NOTI");
            listInnerNotifies.Add("BACK_ONLINE_NOTI");
            listInnerNotifies.Add("REFRESH_OTHER_PLAYER_VISUAL");
            listInnerNotifies.Add("REFRESH_TITLE_VISUAL");
            listInnerNotifies.Add("REFRESH_FOLLOW_PET_VISUAL");
            listInnerNotifies.Add("REFRESH_FOLLOW_LINGSHOU_VISUAL");
        }
	}
}
