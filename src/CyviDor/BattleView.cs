/*
 * Drives the battle HUD: init sets up the child views and object pools, ready4PVE and ready4PVP
 * pick which toolbar buttons and panels are shown, and the set*CD methods push cooldown and MP
 * state onto the skill icons. Touch input becomes virtual key events for the listener, and
 * big-skill touches also raycast for a target and send a sync notification. EnableTouch and
 * UnsubscribeEvent add and remove the gesture handlers under the m_bEnableTouch flag. The swipe
 * handlers follow m_currentIsSlashTouch, which initWithData sets, so initWithData should run
 * before EnableTouch. Sniper and locate-icon widgets are pooled in free and busy lists, and a
 * cache map blocks a second icon for the same target.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.copy;
using com.bridano.v2.character;
using com.bridano.v2.chat;
using com.bridano.v2.buff;
using com.bridano.v2.scene;

namespace CyviDor
{
	/// <summary>
	/// Works as the chat scroll view's click listener and as the press listener for the voice
	/// speaker buttons wired up in init.
	/// </summary>
	public class BattleView
		: MonoBehaviour,
		  IUIScrollViewWrapperEventListener,
		  IUIPressWrapperEventListener,
		  IDispose
	{
		/// <summary>
		/// In normal mode, taps and swipes on the right of the screen become attack and skill keys.
		/// In touch mode, touches trigger the big-skill point or slash attack. In scratch mode,
		/// swipes only move the trail effect.
		/// </summary>
		public enum KillMode
		{
			eNormalMode,
			eTouchMode,
			eScratchMode,
		}

		/// <summary>
		/// Used through the static sniperSearchHandler, which init points at onSearchSniper.
		/// </summary>
		public delegate GameObject SniperSearchHandler();

		/// <summary>
		/// Normalized screen x below which touches are ignored in normal mode. Swipes there are
		/// also ignored by On_Swipe in every mode. On a 1000-pixel-wide screen, this is the left
		/// 300 pixels.
		/// </summary>
		private const float TOUCH_LEFT = 0.3f;
		/// <summary>
		/// Normalized distance a normal-mode swipe must travel before On_Swipe maps it to a skill
		/// key. From a start y of 0.40, an upward swipe must pass y 0.55.
		/// </summary>
		private const float MiniScratchDis = 0.15f;

		public GameObject mainContainer;
		public UIAtlas battleAtlas;
		public UIAtlas roleHeadAtlas;
		public BattleCombo comboView;
		public BattleBossHpBar monsterHpBarView;
		public BattleInfo infoView;
		public SecretBarWrapper secretBarWrapper;
		public BattleTools toolsBar;
		public GameObject magicToolContainer;
		public BattleTime timeView;
		public UIToggleImageButtonWrapper pauseButton;
		/// <summary>
		/// Emptied by dispose. Nothing else in this class reads it.
		/// </summary>
		public List<SceneActionTriggerPoint> winTriggers = new List < SceneActionTriggerPoint>();
		public BattleTower towerView;
		public BattleBigSkill bigSkillView;
		public BattleLocateIcon locateIconTemplate;
		public UIBackgroundLabelWrapper battleHintLabel;
		public UIToggleImageButtonWrapper autoFightButton;
		public BattleWeaponBuff weaponBuffView;
		public BattleTeam teamView;
		public BattleDayCopyInfo dayCopyInfo;
		public PvPBasicInfoUIView pvpBasicInfo;
		public ParkourTools parkourToolsBar;

		/// <summary>
		/// Stored by setGUICallback and cleared by dispose.
		/// </summary>
		private EventDelegate.Callback m_guiCallback;

		public PvEBattleUIView pveHeadContainer;
		public PvPBattleUIView pvpHeadContainer;
		public ReadyFightUIView pvpReadyFight;
		/// <summary>
		/// Lemmas in the order they were added. A lemma's index sets its vertical slot in addLemma,
		/// and clearLemmas destroys them from the end.
		/// </summary>
		private List < BattleLemma > m_lemmas = new List < BattleLemma > ();
		public UIWrapper lemmaContainer;
		/// <summary>
		/// Vertical space added between stacked lemmas, on top of each lemma's height.
		/// </summary>
		public float lemmaGap = 0f;
		/// <summary>
		/// Horizontal centre of the lemma column. addLemma subtracts half the lemma's width from
		/// it.
		/// </summary>
		public float lemmaOffset = 0f;
		public BattleXiuXing battleXiuXingResult;
		public BattleKillCount battleKillCount;
		public BattleTime timeCountDownView;
		public UIWrapper killTargetCounter;
		public UILabelWrapper leftKillCount;
		public UILabelWrapper totalKillCount;
		public DayCopyCountDownWrapper m_dayCopyWrapper;
		public UIWrapper m_copyStarContainer;
		public UIImageButtonWrapper m_btnStarOut;
		public List < UISpriteWrapper > m_starOutList;
		public List < UISpriteWrapper > m_starOutBGList;
		public UIImageButtonWrapper m_btnStarIn;
		public List < TextFieldWrapper > m_starInList;
		public GameObject startPrompt;
		/// <summary>
		/// World distance the big-skill spot is pushed along the camera's forward axis.
		/// createTouchEffect also uses it as a z offset for the trail. dispose resets it to 5.
		/// </summary>
		public float bigSkillSpotOffset = 5f;
		/// <summary>
		/// Indexed by the career index from CareerDefine in initWithData. A career with no entry
		/// falls back to bigSkillTouchEffectDefault.
		/// </summary>
		public List < GameObject > bigSkillTouchEffects = new List < GameObject > ();
		/// <summary>
		/// Indexed like bigSkillTouchEffects. An out-of-range career leaves the previous rotation
		/// in place.
		/// </summary>
		public List < Vector3 > bigSkillBaseRotations = new List < Vector3 > ();
		public GameObject bigSkillTouchEffectDefault = null;
		/// <summary>
		/// Template cloned once into trail by createTouchEffect, so changing it after the first
		/// clone does not replace an existing trail.
		/// </summary>
		private GameObject m_currentBigSkillTouchEffect = null;
		/// <summary>
		/// True when the career is 2. Such players aim the big skill by slashing: the point attack
		/// exits early, the slash attack runs, and the swipe handlers are subscribed.
		/// </summary>
		private bool m_currentIsSlashTouch = false;
		/// <summary>
		/// Pixel position where the current touch began. It is the start of the slash passed to
		/// doBigSkillSlashAttack.
		/// </summary>
		private Vector2 m_currentSlashStartPos = Vector2.zero;
		/// <summary>
		/// Player-relative spot computed by the last big-skill attack, before the camera offset is
		/// added. The trail is placed there when no touch position is used.
		/// </summary>
		private Vector3 m_currentEffectPosition = Vector3.zero;
		private Vector3 m_currentBigSkillBaseRotation = Vector3.zero;
		public UIWrapper sniperTemplate = null;
		/// <summary>
		/// Pooled sniper widgets. getSniper takes from the end of the free list, and recycleSniper
		/// returns widgets there. Busy ones are attached to fighters, and onSearchSniper reads
		/// them.
		/// </summary>
		private List < SPlayerSniper > m_freeBigSkillSnipers = new List < SPlayerSniper > ();
		private List < SPlayerSniper > m_busyBigSkillSnipers = new List < SPlayerSniper > ();
		/// <summary>
		/// Keyed by fighter ID. removeSniper deletes the fighter's entry when present.
		/// </summary>
		private Dictionary < int, bool > m_sniperCacheMap = new Dictionary < int, bool > ();
		/// <summary>
		/// Pool of locate icons. initLocateIcons prebuilds twice the configured active count.
		/// </summary>
		private List < BattleLocateIcon > m_freeLocateIcons = new List < BattleLocateIcon > ();
		private List < BattleLocateIcon > m_busyLocateIcons = new List < BattleLocateIcon > ();
		/// <summary>
		/// Holds one entry per target that has an icon, keyed by getLocateIconKey, so a second show
		/// call for the same target is ignored until removeLocateIcon or clearLocateIcons drops the
		/// key.
		/// </summary>
		private Dictionary < long, bool > m_locateCacheMap = new Dictionary < long, bool > ();
		public GameObject secretKillMonsterEffect;
		public GameObject lastHitEffect1;
		public GameObject lastHitEffect2;
		public GameObject lastHitEffect3;
		public UIWrapper m_labelContainer;
		public ScrollChatWrapper m_chatWrapper;
		public UIWrapper m_speakerCon;
		public List < UIPressWrapper > m_speakerList;
		/// <summary>
		/// Only the newest max_chat_count entries of the chat show list are added in InitChatData.
		/// </summary>
		public int max_chat_count = 15;
		/// <summary>
		/// Static, so it is shared by every BattleView. The last init wins, and any dispose clears
		/// it.
		/// </summary>
		public static SniperSearchHandler sniperSearchHandler = null;
		/// <summary>
		/// Mirrors the auto-fight button's visibility as set by needAutoFight. dispose resets it to
		/// true.
		/// </summary>
		private bool m_needAutoFight = true;
		/// <summary>
		/// Set after setSingleCopyStarAt writes a condition text, so only the first call after init
		/// writes any text. init and dispose reset it.
		/// </summary>
		private bool m_bInitText = false;
		/// <summary>
		/// Makes dispose run only once. Later calls return at once.
		/// </summary>
		private bool m_disposed = false;

		public KillMode m_eKillMode;
		protected IVirtualKeyEventListener m_listener;
		/// <summary>
		/// Key pressed by a classified normal-mode swipe. It stays non-zero until On_SwipeEnd
		/// releases it, and while set it suppresses the tap attack in On_TouchEnd.
		/// </summary>
		protected int m_nSkillKeyCode;
		/// <summary>
		/// Time the last accepted touch began. Zero means the touch was already used, either by a
		/// classified swipe, a tap attack, or a touch-mode release, so it cannot fire a second key.
		/// </summary>
		protected float m_dTouchStartTime;
		/// <summary>
		/// Bitmask of keys that CheckKeyCodeDown has pressed, so a key is not sent down twice.
		/// </summary>
		protected int m_nKeyCode;
		/// <summary>
		/// Tap attack key pressed in On_TouchEnd. Update sends its release and then zeroes it.
		/// </summary>
		protected int m_nAttackKeyCode;
		/// <summary>
		/// Makes the first Update after a tap skip the release, so the key is held for at least one
		/// Update pass.
		/// </summary>
		private bool m_bAttackKeySetFrame;
		/// <summary>
		/// Guards EnableTouch and UnsubscribeEvent so the gesture handlers are added and removed
		/// only once each. Adding them twice would make every gesture fire twice.
		/// </summary>
		private bool m_bEnableTouch;
		/// <summary>
		/// Normalized start of the current touch. On_Swipe measures the swipe direction from it.
		/// </summary>
		protected Vector3 m_vDragStartPos;
		/// <summary>
		/// Clone of the career touch effect, parented under this object. It is reused for every
		/// touch and hidden at swipe end and on unsubscribe.
		/// </summary>
		private GameObject trail;
		public GameObject bigSkillCameraEffect;
		public GameObject hpRecoverBodyEffect;
		/// <summary>
		/// Fetched on the first big-skill attack and kept afterwards. myGamePlayer is the same
		/// object cast to SGamePlayer.
		/// </summary>
		private IFightPlayer myFighter;
		private SGamePlayer myGamePlayer;
		/// <summary>
		/// Number of raycast hits from the last getClosestPosition call.
		/// </summary>
		private int nInfoCount;
		/// <summary>
		/// Every non-self object hit by the last big-skill raycast. It is cleared at the start of
		/// each attack and passed to onAttackFrame.
		/// </summary>
		private List < GameObject > desters = new List < GameObject > ();

		/// <summary>
		/// Disposes every child wrapper through UIWrapperHelper. destroy is forwarded so the helper
		/// can also destroy the objects. Fields are then nulled or reset, which leaves m_lemmas and
		/// the tool views null, so no lemma or toolbar method may be called afterwards.
		/// </summary>
		public void dispose(bool destroy)
		{
			if (m_disposed)
			{
				return;
			}
			m_disposed = true;
			// Destroys each lemma before the list itself is handed to the helper and nulled. The
			// helper therefore receives an empty list.
			clearLemmas();
			UIWrapperHelper.instance.dispose(m_labelContainer, false, destroy);
			m_labelContainer = null;
			UIWrapperHelper.instance.dispose(m_chatWrapper, false, destroy);
			m_chatWrapper = null;
			UIWrapperHelper.instance.dispose < UIPressWrapper > (m_speakerList, false, destroy);
			m_speakerList = null;
			UIWrapperHelper.instance.dispose(m_speakerCon, false, destroy);
			m_speakerCon = null;
			UIWrapperHelper.instance.dispose(comboView, false, destroy);
			comboView = null;
			UIWrapperHelper.instance.dispose(monsterHpBarView, false, destroy);
			monsterHpBarView = null;
			UIWrapperHelper.instance.dispose(infoView, false, destroy);
			infoView = null;
			UIWrapperHelper.instance.dispose(secretBarWrapper, false, destroy);
			secretBarWrapper = null;
			UIWrapperHelper.instance.dispose(dayCopyInfo, false, destroy);
			dayCopyInfo = null;
			UIWrapperHelper.instance.dispose(toolsBar, false, destroy);
			toolsBar = null;
			UIWrapperHelper.instance.dispose(magicToolContainer, false, destroy);
			magicToolContainer = null;
			UIWrapperHelper.instance.dispose(timeView, false, destroy);
			timeView = null;
			UIWrapperHelper.instance.dispose(pauseButton, false, destroy);
			pauseButton = null;
			UIWrapperHelper.instance.dispose(towerView, false, destroy);
			towerView = null;
			UIWrapperHelper.instance.dispose(bigSkillView, false, destroy);
			bigSkillView = null;
			UIWrapperHelper.instance.dispose(locateIconTemplate, false, destroy);
			locateIconTemplate = null;
			UIWrapperHelper.instance.dispose(battleHintLabel, false, destroy);
			battleHintLabel = null;
			UIWrapperHelper.instance.dispose(autoFightButton, false, destroy);
			autoFightButton = null;
			UIWrapperHelper.instance.dispose(pveHeadContainer, false, destroy);
			pveHeadContainer = null;
			UIWrapperHelper.instance.dispose(pvpHeadContainer, false, destroy);
			pvpHeadContainer = null;
			UIWrapperHelper.instance.dispose(pvpReadyFight, false, destroy);
			pvpReadyFight = null;
			UIWrapperHelper.instance.dispose(m_dayCopyWrapper, false, destroy);
			m_dayCopyWrapper = null;
			UIWrapperHelper.instance.dispose(m_btnStarOut, false, destroy);
			m_btnStarOut = null;
			UIWrapperHelper.instance.dispose < UISpriteWrapper > (m_starOutList, false, destroy);
			m_starOutList = null;
			UIWrapperHelper.instance.dispose < UISpriteWrapper > (m_starOutBGList, false, destroy);
			m_starOutBGList = null;
			UIWrapperHelper.instance.dispose(m_copyStarContainer, false, destroy);
			m_copyStarContainer = null;
			UIWrapperHelper.instance.dispose(m_btnStarIn, false, destroy);
			m_btnStarIn = null;
			UIWrapperHelper.instance.dispose < TextFieldWrapper > (m_starInList, false, destroy);
			m_starInList = null;
			UIWrapperHelper.instance.dispose(startPrompt, false, destroy);
			startPrompt = null;
			UIWrapperHelper.instance.dispose(sniperTemplate, false, destroy);
			sniperTemplate = null;
			UIWrapperHelper.instance.dispose(secretKillMonsterEffect, false, destroy);
			secretKillMonsterEffect = null;
			UIWrapperHelper.instance.dispose(lastHitEffect1, false, destroy);
			lastHitEffect1 = null;
			UIWrapperHelper.instance.dispose(lastHitEffect2, false, destroy);
			lastHitEffect2 = null;
			UIWrapperHelper.instance.dispose(lastHitEffect3, false, destroy);
			lastHitEffect3 = null;
			UIWrapperHelper.instance.dispose(m_currentBigSkillTouchEffect, false, destroy);
			m_currentBigSkillTouchEffect = null;
			UIWrapperHelper.instance.dispose(pvpBasicInfo, false, destroy);
			pvpBasicInfo = null;
			UIWrapperHelper.instance.dispose(weaponBuffView, false, destroy);
			weaponBuffView = null;
			UIWrapperHelper.instance.dispose(teamView, false, destroy);
			teamView = null;
			UIWrapperHelper.instance.dispose < BattleLemma > (m_lemmas, false, destroy);
			m_lemmas = null;
			UIWrapperHelper.instance.dispose(lemmaContainer, false, destroy);
			lemmaContainer = null;
			UIWrapperHelper.instance.dispose(battleXiuXingResult, false, destroy);
			battleXiuXingResult = null;
			UIWrapperHelper.instance.dispose(battleKillCount, false, destroy);
			battleKillCount = null;
			UIWrapperHelper.instance.dispose(timeCountDownView, false, destroy);
			timeCountDownView = null;
			UIWrapperHelper.instance.dispose(parkourToolsBar, false, destroy);
			parkourToolsBar = null;
			UIWrapperHelper.instance.dispose(killTargetCounter, false, destroy);
			killTargetCounter = null;
			battleAtlas = null;
			roleHeadAtlas = null;
			mainContainer = null;
			m_guiCallback = null;
			bigSkillSpotOffset = 5f;
			m_currentIsSlashTouch = false;
			m_currentSlashStartPos = Vector2.zero;
			m_currentEffectPosition = Vector3.zero;
			m_currentBigSkillBaseRotation = Vector3.zero;
			m_needAutoFight = true;
			m_bInitText = false;
			// Clearing the static handler also affects any other BattleView that set it.
			sniperSearchHandler = null;
			winTriggers.Clear();
			bigSkillTouchEffectDefault = null;
			bigSkillTouchEffects.Clear();
			bigSkillTouchEffects.Clear();
		}

		/// <summary>
		/// Skill icons 1 to 3 are expected to exist. The other tool icons are optional and skipped
		/// when null.
		/// </summary>
		public void disposeSkillIcon()
		{
			toolsBar.ToolSkill1.disposeIcon();
			toolsBar.ToolSkill2.disposeIcon();
			toolsBar.ToolSkill3.disposeIcon();
			if (toolsBar.ToolBigSkill != null)
			{
				toolsBar.ToolBigSkill.disposeIcon();
			}
			if (toolsBar.ToolCall != null)
			{
				toolsBar.ToolCall.disposeIcon();
			}
			if (toolsBar.ToolMagicSkill != null)
			{
				toolsBar.ToolMagicSkill.disposeIcon();
			}
			if (toolsBar.ToolDodge != null)
			{
				toolsBar.ToolDodge.disposeIcon();
			}
		}

		public void disposeBigSkill()
		{
			if (bigSkillView != null)
			{
				bigSkillView.dispose();
			}
		}

		public void clearSecret()
		{
			if (secretBarWrapper != null)
			{
				secretBarWrapper.clearEffect();
			}
		}

		public void setTime(int time)
		{
		}

		/// <summary>
		/// Must run before the battle starts. It installs the static sniper search handler,
		/// initializes every child view, hides the sniper and locate-icon templates, and fills the
		/// locate-icon pool. It also wires or hides the voice buttons. The child views used without
		/// a null check must be assigned in the scene.
		/// </summary>
		public void init()
		{
			sniperSearchHandler = new SniperSearchHandler(onSearchSniper);
			monsterHpBarView.initSuit();
			initBattleComboView();
			initHpBarView();
			toolsBar.initView();
			infoView.initView();
			secretBarWrapper.initView();
			dayCopyInfo.initView();
			pvpHeadContainer.P1Info.initView();
			pvpHeadContainer.P2Info.initView();
			if (m_dayCopyWrapper != null)
			{
				m_dayCopyWrapper.hide();
			}
			m_eKillMode = KillMode.eNormalMode;
			bigSkillView.initView();
			if (sniperTemplate != null)
			{
				sniperTemplate.hide();
			}
			if (locateIconTemplate != null)
			{
				locateIconTemplate.hide();
			}
			if (secretKillMonsterEffect != null)
			{
				secretKillMonsterEffect.gameObject.SetActive(false);
			}
			// Builds the pool from locateIconTemplate. The template was only hidden above, so it
			// can still be cloned.
			initLocateIcons();
			m_bInitText = false;
			parkourToolsBar.initView();
			weaponBuffView.initView();
			teamView.initView();
			// Registers for clicks on the chat scroll, which onClick answers by opening the chat
			// mediator.
			if (m_chatWrapper != null)
			{
				m_chatWrapper.m_ScrollWrapper.addListener(this);
			}
			if (m_speakerList != null)
			{
				int len = m_speakerList.Count;
				// When the voice system is closed, every speaker button is hidden and
				// unregistered, so stale listeners from an earlier init are dropped.
				if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Voice))
				{
					for (int i = 0; i < len; ++i)
					{
						// Each speaker button's GameObject name must be an integer. int.Parse
						// throws FormatException otherwise. The parsed value is stored as the
						// button's param, and onPress sends it with SHOW_VOICE_WIN.
						int value = int.Parse(m_speakerList[i].name);
						m_speakerList[i].show();
						m_speakerList[i].setParam(value);
						// The "voice" key is what onPress, onMove and onRelease check before
						// sending their notifications.
						m_speakerList[i].buttonKey = "voice";
						m_speakerList[i].addListener(this);
					}
				}
				else
				{
					for (int i = 0; i < len; ++i)
					{
						m_speakerList[i].hide();
						m_speakerList[i].removeListener(this);
					}
				}
			}
		}

		public void onPress(UIPressWrapper wrapper, bool isInRange)
		{
			if (wrapper.buttonKey.Equals("voice"))
			{
				// Unboxes the param stored in init. The cast requires it to be an int.
				int index = (int)wrapper.getParam(); 
				ApplicationFacade.getInstance().SendNotification("SHOW_VOICE_WIN", index);
			}
		}

		public void onMove(UIPressWrapper wrapper, bool isInRange)
		{
			if (wrapper.buttonKey.Equals("voice"))
			{
			   // Passes whether the finger is still over the button, so the voice window can
			   // change its state when the finger leaves.
			   ApplicationFacade.getInstance().SendNotification("CHANGE_VOICE_STATE", isInRange);
			}
		}

		public void onRelease(UIPressWrapper wrapper, bool isInRange)
		{
			if (wrapper.buttonKey.Equals("voice"))
			{
				ApplicationFacade.getInstance().SendNotification("HIDE_VOICE_WIN", isInRange);
			}
		}

		/// <summary>
		/// Any click on the chat scroll opens the full chat mediator. The wrapper argument is not
		/// checked.
		/// </summary>
		public void onClick(UIScrollViewWrapper wrapper)
		{
			GameFunction.showMediator("CHAT_MEDIATOR");
		}

		public void receiveNoticeMsg(CenterNoticeVO voMsg)
		{
		}

		public void receiveChatMsg(MessageChat msg)
		{
		}

		/// <summary>
		/// The notice argument is ignored. The list is rebuilt from the controller's chat show list
		/// instead.
		/// </summary>
		public void addChat(CenterNoticeVO data)
		{
			InitChatData();
		}

		/// <summary>
		/// Rebuilds the chat scroll from scratch, showing only the newest max_chat_count entries.
		/// m_labelContainer must be non-null because it is read before the wrapper check. With 20
		/// entries and a cap of 15, start is 5, so entries 5 to 19 are shown. With 15 or fewer, all
		/// are shown.
		/// </summary>
		public void InitChatData()
		{
			if (!m_labelContainer.visible)
				return;
			if (m_chatWrapper == null)
				return;
			m_chatWrapper.reset();
			List < CenterNoticeVO > showList = AppCC.instance.uiController.getShowList(CenterNoticeVO.SHOW_PLACE_CHAT);
			int len = showList.Count;
			int start = 0;
			if (len > max_chat_count)
			{
				start = len - max_chat_count;
			}
			for (int i = start; i < len; i++)
			{
				m_chatWrapper.addChatData(showList[i]);
			}
		}

		/// <summary>
		/// Returns the object of the oldest busy sniper still in the list, or null when none is
		/// attached.
		/// </summary>
		protected GameObject onSearchSniper()
		{
			if (m_busyBigSkillSnipers.Count > 0)
			{
				return m_busyBigSkillSnipers[0].gameObject;
			}
			return null;
		}

		public void hideToolsBar()
		{
			this.toolsBar.ToolAttack.hide();
			this.toolsBar.ToolJump.hide();
			this.toolsBar.ToolSkill1.hide();
			this.toolsBar.ToolSkill2.hide();
			this.toolsBar.ToolSkill3.hide();
		}

		public void showParkourToolsBar()
		{
			if (null != this.parkourToolsBar)
			{
				this.parkourToolsBar.show();
				this.parkourToolsBar.ToolAccGears.show();
				this.parkourToolsBar.showGears();
			}
		}

		public void hideParkourToolsBar()
		{
			if (null != this.parkourToolsBar)
			{
				this.parkourToolsBar.ToolAccGears.hide();
				this.parkourToolsBar.hideGears();
				this.parkourToolsBar.hide();
			}
		}

		/// <summary>
		/// Picks the big-skill touch effect and base rotation for the role's career index, falling
		/// back to the default effect when the index is out of range. It also decides
		/// slash-versus-point aiming. EnableTouch subscribes the swipe handlers based on that flag,
		/// so this must run first.
		/// </summary>
		public void initWithData(RoleData data)
		{
			int index = CareerDefine.getCareerIndex(data.getCareer());
			if (0 <= index && index < bigSkillTouchEffects.Count)
			{
				m_currentBigSkillTouchEffect = bigSkillTouchEffects[index];
			}
			else
			{
				m_currentBigSkillTouchEffect = bigSkillTouchEffectDefault;
			}
			if (0 <= index && index < bigSkillBaseRotations.Count)
			{
				m_currentBigSkillBaseRotation = bigSkillBaseRotations[index];
			}
			// Compares the raw career value, not the index used above.
			m_currentIsSlashTouch = (data.getCareer() == 2);
			bigSkillView.setCareer(data.getConfigID());
		}

		public void showBigSkillView()
		{
			bigSkillView.show();
		}

		public void hideBigSkillView()
		{
			bigSkillView.hide();
		}

		/// <summary>
		/// Created on the first call to waitAndHideStarContainer and reused after that.
		/// m_indexCount is the number of remaining ticks before the star panel collapses.
		/// </summary>
		STTimer m_timer;
		int m_indexCount;

		/// <summary>
		/// Does nothing unless the expanded star button is showing. The first call creates the
		/// timer with a count of 2, so the star panel collapses on the second tick.
		/// </summary>
		public void waitAndHideStarContainer()
		{
			if(!m_btnStarIn.visible){
				return;
			}
			if(m_timer == null)
			{
				m_indexCount = 2;
				m_timer = new STTimer(1,onTimeCount);
			}
			m_timer.Start();
		}

		/// <summary>
		/// Each tick lowers the count. When it reaches zero, the timer stops and the expanded star
		/// button is swapped for the collapsed one.
		/// </summary>
		protected void onTimeCount()
		{
			m_indexCount --;
			if(m_indexCount <= 0)
			{
				m_indexCount = 0;
				if(m_timer != null)
				{
					m_timer.Stop();
				}

				m_btnStarIn.hide();
				m_btnStarOut.show();
			}
		}

		/// <summary>
		/// Updates one star slot. The index is bounds-checked only against m_starOutList, so
		/// m_starOutBGList and m_starInList must be at least as long. A star is lit if it was
		/// already earned or ok is true. Only the first call after init writes the condition text.
		/// </summary>
		public void setSingleCopyStarAt(int copyId,int index,int key,int value,bool ok)
		{
			if (index < 0 || index >= m_starOutList.Count) {
				return;
			}
			UISpriteWrapper star = m_starOutList [index];
			UISpriteWrapper star_BG = m_starOutBGList [index];
			TextFieldWrapper starText = m_starInList [index];
			if (!m_bInitText)
			{
				string temp = ConfigDataManagerCenter.getPassStrBy(key, value);
				starText.m_label.text = temp;
				m_bInitText = true;
			}
			bool isCopyStarGet = ApplicationControllerCenter.getInstance().copyApplicationController().isCopyStarGet(key, copyId);
			if (!isCopyStarGet && !ok)
			{
				star.hide();
				star_BG.show();
				starText.m_bgSP.hide();
				starText.m_SP.show();
			}
			else
			{
				star.show();
				star_BG.hide();
				starText.m_bgSP.show();
				starText.m_SP.hide();
			}
		}

		/// <summary>
		/// Shows the pass-condition stars only for exercise copies. For the team-single battle
		/// type, that is copy type 1. Otherwise, it is type 1 or 11 outside ISLAND_OTHER. Type 11
		/// fills the stars but keeps the container hidden. The config lookup must return a
		/// CopyConfigData, or config.getCopyType throws.
		/// </summary>
		public void setSingleCopyStar(int copyid,BattleStateDefine.BattleType battleType)
		{
			CopyConfigData config = ConfigDataManagerCenter.getInstance().getData(9, copyid) as CopyConfigData;
			int type = config.getCopyType();
			int islandId = config.getIslandID();
			bool isExercise = false;
			if(battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE)
			{
				isExercise = (type == 1);
			}
			else
			{
				isExercise = (type == 1 || type == 11) && ! (islandId == IsLandBagConfigData.ISLAND_OTHER);
			}
			if (isExercise) {
				if (type != 11)
				{
					m_copyStarContainer.show();
				}
				else
				{
					m_copyStarContainer.hide();
				}

				List < KeyValueVO > conditions = config.getPassConditionList();
				int index = 0;
				int len = conditions.Count;
				KeyValueVO keyValue = null;
				// Condition i fills star slot i, so the copy must not have more pass conditions
				// than there are star widgets.
				for (int i = 0; i < len; i++) {
					keyValue = conditions [i];
					UISpriteWrapper star = m_starOutList [index];
					TextFieldWrapper starText = m_starInList [index];
					UISpriteWrapper star_BG = m_starOutBGList [index];
					string temp = ConfigDataManagerCenter.getPassStrValueBy (keyValue.m_key, config);
					starText.m_label.text = temp;
					bool isCopyStarGet = ApplicationControllerCenter.getInstance().copyApplicationController().isCopyStarGet(keyValue.m_key,config.getID());
					if (!isCopyStarGet) {
						star.hide();
						star_BG.show();
						starText.m_bgSP.hide();
						starText.m_SP.show();
					} else {
						star.show();
						star_BG.hide();
						starText.m_bgSP.show();
						starText.m_SP.hide();
					}
					index ++;
				}
				// The collapsed button starts hidden in both cases. waitAndHideStarContainer later
				// swaps the expanded button for it.
				bool isJumpOrNot = AppCC.instance.myPlayerController.isSysOpen(121);
				if(isJumpOrNot)
				{
					m_btnStarIn.show();
					m_btnStarOut.hide();
				}
				else
				{
					m_btnStarIn.hide();
					m_btnStarOut.hide();
				}
			} else {
				
				m_copyStarContainer.hide();
			}
		}
		
		// 隐藏单人副本界面
		protected void hideSingleCopyUI()
		{
			pveHeadContainer.hide();
			magicToolContainer.SetActive(false);
			m_copyStarContainer.hide();
			pauseButton.hide();
			pveHeadContainer.singleCopyDrop.gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Also resets the pause toggle to unselected, so a pause state left from an earlier battle
		/// is not shown.
		/// </summary>
		protected void showSingleCopyUI()
		{
			pveHeadContainer.show();
			magicToolContainer.SetActive(true);
			m_copyStarContainer.show();
			pauseButton.show();
			pauseButton.isSelected = false;
			pveHeadContainer.singleCopyDrop.gameObject.SetActive(true);
		}
		
		/// <summary>
		/// Records the flag and shows or hides the auto-fight button to match it.
		/// </summary>
		protected void needAutoFight(bool v)
		{
			m_needAutoFight = v;
			if(m_needAutoFight)
			{
				autoFightButton.show();
			}
			else
			{
				autoFightButton.hide();
			}
		}

		/// <summary>
		/// Resets the container, then gives buff i to child wrapper i until the wrappers run out.
		/// Extra buffs are dropped. With 5 buffs and 3 child wrappers, only the first 3 are shown.
		/// Null buffs leave the container empty. resort runs either way.
		/// </summary>
		protected void initBuffContainer(BuffUIContainer buffContainer,List<ClientBuffInfo> buffs)
		{
			buffContainer.reset();
			if(buffs != null)
			{
				int i = 0;
				int count = buffs.Count;
				for(; i < count; ++i)
				{
					BuffUIWrapper wrapper = buffContainer.getChildWrapperByIndex(i);
					if(null != wrapper)
					{
						wrapper.setBuffID(buffs[i].buffid);
						wrapper.show();
					}
					else
					{
						break;
					}
				}
			}
			buffContainer.resort();
		}
		
		/// <summary>
		/// Configures the HUD for PvE in layers. Base visibility comes from the fresh-guide flag,
		/// then copy types and sub types hide more. Then each unavailable user key hides its
		/// button, and the config's flags hide auto-fight and magic. Later steps only hide, so
		/// reordering them can make a hidden button reappear.
		/// </summary>
		public void ready4PVE(bool freshGuide = false, BaseCopyConfigData config = null)
		{
			pvpHeadContainer.hide();
			pvpReadyFight.hide();
			startPrompt.SetActive(false);
			
			// In the game editor, the single-copy panels are not shown or touched.
			if (!GameCommonInfo.bGameEditor)
			{
				showSingleCopyUI();
			}
			
			if(!GameCommonInfo.bBigSkillMode)
			{
				hideBigSkillButton();
			}
			
			// During the fresh guide, attack and jump appear only after their guide steps are
			// complete. Skills and magic stay hidden.
			if(freshGuide)
			{
				pauseButton.hide();
				m_copyStarContainer.hide();
				needAutoFight(false);
				if (ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(100001)) 
				{
					toolsBar.ToolAttack.show();
				} 
				else 
				{
					toolsBar.ToolAttack.hide();
				}
				if (ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(100004)) 
				{
					toolsBar.ToolJump.show();
				} 
				else 
				{
					toolsBar.ToolJump.hide();
				}
				toolsBar.ToolSkill1.hide();
				toolsBar.ToolSkill2.hide();
				toolsBar.ToolSkill3.hide();
				toolsBar.ToolMagic.hide();
			}
			else
			{
				toolsBar.ToolAttack.show();
				toolsBar.ToolJump.show();
				toolsBar.ToolSkill1.show();
				toolsBar.ToolSkill2.show();
				toolsBar.ToolSkill3.show();
				bool isJumpOrNot = AppCC.instance.myPlayerController.isSysOpen(118);
				if(isJumpOrNot)
				{
					toolsBar.ToolMagic.show();
				}
				else
				{
					toolsBar.ToolMagic.hide();
				}
			}
			
			IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController ().getPlayer ();
			// Copy type 17 swaps the combat tools for the parkour bar and seeds its gears from the
			// player's carrier data, when a player exists.
			if (config is CopyConfigData && (config as CopyConfigData).getCopyType() == 17)
			{
				toolsBar.ToolAttack.hide();
				toolsBar.ToolJump.hide();
				toolsBar.ToolSkill1.hide();
				toolsBar.ToolSkill2.hide();
				toolsBar.ToolSkill3.hide();
				toolsBar.ToolCall.hide();
				toolsBar.ToolMagicSkill.hide();
				toolsBar.ToolDodge.hide();
				hideSingleCopyUI();
				showParkourToolsBar();
				if (null != player)
				{
					this.parkourToolsBar.initGears(player.getFighter().getPlayerDataMediator().getCarrierGearsCount(), player.getFighter().getPlayerDataMediator().getCarrierHasAccGears());
					this.parkourToolsBar.updateGears(player.getFighter().getPlayerDataMediator().getCarrierGears());
				}
			} 
			else if (config != null &&
			         (config.getSubType() == 2 ||
			         config.getSubType() == 4 ||
			         (config is CopyConfigData && (config as CopyConfigData).getCopyType() == 31)))
			{
				// Sub types 2 and 4, and copy type 31, hide all combat tools and the single-copy
				// panels without showing the parkour bar.
				toolsBar.ToolAttack.hide();
				toolsBar.ToolJump.hide();
				toolsBar.ToolSkill1.hide();
				toolsBar.ToolSkill2.hide();
				toolsBar.ToolSkill3.hide();
				toolsBar.ToolCall.hide();
				toolsBar.ToolMagicSkill.hide();
				toolsBar.ToolDodge.hide();
				hideSingleCopyUI();
			 }
			 else if (config != null && config.getSubType() == 3)
			{
				// Sub type 3 hides attack and the three skills but leaves jump, call, magic skill
				// and dodge as they were.
				toolsBar.ToolAttack.hide();
				toolsBar.ToolSkill1.hide();
				toolsBar.ToolSkill2.hide();
				toolsBar.ToolSkill3.hide();
				hideSingleCopyUI();
			}
			
			
			// Each tool button is tied to one optional user key: 32 for attack, 16 for jump, 64,
			// 128 and 256 for skills 1 to 3, and 1048576 for the big-skill button.
			if(player != null)
			{
				if(!player.getFighter().isOptionalUserKeyAvailable(32))
				{
					toolsBar.ToolAttack.hide();
				}
				if(!player.getFighter().isOptionalUserKeyAvailable(16))
				{
					toolsBar.ToolJump.hide();
				}
				if(!player.getFighter().isOptionalUserKeyAvailable(64))
				{
					toolsBar.ToolSkill1.hide();
				}
				if(!player.getFighter().isOptionalUserKeyAvailable(128))
				{
					toolsBar.ToolSkill2.hide();
				}
				if(!player.getFighter().isOptionalUserKeyAvailable(256))
				{
					toolsBar.ToolSkill3.hide();
				}
				if(!player.getFighter().isOptionalUserKeyAvailable(1048576))
				{
					hideBigSkillButton();
				}
			}
			if(!GameCommonInfo.bGameEditor)
			{
				if(config != null)
				{					
					// Assumes any non-null config here is a CopyConfigData. Any other
					// BaseCopyConfigData makes the cast yield null and the call throw.
					int copyType = (config as CopyConfigData).getCopyType();
					bool hideAutoFightButton = (config as CopyConfigData).getNoAutoFight();
					bool hideMagicToolButton = (config as CopyConfigData).getNoMagic();
					
					if(hideAutoFightButton)
					{
						needAutoFight(false);
					}
					
					if(hideMagicToolButton)
					{
						toolsBar.ToolMagic.hide();
					}
					
					List<ClientBuffInfo> buffs = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getCopyShowBuffList(copyType);
					initBuffContainer(this.pveHeadContainer.buffContainer,buffs);
				}
			}
		}
		
		/// <summary>
		/// The whole toolbar is hidden for PvP. Unlike ready4PVE, the single-copy panels are hidden
		/// even in the game editor.
		/// </summary>
		public void ready4PVP(BaseCopyConfigData config = null)
		{
			pvpHeadContainer.show();
			toolsBar.hide();
			startPrompt.SetActive(false);
			pvpReadyFight.hide();
			
			// 隐藏副本界面
			hideSingleCopyUI();
		}
		
		/// <summary>
		/// Hiding also clears the selected state, so a later show with value false does not bring
		/// back a stale toggle.
		/// </summary>
		public void setAutoFightState(bool show,bool value)
		{
			if(autoFightButton != null)
			{
				if(show)
				{
					autoFightButton.isSelected = value;
					autoFightButton.show();
				}
				else
				{
					autoFightButton.isSelected = false;
					autoFightButton.hide();
				}
			}
		}
		
		/// <summary>
		/// Shows each side's details and its buffs for the copy type. The local player uses its own
		/// buff list, and other players have their role's buffs filtered for the copy. A null role
		/// still goes to setDetails but gets an empty buff container.
		/// </summary>
		public void setPvPHeadData(RoleData role1,RoleData role2, int copyType)
		{
			pvpHeadContainer.P1Info.setDetails(role1);
			pvpHeadContainer.P2Info.setDetails(role2);	
			List<ClientBuffInfo> buffs1 = null;
			List<ClientBuffInfo> buffs2 = null;
			if(role1 != null)
			{
				if (role1.uniqueID == GameCommonInfo.MY_UID)
				{
					buffs1 = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getCopyShowBuffList(copyType);
				}
				else
				{
					buffs1 = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getOtherCopyShowBuffList(copyType,role1.getBuffs());
				}
			}
			if(role2 != null)
			{
				if (role2.uniqueID == GameCommonInfo.MY_UID)
				{
					buffs2 = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getCopyShowBuffList(copyType);
				}
				else
				{
					buffs2 = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getOtherCopyShowBuffList(copyType,role2.getBuffs());
				}
			}
			initBuffContainer(this.pvpHeadContainer.P1Info.m_buffContainer,buffs1);
			initBuffContainer(this.pvpHeadContainer.P2Info.m_buffContainer,buffs2);
		}
		
		public void setGUICallback(EventDelegate.Callback callback)
		{
			this.m_guiCallback = callback;
		}

		/// <summary>
		/// Returns the world position of the gold icon, or Vector3.zero when the info view or icon
		/// is missing.
		/// </summary>
		public Vector3 getCoinGlobalPoisiton()
		{
			if (this.infoView == null)
				return Vector3.zero;
			if (this.infoView.m_goldIcon == null)
				return Vector3.zero;
			return this.infoView.m_goldIcon.transform.position;
		}

		public Vector3 getPointGlobalPoisiton()
		{
			if (this.infoView == null)
				return Vector3.zero;
			if (this.infoView.m_expIcon == null)
				return Vector3.zero;
			return this.infoView.m_expIcon.transform.position;
		}

		public Vector3 getTreasureGlobalPoisiton()
		{
			if (this.infoView == null)
				return Vector3.zero;
			if (this.infoView.m_treasureIcon == null)
				return Vector3.zero;
			return this.infoView.m_treasureIcon.transform.position;
		}
		
		/// <summary>
		/// With info, enables or disables only the skill icon whose slot matches the skill's index
		/// in the attack list. An unlisted skill gives -1 and changes nothing. Without info, each
		/// slot is rechecked against current MP. With mpCost 50 and mpCostInc 0.2, the cost is
		/// (int)60. Current MP 59.9 truncates to 59, so the skill is disabled.
		/// </summary>
		public void setSkillEnable(RoleData roleData,SkillCDInfo info)
		{
			List<int> skillIds = roleData.getSkillsAttackList();
			if(info != null)
			{
				int index = skillIds.IndexOf(info.skillID);
				BattleToolIcon icon = null;
				if(index == 0)
				{
					icon = toolsBar.ToolSkill1;
				}
				if(index == 1)
				{
					icon = toolsBar.ToolSkill2;
				}
				if(index == 2)
				{
					icon = toolsBar.ToolSkill3;
				}
				if(icon != null)
				{
					icon.setSkillEnable(info.mpEnough);
				}
			}
			else
			{
				SkillInfoConfigData config = null;
				if(skillIds.Count > 0)
				{
					config = ConfigDataManagerCenter.getInstance().getData(1,skillIds[0]) as SkillInfoConfigData;
					if(config != null)
					{
						int cost = (int)(config.mpCost() * (1.0f + roleData.mpCostInc));
						if(cost > (int)roleData.getCurrentMP())
						{
							toolsBar.ToolSkill1.setSkillEnable(false);
						}
						else
						{
							toolsBar.ToolSkill1.setSkillEnable(true);
						}
					}
				}
				if(skillIds.Count > 1)
				{
					config = ConfigDataManagerCenter.getInstance().getData(1,skillIds[1]) as SkillInfoConfigData;
					if(config != null)
					{
						int cost = (int)(config.mpCost() * (1.0f + roleData.mpCostInc));
						if(cost > (int)roleData.getCurrentMP())
						{
							toolsBar.ToolSkill2.setSkillEnable(false);
						}
						else
						{
							toolsBar.ToolSkill2.setSkillEnable(true);
						}
					}
				}
				if(skillIds.Count > 2)
				{
					config = ConfigDataManagerCenter.getInstance().getData(1,skillIds[2]) as SkillInfoConfigData;
					if(config != null)
					{
						int cost = (int)(config.mpCost() * (1.0f + roleData.mpCostInc));
						if(cost > (int)roleData.getCurrentMP())
						{
							toolsBar.ToolSkill3.setSkillEnable(false);
						}
						else
						{
							toolsBar.ToolSkill3.setSkillEnable(true);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Maps the skill to slot 0 to 2 by its index in the fighter's attack list. During
		/// cooldown, the mask shows the remaining fraction and the label shows whole seconds above
		/// 1, else one decimal. With cdTime 5 and currentTime 2.4, the remaining 2.6 gives a mask
		/// of 0.52 and label "2". The remaining 0.7 gives "0.7".
		/// </summary>
		public void setSkillCD(IPlayer player,SkillCDInfo info)
		{
			List<int> skillIds = player.getFighter().getPlayerDataMediator().getSkillAttackList();
			int index = skillIds.IndexOf(info.skillID);
			BattleToolIcon icon = null;
			if(index == 0)
			{
				icon = toolsBar.ToolSkill1;
			}
			if(index == 1)
			{
				icon = toolsBar.ToolSkill2;
			}
			if(index == 2)
			{
				icon = toolsBar.ToolSkill3;
			}
			if(icon != null)
			{
				if(info.cd)
				{
					float cdTime = (info.cdTime - info.currentTime);
					icon.showMask();
					icon.setMaskPercent(cdTime / info.cdTime);
					icon.setCDLabel(cdTime > 1.0f ? ((int)cdTime).ToString() : cdTime.ToString("f1"));
					icon.disableIcon();
					icon.setLastCDState(true);
				}
				else
				{
					icon.hideMask();
					icon.clearCDLabel();
					icon.setSkillEnable(info.mpEnough);
					icon.resetSkillEnable();
					// The last-CD flag makes the clear effect play once, on the first update after
					// a cooldown ends, rather than on every ready update.
					if(icon.getLastCDState())
					{
						icon.setLastCDState(false);
						icon.playCDClearEffect();
					}
				}
			}
		}
		
		/// <summary>
		/// Only shows the big-skill button when SP is full. Nothing here hides it when SP drops.
		/// </summary>
		public void setUniqueSkillEnalbe(RoleData roleData)
		{
			if(roleData.getCurrentSP() >= roleData.getSP())
			{
				showBigSkillButton();
			}
		}
		
		/// <summary>
		/// Like setSkillCD for the call icon, but the icon is first switched to the skill's own
		/// icon. A missing call icon makes this a no-op.
		/// </summary>
		public void setCallSkillCD(SkillCDInfo info)
		{
			if(toolsBar.ToolCall == null)
			{
				return;
			}
			toolsBar.ToolCall.changeIcon(info.skillID);
			if(info.cd)
			{
				float cdTime = (info.cdTime - info.currentTime);
				toolsBar.ToolCall.showMask();
				toolsBar.ToolCall.setMaskPercent(cdTime / info.cdTime);
				toolsBar.ToolCall.setCDLabel(cdTime > 1.0f ? ((int)cdTime).ToString() : cdTime.ToString("f1"));
				toolsBar.ToolCall.disableIcon();
				toolsBar.ToolCall.setLastCDState(true);
			}
			else
			{
				toolsBar.ToolCall.hideMask();
				toolsBar.ToolCall.clearCDLabel();
				toolsBar.ToolCall.setSkillEnable(info.mpEnough);
				toolsBar.ToolCall.resetSkillEnable();
				if(toolsBar.ToolCall.getLastCDState())
				{
					toolsBar.ToolCall.setLastCDState(false);
					toolsBar.ToolCall.playCDClearEffect();
				}
			}
		}
		
		/// <summary>
		/// Same cooldown display as setSkillCD, applied to the magic skill icon when it exists.
		/// </summary>
		public void setMagicSkillCD(SkillCDInfo info)
		{
			if(toolsBar.ToolMagicSkill == null)
			{
				return;
			}
			if(info.cd)
			{
				float cdTime = (info.cdTime - info.currentTime);
				toolsBar.ToolMagicSkill.showMask();
				toolsBar.ToolMagicSkill.setMaskPercent(cdTime / info.cdTime);
				toolsBar.ToolMagicSkill.setCDLabel(cdTime > 1.0f ? ((int)cdTime).ToString() : cdTime.ToString("f1"));
				toolsBar.ToolMagicSkill.disableIcon();
				toolsBar.ToolMagicSkill.setLastCDState(true);
			}
			else
			{
				toolsBar.ToolMagicSkill.hideMask();
				toolsBar.ToolMagicSkill.clearCDLabel();
				toolsBar.ToolMagicSkill.setSkillEnable(info.mpEnough);
				toolsBar.ToolMagicSkill.resetSkillEnable();
				if(toolsBar.ToolMagicSkill.getLastCDState())
				{
					toolsBar.ToolMagicSkill.setLastCDState(false);
					toolsBar.ToolMagicSkill.playCDClearEffect();
				}
			}
		}
		
		/// <summary>
		/// Same cooldown display as setSkillCD, applied to the dodge icon when it exists.
		/// </summary>
		public void setDodgeCD(SkillCDInfo info)
		{
			BattleToolIcon icon = toolsBar.ToolDodge;
			if(icon != null)
			{
				if(info.cd)
				{
					float cdTime = (info.cdTime - info.currentTime);
					icon.showMask();
					icon.setMaskPercent(cdTime / info.cdTime);
					icon.setCDLabel(cdTime > 1.0f ? ((int)cdTime).ToString() : cdTime.ToString("f1"));
					icon.disableIcon();
					icon.setLastCDState(true);
				}
				else
				{
					icon.hideMask();
					icon.clearCDLabel();
					icon.setSkillEnable(info.mpEnough);
					icon.resetSkillEnable();
					if(icon.getLastCDState())
					{
						icon.setLastCDState(false);
						icon.playCDClearEffect();
					}
				}
			}
		}
		
		/// <summary>
		/// Plays tween queue 14 of BattlePF and the ready effect on the big-skill icon.
		/// </summary>
		public void showBigSkillButton()
		{
			UITweenerWrapperManager.instance.playTweenerQueue("BattlePF",14);
			if(toolsBar.ToolBigSkill != null)
			{
				toolsBar.ToolBigSkill.playCDClearEffect();
			}
		}
		
		/// <summary>
		/// Stops the tween queue before hiding the icon, so the tween cannot show it again.
		/// </summary>
		public void hideBigSkillButton()
		{
			UITweenerWrapperManager.instance.stopTweenerQueue("BattlePF",14);
			if(toolsBar.ToolBigSkill != null)
			{
				toolsBar.ToolBigSkill.hide();
			}
		}
		
		/// <summary>
		/// Routes the unique-skill cooldown label to a head panel. For the local player, PK match
		/// goes to P1, team PvP goes to P1 for group 1 and P2 otherwise, and any other type goes to
		/// infoView. For others, team PvP uses the same group rule, PK match goes to P2, and other
		/// types update nothing. A remainTime of 0 or less clears the same target.
		/// </summary>
		public void setUniqueSkillCD(IPlayer player, UniqueSkillInfo info)
		{
			if(info.remainTime > 0.0f)
			{
				float temp = info.remainTime;
				if(player.getRoleData().uniqueID == GameCommonInfo.MY_UID)
				{
					if(ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
					   BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH)
					{
						pvpHeadContainer.P1Info.setCDLabel(temp.ToString("f1"));
						pvpHeadContainer.P1Info.setSPFrom((int)player.getRoleData().getCurrentSP(),player.getRoleData().getSP());
					}
					else if(ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
							BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
					{
						if(player.getRoleData().groupID == 1)
						{
							pvpHeadContainer.P1Info.setCDLabel(temp.ToString("f1"));
							pvpHeadContainer.P1Info.setSPFrom((int)player.getRoleData().getCurrentSP(),player.getRoleData().getSP());
						}
						else
						{
							pvpHeadContainer.P2Info.setCDLabel(temp.ToString("f1"));
							pvpHeadContainer.P2Info.setSPFrom((int)player.getRoleData().getCurrentSP(),player.getRoleData().getSP());
						}
					}
					else
					{
						infoView.setCDLabel(temp.ToString("f1"));
					}
				}
				else
				{
					if(ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
					   BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
					{
						if(player.getRoleData().groupID == 1)
						{
							pvpHeadContainer.P1Info.setCDLabel(temp.ToString("f1"));
							pvpHeadContainer.P1Info.setSPFrom((int)player.getRoleData().getCurrentSP(),player.getRoleData().getSP());
						}
						else
						{
							pvpHeadContainer.P2Info.setCDLabel(temp.ToString("f1"));
							pvpHeadContainer.P2Info.setSPFrom((int)player.getRoleData().getCurrentSP(),player.getRoleData().getSP());
						}
					}
					else if(ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
							BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH)
					{
						pvpHeadContainer.P2Info.setCDLabel(temp.ToString("f1"));
						pvpHeadContainer.P2Info.setSPFrom((int)player.getRoleData().getCurrentSP(),player.getRoleData().getSP());
					}
				}
			}
			else
			{
				if(player.getRoleData().uniqueID == GameCommonInfo.MY_UID)
				{
					if(ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
					   BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH)
					{
						pvpHeadContainer.P1Info.clearCDLabel();
					}
					else if(ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
							BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
					{
						if(player.getRoleData().groupID == 1)
						{
							pvpHeadContainer.P1Info.clearCDLabel();
						}
						else
						{
							pvpHeadContainer.P2Info.clearCDLabel();
						}
					}
					else
					{
						infoView.clearCDLabel();
					}
				}
				else
				{
					if(ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
					   BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
					{
						if(player.getRoleData().groupID == 1)
						{
							pvpHeadContainer.P1Info.clearCDLabel();
						}
						else
						{
							pvpHeadContainer.P2Info.clearCDLabel();
						}
					}
					else if(ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
							BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH)
					{
						pvpHeadContainer.P2Info.clearCDLabel();
					}
				}
			}
		}
		
		/// <summary>
		/// Clears every cooldown mask, label and last-CD flag. Unlike the setters, it dereferences
		/// call, magic skill and dodge without null checks, so all three must exist.
		/// </summary>
		public void resetSkillCDs()
		{
			toolsBar.ToolSkill1.hideMask();
			toolsBar.ToolSkill1.clearCDLabel();
			toolsBar.ToolSkill1.resetSkillEnable();
			toolsBar.ToolSkill1.setLastCDState(false);
			toolsBar.ToolSkill2.hideMask();
			toolsBar.ToolSkill2.clearCDLabel();
			toolsBar.ToolSkill2.resetSkillEnable();
			toolsBar.ToolSkill2.setLastCDState(false);
			toolsBar.ToolSkill3.hideMask();
			toolsBar.ToolSkill3.clearCDLabel();
			toolsBar.ToolSkill3.resetSkillEnable();
			toolsBar.ToolSkill3.setLastCDState(false);
			if(!GameCommonInfo.bBigSkillMode)
			{
				hideBigSkillButton();
			}
			toolsBar.ToolCall.hideMask();
			toolsBar.ToolCall.clearCDLabel();
			toolsBar.ToolCall.resetSkillEnable();
			toolsBar.ToolCall.setLastCDState(false);
			toolsBar.ToolMagicSkill.hideMask();
			toolsBar.ToolMagicSkill.clearCDLabel();
			toolsBar.ToolMagicSkill.resetSkillEnable();
			toolsBar.ToolMagicSkill.setLastCDState(false);
			toolsBar.ToolDodge.hideMask();
			toolsBar.ToolDodge.clearCDLabel();
			toolsBar.ToolDodge.resetSkillEnable();
			toolsBar.ToolDodge.setLastCDState(false);
			infoView.clearCDLabel();
			if(pvpHeadContainer != null)
			{
				pvpHeadContainer.P1Info.clearCDLabel();
				pvpHeadContainer.P2Info.clearCDLabel();
			}
		}

		public void clearBoss()
		{
			if (null != monsterHpBarView)
			{
				monsterHpBarView.clear();
			}
		}
		
        public void show()
		{
			gameObject.SetActive(true);
		}
		
		public void hide()
		{
			gameObject.SetActive(false);
		}

		public void showControlView()
		{
			toolsBar.show();
		}

		public void hideControlView()
		{
			toolsBar.hide();
		}

		/// <summary>
		/// Builds the text for a lemma, loads its prefab synchronously, and stacks it below the
		/// earlier lemmas. Types other than 0 use a format template cached per type in the static
		/// lemmaTypeDescMap. The first lemma of a type builds "name:text", and later ones of that
		/// type reuse it, so {0} is filled with totalValue.
		/// </summary>
		public void addLemma(BattleLemmaVO lemmaVO,float offset)
		{
			string lemmaContent = string.Empty;
			if(lemmaVO.type == 0)
			{
				lemmaContent = LanguageConfig.instance.getCommonString(lemmaVO.languageID);
			}
			else
			{
				string lemmaDesc = string.Empty;
				if(!CopyLemmaConfigData.lemmaTypeDescMap.TryGetValue(lemmaVO.type,out lemmaDesc))
				{
					lemmaDesc = StringUtils.combine(lemmaVO.name, ":",LanguageConfig.instance.getCommonString(lemmaVO.languageID));
					CopyLemmaConfigData.lemmaTypeDescMap.Add(lemmaVO.type,lemmaDesc);
				}
				lemmaContent = string.Format(lemmaDesc,lemmaVO.totalValue);
			}
			string lemmaPath = ResourcePath.getUIPath("BattleLemmaPF");
			GameObject lemmaGO = ApplicationControllerCenter.getInstance().loadApplicationController()
				.startLoadNow < GameObject  >(LoadApplicationController.LoadAssetType.GameObject,lemmaPath,lemmaPath,true,false,false);
			lemmaGO.transform.parent = this.lemmaContainer.transform;
			lemmaGO.transform.localPosition = Vector3.zero;
			lemmaGO.transform.localScale = Vector3.one;
			BattleLemma battleLemma = lemmaGO.GetComponent<BattleLemma>();
			battleLemma.initWrapperImmediate();
			battleLemma.descLabel.setText(lemmaContent);
			if(string.IsNullOrEmpty(lemmaVO.icon))
			{
				battleLemma.icon.spriteName = string.Empty;
				battleLemma.icon.hide();
				battleLemma.iconBg.hide();
			}
			else
			{
				battleLemma.icon.spriteName = lemmaVO.icon;
				battleLemma.icon.show();
				battleLemma.iconBg.show();
			}
			battleLemma.resort(lemmaVO.type == 0);
			// Slot n sits n heights and n gaps below offset. With offset 100, height 30, gap 5 and
			// two earlier lemmas, y is 100 - 60 - 10 = 30.
			battleLemma.transform.localPosition = new Vector3(lemmaOffset - battleLemma.width * 0.5f,offset - m_lemmas.Count * battleLemma.height - m_lemmas.Count * lemmaGap,0.0f);
			battleLemma.setParam(lemmaVO);
			// An activeCond of 0 means the lemma starts active. Otherwise it waits for
			// activeLemma.
			if(lemmaVO.activeCond == 0)
			{
				battleLemma.activeLemma();
			}
			else
			{
				battleLemma.deactiveLemma();
			}
			m_lemmas.Add(battleLemma);
		}

		/// <summary>
		/// Finds the first visible lemma whose ids contain lemmaID and records the ID in its
		/// activeIDs only once. The search stops at that lemma even when the ID was already active,
		/// so a later lemma sharing the ID is not touched.
		/// </summary>
		public void activeLemma(int lemmaID)
		{
			if(m_lemmas.Count <= 0)
			{
				return;
			}
			int i = 0,count = m_lemmas.Count;
			BattleLemmaVO lemmaVO = null;
			int index = -1;
			for(; i < count; ++i)
			{
				if(!m_lemmas[i].visible)
				{
					continue;
				}
				lemmaVO = m_lemmas[i].getParam() as BattleLemmaVO;
				if(null == lemmaVO)
				{
					continue;
				}
				index = lemmaVO.ids.IndexOf(lemmaID);
				if(index != -1)
				{
					index = lemmaVO.activeIDs.IndexOf(lemmaID);
					if(index == -1)
					{
						lemmaVO.activeIDs.Add(lemmaID);
						m_lemmas[i].activeLemma();
					}
					break;
				}
			}
		}

		/// <summary>
		/// Removes lemmaID from the first visible lemma that has it active. The lemma is
		/// deactivated only when no active IDs remain. With activeIDs {3, 4}, deactivating 3 leaves
		/// 4, so the lemma stays active.
		/// </summary>
		public void deactiveLemma(int lemmaID)
		{
			if(m_lemmas.Count <= 0)
			{
				return;
			}
			int i = 0,count = m_lemmas.Count;
			BattleLemmaVO lemmaVO = null;
			int index = -1;
			for(; i < count; ++i)
			{
				if(!m_lemmas[i].visible)
				{
					continue;
				}
				lemmaVO = m_lemmas[i].getParam() as BattleLemmaVO;
				if(null == lemmaVO)
				{
					continue;
				}
				index = lemmaVO.activeIDs.IndexOf(lemmaID);
				if(index != -1)
				{
					lemmaVO.activeIDs.RemoveAt(index);
					if(lemmaVO.activeIDs.Count <= 0)
					{
						m_lemmas[i].deactiveLemma();
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// Destroys the lemmas from the end of the list, so each RemoveAt is on the last element.
		/// </summary>
		public void clearLemmas()
		{
			BattleLemma lemma = null;
			while(m_lemmas.Count > 0)
			{
				lemma = m_lemmas[m_lemmas.Count - 1];
				m_lemmas.RemoveAt(m_lemmas.Count - 1);
				UIWrapperHelper.instance.destroy(lemma, true);
				lemma = null;
			}
		}
		
		/// <summary>
		/// Turns config 6's ascending thresholds into combo suits. Each suit covers from the
		/// previous threshold up to one below its own, and one extra suit starts at the last
		/// threshold with an end of 0. Values [10, 30, 50] give suits (0: 0-9), (1: 10-29), (2:
		/// 30-49) and (3: 50, 0). comboView.init runs even without config.
		/// </summary>
		protected void initBattleComboView()
		{
			if(comboView == null)
			{
				return;
			}
			ConstConfigData config = ConfigDataManagerCenter.getConstConfig(6);
			if(config != null)
			{
				List<int> values = config.getValueList();
				int c = values.Count;
				int i = 0;
				for(;i < c;++i)
				{
					if(i == 0)
					{
						comboView.addSuit(i,0,values[i] - 1);
					}
					else
					{
						comboView.addSuit(i,values[i - 1],values[i] - 1);
					}
					if(i == c -1)
					{
						comboView.addSuit(i + 1,values[i],0);
					}
				}
			}
			comboView.init();
		}
		
		/// <summary>
		/// Config 5 holds pairs of start and colour. Pair i's colour covers from the previous start
		/// up to start i minus 1, and the last colour is added again from its start with an end of
		/// 0. Values [5, 1, 20, 2] give (1: 0-4), (2: 5-19) and (2: 20, 0). An odd trailing value
		/// is ignored because half is truncated.
		/// </summary>
		protected void initHpBarView()
		{
			if(monsterHpBarView == null)
			{
				return;
			}
			ConstConfigData config = ConfigDataManagerCenter.getConstConfig(5);
			if(config != null)
			{
				List<int> values = config.getValueList();
				int half = (int)(values.Count * 0.5f);
				int start = 0;
				int colorIndex = 0;
				for(int i = 0; i < half; ++i)
				{
					start = values[i * 2];
					colorIndex = values[i * 2 + 1];
					if(i == 0)
					{
						monsterHpBarView.addSuit(colorIndex,0,start - 1);
					}
					else
					{
						monsterHpBarView.addSuit(colorIndex,values[(i - 1) * 2],start - 1);
					}
					if(i == half - 1)
					{
						monsterHpBarView.addSuit(colorIndex,start,0);
					}
				}
			}
		}

		/// <summary>
		/// Releases the big-skill key, then removes the handlers added by EnableTouch. Removing a
		/// new delegate works because delegates compare by target and method. The swipe handlers
		/// are removed only if m_currentIsSlashTouch is unchanged since EnableTouch.
		/// </summary>
		public void UnsubscribeEvent()
		{
			if(m_bEnableTouch == false)
			{
				return;
			}
			if(m_listener != null)
			{
				m_listener.onKeyUpEvent(1048576,false);
			}
			if(m_currentIsSlashTouch)
			{
				EasyTouch.On_SwipeStart -= new EasyTouch.SwipeStartHandler(On_SwipeStart);
				EasyTouch.On_Swipe -= new EasyTouch.SwipeHandler(On_Swipe);
				EasyTouch.On_SwipeEnd -= new EasyTouch.SwipeEndHandler(On_SwipeEnd);
			}
			EasyTouch.On_TouchStart -= new EasyTouch.TouchStartHandler(On_TouchStart);
			EasyTouch.On_TouchUp -= new EasyTouch.TouchUpHandler(On_TouchEnd);
			m_bEnableTouch = false;
			if(trail != null)
			{
				trail.SetActive(false);
			}
		}
		
		/// <summary>
		/// Subscribes the touch handlers once. The swipe handlers are subscribed only for slash
		/// careers, so normal-mode swipe skills and the trail apply only to them.
		/// </summary>
		public void EnableTouch()
		{
			// enable touch
			if(m_bEnableTouch == true)
			{
				return;
			}
			m_bEnableTouch = true;
			if(m_currentIsSlashTouch)
			{
				EasyTouch.On_SwipeStart += new EasyTouch.SwipeStartHandler(On_SwipeStart);
				EasyTouch.On_Swipe += new EasyTouch.SwipeHandler(On_Swipe);
				EasyTouch.On_SwipeEnd += new EasyTouch.SwipeEndHandler(On_SwipeEnd);
			}
			EasyTouch.On_TouchStart += new EasyTouch.TouchStartHandler(On_TouchStart); 
			EasyTouch.On_TouchUp += new EasyTouch.TouchUpHandler(On_TouchEnd);
		}

		/// <summary>
		/// Caches the virtual key listener on first use. In normal mode, touches in the left strip
		/// are dropped before any start state is recorded. In touch mode, the point attack fires at
		/// once, and point careers also show the effect at the touch.
		/// </summary>
		public void On_TouchStart(Gesture gesture)
		{
			if(m_listener == null)
			{
				m_listener = ApplicationControllerCenter.getInstance().virtualKeyApplicationController().getVirtualKeyEventListener();
			}
			
			Vector2 normalizedPosition = gesture.NormalizedPosition();
			if (m_eKillMode == KillMode.eNormalMode && normalizedPosition.x < TOUCH_LEFT) 
			{
				return;
			}
			m_vDragStartPos = normalizedPosition;
			this.m_currentSlashStartPos = gesture.position;
			this.m_dTouchStartTime = UnityEngine.Time.time;

			if(m_eKillMode == KillMode.eTouchMode)
			{
				touchAttack(m_currentSlashStartPos);
				if(!m_currentIsSlashTouch)
				{
					createTouchEffect(m_currentSlashStartPos, true);
				}
			}
			else if(m_eKillMode == KillMode.eScratchMode)
			{ //did nothing
			}
		}

		/// <summary>
		/// The effect spawns only for the first finger and only outside the left strip in normal
		/// mode. updatePos is false here, so it appears at m_currentEffectPosition, not at the
		/// swipe position.
		/// </summary>
		private void On_SwipeStart(Gesture gesture)
		{
			if(m_eKillMode == KillMode.eTouchMode && !m_currentIsSlashTouch)
			{
				return;
			}
			Vector2 normalizedPosition = gesture.NormalizedPosition();
			if (m_eKillMode == KillMode.eNormalMode && normalizedPosition.x < TOUCH_LEFT) 
			{
				return;
			}
			if(gesture.fingerIndex == 0)
			{
				createTouchEffect(gesture.position);
			}
		}
		
		/// <summary>
		/// In slash touch mode, the trail follows the finger in UI space. In other modes, it
		/// follows the touch projected 5 units into the world. Normal mode then classifies the
		/// swipe once per touch. Vertical checks come first, so a diagonal counts as vertical. From
		/// y 0.40 to 0.56, the difference is 0.16, which is above 0.15, so key 16 is pressed.
		/// </summary>
		private void On_Swipe(Gesture gesture)
		{
			if(m_eKillMode == KillMode.eTouchMode)
			{
				if(!m_currentIsSlashTouch)
				{
					return;
				}
				Vector2 normalizedPosition = gesture.NormalizedPosition();
				if (normalizedPosition.x < TOUCH_LEFT) 
				{
					return;
				}
				Vector3 worldPos = Vector3.zero;
				UIUtility.screenToUIPosition(gesture.position,ref worldPos);
				if(trail != null)
				{
					trail.transform.position = worldPos;
				}
			}
			else
			{
				if (trail != null)
				{
					Vector2 normalizedPosition = gesture.NormalizedPosition();
					if (normalizedPosition.x < TOUCH_LEFT) 
					{
						return;
					}
					trail.transform.position = gesture.GetTouchToWordlPoint(5);

					if(m_eKillMode == KillMode.eScratchMode)
					{
						return;
					}

					if (m_dTouchStartTime == 0)
					{
						return;
					}
					m_nSkillKeyCode = 0;
					int cd = 0;
					if(normalizedPosition.y - m_vDragStartPos.y > MiniScratchDis)
					{
						m_nSkillKeyCode = 16;
					}
					else if(m_vDragStartPos.y - normalizedPosition.y >= MiniScratchDis)
					{
						m_nSkillKeyCode = 64;
					}
					else if(Math.Abs(normalizedPosition.x - m_vDragStartPos.x) >= MiniScratchDis)
					{
						m_nSkillKeyCode = 128;
					}
					else
					{
						return;
					}

					// Zeroing the start time stops the same touch from firing another key or a tap
					// attack.
					m_dTouchStartTime = 0;

					if(m_listener == null)
					{
						return;
					}

					if (m_nSkillKeyCode != 0) {
						m_listener.onKeyDownEvent(m_nSkillKeyCode, cd, false);
					}
				}
			}
		}
		
		/// <summary>
		/// Hides the trail and releases any swipe key. Zeroing the start time keeps the touch-up
		/// handler from also treating the touch as a tap.
		/// </summary>
		private void On_SwipeEnd(Gesture gesture)
		{
			if(m_eKillMode == KillMode.eTouchMode && !m_currentIsSlashTouch)
			{
				return;
			}
			
			if(trail != null)
			{
				trail.SetActive(false);
			}
			
			if(m_nSkillKeyCode != 0)
			{
				if (m_listener != null) 
				{
					m_listener.onKeyUpEvent(m_nSkillKeyCode, false);
				}
				m_nSkillKeyCode = 0;
				m_dTouchStartTime = 0;
			}
		}
		
		/// <summary>
		/// A normal-mode tap with no classified swipe presses key 32, and Update releases it later.
		/// Touch mode releases the big-skill key and tries the slash attack from the touch start to
		/// this end point.
		/// </summary>
		private void On_TouchEnd(Gesture gesture)
		{
			if (m_eKillMode == KillMode.eNormalMode)
			{
				if (m_listener == null)
					return;

				if(m_nSkillKeyCode == 0 && m_dTouchStartTime > 0) //普攻
				{
					m_dTouchStartTime = 0;
					m_bAttackKeySetFrame = true;
					m_nAttackKeyCode = 32;
					if(m_listener != null)
					{
						m_listener.onKeyDownEvent(m_nAttackKeyCode,0,false);
					}
				}
			}
			else
			{
				if(m_eKillMode == KillMode.eTouchMode)
				{
					if(m_listener != null)
					{
						m_listener.onKeyUpEvent(1048576,false);
					}
					touchEndAttack(gesture.position);
				}
				m_dTouchStartTime = 0;
			}
		}
		
		/// <summary>
		/// Releases the tap attack key one Update after the press, because the first call only
		/// clears m_bAttackKeySetFrame.
		/// </summary>
		private void Update()
		{
			if (m_bAttackKeySetFrame)
			{
				m_bAttackKeySetFrame = false;
				return;
			}
			if(m_nAttackKeyCode != 0)
			{
				if(m_listener != null)
				{
					m_listener.onKeyUpEvent(m_nAttackKeyCode,false);
				}
				m_nAttackKeyCode = 0;
			}
		}
		
		/// <summary>
		/// Sends key down only if the key's bit in m_nKeyCode is not set yet, then sets it.
		/// </summary>
		private void CheckKeyCodeDown(int keycode)
		{
			if ((m_nKeyCode & keycode) == 0)
			{
				m_nKeyCode |= keycode;
				if(m_listener != null)
				{
					m_listener.onKeyDownEvent(keycode, 0, false);
				}
			}
		}
		
		/// <summary>
		/// Sends key up only for keys whose bit in m_nKeyCode is set.
		/// </summary>
		private void CheckKeyCodeUp(int keycode)
		{
			if ((m_nKeyCode & keycode) != 0)
			{
				if(m_listener != null)
				{
					m_listener.onKeyUpEvent(keycode, false);
				}
			}
		}
		
		private void touchAttack(Vector2 pos)
		{
			doBigSkillPointAttack(pos);
		}

		/// <summary>
		/// Fires the point-aimed big skill unless its attack cooldown is running. Slash careers
		/// stop after the key press and the desters reset, since their aim comes at touch end. With
		/// notifyKey false, no key, local attack frame or sync is sent. Only the aim data is stored
		/// and the cooldown reset.
		/// </summary>
		public void doBigSkillPointAttack(Vector2 pos,bool notifyKey = true)
		{
			if(myFighter == null)
			{
				myFighter = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter();
				// The cast throws InvalidCastException if the player's fighter is not an
				// SGamePlayer.
				myGamePlayer = (SGamePlayer)myFighter;
			}
			
			if(myFighter.getPlayerDataMediator().getBigSkillAttackCDRemain() > 0.0f)
			{
				return;
			}

			if(notifyKey && m_listener != null)
			{
				m_listener.onKeyDownEvent(1048576,0,false);
			}
			
			desters.Clear();

			if(m_currentIsSlashTouch)
			{
				return;
			}
			tryTurnBigSkillCamera(pos);
			// Without a scene part config, the distance stays infinite, and getClosestPosition
			// then limits the ray to 100.
			float distance = Mathf.Infinity;
			CopyPartConfigData config = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as CopyPartConfigData;
			if (config != null)
			{
				distance = config.bigSkillDistance;
			}
			Vector3 minPoint = Vector3.zero;
			Vector3 direction = Vector3.zero;
			getClosestPosition(pos,ref minPoint,ref direction,distance);
			myGamePlayer.getPlayerData().setBigSkillDistance(distance);
			myGamePlayer.getPlayerData().setBigSkillDestination(minPoint);
			myGamePlayer.getPlayerData().setBigSkillDirection(new Vector3(Mathf.Infinity,Mathf.Infinity,Mathf.Infinity));
			
			Vector3 position = Vector3.zero;
			// The skill's origin depends on the config ID. ID 1 uses 0.8 of the player's height,
			// ID 2 uses the UI origin in world space, and ID 3 uses full height plus 0.15 in z.
			// Any other ID keeps Vector3.zero.
			if(myGamePlayer.getPlayerData().getConfigID() == 1)
			{
				position = myGamePlayer.getPosition() + new Vector3(0.0f,myGamePlayer.getPlayerHeight() * 0.8f,0.0f);
			}
			else if(myGamePlayer.getPlayerData().getConfigID() == 2)
			{
				UIUtility.uiToWorldPosition(Vector3.zero,ref position,false);
			}
			else if(myGamePlayer.getPlayerData().getConfigID() == 3)
			{
				position = myGamePlayer.getPosition() + new Vector3(0.0f,myGamePlayer.getPlayerHeight(),0.15f);
			}

			// Saved before the camera offset, so the trail effect is placed at the unshifted spot.
			m_currentEffectPosition = position;
			position += Camera.main.transform.forward * bigSkillSpotOffset;
			myGamePlayer.getPlayerData().setBigSkillPosition(position);
			myGamePlayer.getPlayerData().setBigSkillForward(minPoint - position);
			myGamePlayer.getPlayerData().setBigSkillAngle(0.0f);
			myFighter.getPlayerDataMediator().resetBigSkillAttackCDRemain();
			if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE))
			{
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("BATTLE_BIGSKILL_CLICK");
			}
			
			if(notifyKey)
			{
				// In host sync mode, a client that is not the host skips the local attack frame
				// and marks the sync as move type 17 rather than 5.
				bool isSelf = BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Host && !ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost();
				if(!isSelf)
				{
					myGamePlayer.onAttackFrame(null,99,desters);
				}
				if(BattleSyncSettings.KeyCodeSyncMode != BattleSyncSettings.SyncMode.Local)
				{
					EntityMove vo = new EntityMove();
					vo.entity_id = myGamePlayer.getPlayerData().getUID();
					vo.move_type = isSelf? 17 : 5;
					vo.keycode = 1048576;
					vo.random = myGamePlayer.getPlayerDataMediator().getRandomIndex();
					// World coordinates are scaled by posRate and truncated toward zero to fit the
					// integer sync fields.
					vo.dest_x = (int)(minPoint.x * SGamePlayer.posRate);
					vo.dest_y = (int)(minPoint.y * SGamePlayer.posRate);
					vo.dest_z = (int)(minPoint.z * SGamePlayer.posRate);
					vo.param1 = 1048576;
					ApplicationFacade.getInstance().SendNotification("SYNC_PLAYER_MOVE",vo);
				}
			}
		}
		
		private void touchEndAttack(Vector2 endPos)
		{
			this.doBigSkillSlashAttack(this.m_currentSlashStartPos,endPos);
		}

		/// <summary>
		/// Fires the slash-aimed big skill for slash careers. It aims at the midpoint of the slash,
		/// so a slash from (100,200) to (300,400) targets the ray through (200,300). The slash
		/// angle is stored and also synced in the current_hp field, scaled by posRate. Move types
		/// are 18 for a non-host client in host mode and 6 otherwise.
		/// </summary>
		public void doBigSkillSlashAttack(Vector3 slashStartPos,Vector2 endPos)
		{
			if(myFighter == null)
			{
				myFighter = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter();
				myGamePlayer = (SGamePlayer)myFighter;
			}
			
			if(myFighter.getPlayerDataMediator().getBigSkillAttackCDRemain() > 0.0f)
			{
				return;
			}

			desters.Clear();
			
			if(!m_currentIsSlashTouch)
			{
				return;
			}
			tryTurnBigSkillCamera(endPos);
			float distance = Mathf.Infinity;
			CopyPartConfigData config = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as CopyPartConfigData;
			if(config != null)
			{
				distance = config.bigSkillDistance;
			}
			Vector2 pos = Vector2.Lerp(slashStartPos,endPos,0.5f);
			Vector3 minPoint = Vector3.zero;
			Vector3 direction = Vector3.zero;
			getClosestPosition(pos,ref minPoint,ref direction,distance);
			myGamePlayer.getPlayerData().setBigSkillDistance(distance);
			myGamePlayer.getPlayerData().setBigSkillDestination(minPoint);
			myGamePlayer.getPlayerData().setBigSkillDirection(new Vector3(Mathf.Infinity,Mathf.Infinity,Mathf.Infinity));
			
			Vector3 position = Vector3.zero;
			float angle = 0.0f;
			if(myGamePlayer.getPlayerData().getConfigID() == 1)
			{
				position = myGamePlayer.getPosition() + new Vector3(0.0f,myGamePlayer.getPlayerHeight() * 0.8f,0.0f);
			}
			else if(myGamePlayer.getPlayerData().getConfigID() == 2)
			{
				UIUtility.uiToWorldPosition(Vector3.zero,ref position,false);
			}
			else if(myGamePlayer.getPlayerData().getConfigID() == 3)
			{
				position = myGamePlayer.getPosition() + new Vector3(0.0f,myGamePlayer.getPlayerHeight() * 0.95f,0.0f);
			}
			m_currentEffectPosition = position;
			position += Camera.main.transform.forward * bigSkillSpotOffset;
			myGamePlayer.getPlayerData().setBigSkillPosition(position);
			myGamePlayer.getPlayerData().setBigSkillForward(minPoint - position);
			angle = getSlashAngle(slashStartPos,endPos);
			myGamePlayer.getPlayerData().setBigSkillAngle(angle);
			myFighter.getPlayerDataMediator().resetBigSkillAttackCDRemain();
			if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE))
			{
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("BATTLE_BIGSKILL_CLICK");
			}
			bool isSelf = BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Host && !ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost();
			if(!isSelf)
			{
				myGamePlayer.onAttackFrame(null,99,desters);
			}
			if(BattleSyncSettings.KeyCodeSyncMode != BattleSyncSettings.SyncMode.Local)
			{
				EntityMove vo = new EntityMove();
				vo.entity_id = myGamePlayer.getPlayerData().getUID();
				vo.move_type = isSelf? 18 : 6;
				vo.keycode = 1048576;
				vo.random = myGamePlayer.getPlayerDataMediator().getRandomIndex();
				vo.dest_x = (int)(minPoint.x * SGamePlayer.posRate);
				vo.dest_y = (int)(minPoint.y * SGamePlayer.posRate);
				vo.dest_z = (int)(minPoint.z * SGamePlayer.posRate);
				vo.current_hp = (int)(angle * SGamePlayer.posRate);
				vo.param1 = 1048576;
				ApplicationFacade.getInstance().SendNotification("SYNC_PLAYER_MOVE",vo);
			}
		}

		/// <summary>
		/// Turns the second-person camera when the touch lands in the config's left or right border
		/// band of the UI width. With a width of 1280 and both percents at 0.1, the borders are at
		/// -512 and 512, so a touch at pixel x -600 turns left. It does nothing during a function
		/// guide or when the touch is not on the UI.
		/// </summary>
		protected void tryTurnBigSkillCamera(Vector2 touchPos)
		{
			if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FUNCTION_GUIDE_NOW))
			{
				return;
			}
			Vector3 pixelPos = Vector3.zero;
			if(UIUtility.screenToUIPosition(touchPos,ref pixelPos))
			{
				pixelPos = UIWrapperLayout.instance.globalToPixel(pixelPos);
				CopyPartConfigData config = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as CopyPartConfigData;
				if(config == null)
				{
					return;
				}
				float pixelWidth = GameCommonInfo.GAME_UI_WIDTH;
				float leftBorderPos = -pixelWidth * 0.5f + config.bigSkillLeftBorderPercent * pixelWidth;
				float rightBorderPos = pixelWidth * 0.5f - config.bigSkillRightBorderPercent * pixelWidth;
				if(pixelPos.x < leftBorderPos)
				{
					SecondPersonCamera secondPersonCamera = Camera.main.GetComponent < SecondPersonCamera >();
					if(secondPersonCamera != null)
					{
						secondPersonCamera.turnLeft(config.bigSkillCellAngle,config.bigSkillRotationSpeed,config.bigSkillLeftAngle);
					}
				}
				else if(pixelPos.x > rightBorderPos)
				{
					SecondPersonCamera secondPersonCamera = Camera.main.GetComponent < SecondPersonCamera >();
					if(secondPersonCamera != null)
					{
						secondPersonCamera.turnRight(config.bigSkillCellAngle,config.bigSkillRotationSpeed,config.bigSkillRightAngle);
					}
				}
			}
		}
		
		/// <summary>
		/// Clones the touch effect into trail on first use. updatePos places it at the touch's UI
		/// position. Otherwise it goes to the last big-skill spot, with bigSkillSpotOffset added to
		/// z in both cases. reactive deactivates it first, so its components are re-enabled even if
		/// it was already active.
		/// </summary>
		protected void createTouchEffect(Vector2 pos,bool updatePos = false, bool reactive = false)
		{
			if(m_currentBigSkillTouchEffect == null)
			{
				return;
			}
			if(trail == null)
			{
				trail = UIWrapperHelper.instance.clone(m_currentBigSkillTouchEffect, this.gameObject);
			}
			if(updatePos)
			{
				Vector3 worldPos = Vector3.zero;
				UIUtility.screenToUIPosition(pos,ref worldPos);
				trail.transform.position = worldPos + new Vector3(0.0f,0.0f,bigSkillSpotOffset);
			}
			else
			{
				trail.transform.position = m_currentEffectPosition + new Vector3(0.0f,0.0f,bigSkillSpotOffset);
			}
			if(reactive)
			{
				trail.SetActive(false);
			}
			trail.SetActive(true);
		}

		/// <summary>
		/// Casts the touch ray through every hit on the big-skill layers and keeps the hit point
		/// nearest the player, not the camera, because RaycastAll does not return hits sorted by
		/// distance. All non-self hit objects are added once to desters. With no hit, the point is
		/// 10 units along the ray and the result is false.
		/// </summary>
		protected bool getClosestPosition(Vector2 touchPosition,ref Vector3 minPoint,ref Vector3 dir,float distance)
		{
			if(distance == Mathf.Infinity)
			{
				distance = 100.0f;
			}
			Vector3 myPos = myGamePlayer.getPosition(); 
			float disTemp = -1.0f;
			float dis = 0.0f;
			int nCount = 0;
			minPoint = Vector3.zero;
			Ray ray = UnityEngine.Camera.main.ScreenPointToRay(touchPosition);
			dir = ray.direction;
			RaycastHit[] results = Physics.RaycastAll(ray, distance, GameCommonInfo.getBigSkillFocusAvailableLayers());
			this.nInfoCount = results.Length;
			RoleSpriteConfig config = null;
			for (int i = 0; i < nInfoCount; ++i) 
			{
				RaycastHit info = results[i];
				if(this.gameObject != info.collider.gameObject)
				{
					config = info.collider.gameObject.GetComponent<RoleSpriteConfig>();
					if (config != null && config.uniqueID == GameCommonInfo.MY_UID) 
					{
						// 跳过自己
						continue;
					}
					if(!desters.Contains(info.collider.gameObject))
					{
						desters.Add(info.collider.gameObject);
					}
					if(disTemp < 0.0f)
					{
						disTemp = Vector3.Distance(info.point,myPos);
						minPoint = info.point;
						nCount ++;
					}
					else
					{
						dis = Vector3.Distance(info.point,myPos);
						if(dis < disTemp)
						{
							disTemp = dis;
							minPoint = info.point;
							nCount ++;
						}
					}
				}
			}
			if(nCount <= 0)
			{
				minPoint = ray.GetPoint(10.0f);
			}
			return nCount > 0;
		}

		/// <summary>
		/// Vector2.Angle gives 0 to 180 from straight up. Leftward slashes are made positive and
		/// others negative. A slash toward (-1,1) gives 45, toward (1,1) gives -45, and straight
		/// down gives -180.
		/// </summary>
		protected float getSlashAngle(Vector2 start, Vector2 end)
		{
			Vector2 dir = end - start;
			float angle = 0.0f;
			if(dir.x < 0.0f) 
			{
				angle = Vector2.Angle(Vector2.up,dir);
			}
			else
			{
				angle = -Vector2.Angle(Vector2.up,dir);;
			}
			return angle;
		}

		/// <summary>
		/// Takes the last free sniper, or clones a new one beside the template and adds the
		/// component if missing. New clones are marked so disabling does not destroy them. The
		/// sniper is then listed as busy.
		/// </summary>
		protected SPlayerSniper getSniper()
		{
			SPlayerSniper ret = null;
			if(m_freeBigSkillSnipers.Count > 0)
			{
				ret = m_freeBigSkillSnipers[m_freeBigSkillSnipers.Count - 1];
				m_freeBigSkillSnipers.RemoveAt(m_freeBigSkillSnipers.Count - 1);
			}
			else
			{
				GameObject go = UIWrapperHelper.instance.clone(sniperTemplate.gameObject, sniperTemplate.transform.parent.gameObject);
				ret = go.GetComponent < SPlayerSniper >();
				if(null == ret)
				{
					ret = go.AddComponent < SPlayerSniper >();
				}
				UIWrapperHelper.instance.setDontDestroyOnDisable(ret.gameObject, true);
			}
			if(!m_busyBigSkillSnipers.Contains(ret))
			{
				m_busyBigSkillSnipers.Add(ret);
			}
			return ret;
		}

		/// <summary>
		/// Detaches the fighter, then hides the sniper and returns it to the free list once. It
		/// does not touch the busy list, so callers must remove it there.
		/// </summary>
		protected void recycleSniper(SPlayerSniper sniper)
		{
			sniper.setFightPlayer(null);
			if(!m_freeBigSkillSnipers.Contains(sniper))
			{
				sniper.hide();
				m_freeBigSkillSnipers.Add(sniper);
			}
		}

		/// <summary>
		/// Places a sniper at 0.7 of the fighter's height and links the fighter and the sniper to
		/// each other.
		/// </summary>
		public void showSniper(IFightPlayer fightPlayer)
		{
			SPlayerSniper sniper = getSniper();
			sniper.updateSniper(fightPlayer.getPosition() + new Vector3(0.0f,fightPlayer.getPlayerHeight() * 0.7f,0.0f));
			sniper.show();
			sniper.setFightPlayer(fightPlayer);
			fightPlayer.setBattleSniper(sniper);
		}

		public void removeSniper(IFightPlayer fightPlayer)
		{
			if(m_sniperCacheMap.ContainsKey(fightPlayer.getID()))
			{
				m_sniperCacheMap.Remove(fightPlayer.getID());
			}
			SPlayerSniper sniper = fightPlayer.getBattleSniper();
			if(null != sniper)
			{
				fightPlayer.setBattleSniper(null);
				if(m_busyBigSkillSnipers.Contains(sniper))
				{
					m_busyBigSkillSnipers.Remove(sniper);
				}
				recycleSniper(sniper);
			}
		}

		/// <summary>
		/// Unlinks every busy sniper from its fighter, recycles it, and then empties the busy list
		/// in one step.
		/// </summary>
		public void hideSnipers()
		{
			if(m_busyBigSkillSnipers.Count > 0)
			{
				IFightPlayer fightPlayer = null;
				int i,count = m_busyBigSkillSnipers.Count;
				for(i = count - 1; i >= 0; --i)
				{
					fightPlayer = m_busyBigSkillSnipers[i].getFightPlayer();
					if(null != fightPlayer)
					{
						fightPlayer.setBattleSniper(null);
					}
					recycleSniper(m_busyBigSkillSnipers[i]);
				}
				m_busyBigSkillSnipers.Clear();
			}
		}

		/// <summary>
		/// Hides the pooled free snipers only. Busy snipers are left as they are.
		/// </summary>
		public void resetSnipers()
		{
			if(m_freeBigSkillSnipers.Count > 0)
			{
				int i,count = m_freeBigSkillSnipers.Count;
				for(i = count - 1; i >= 0; --i)
				{
					m_freeBigSkillSnipers[i].hide();
				}
			}
		}

		/// <summary>
		/// Like hideSnipers, but the fighters keep their sniper references.
		/// </summary>
		public void clearSnipers()
		{
			if(m_busyBigSkillSnipers.Count > 0)
			{
				int i,count = m_busyBigSkillSnipers.Count;
				for(i = count - 1; i >= 0; --i)
				{
					recycleSniper(m_busyBigSkillSnipers[i]);
				}
				m_busyBigSkillSnipers.Clear();
			}
		}

		/// <summary>
		/// Attaches a sniper to each enemy monster that can be targeted. It skips the local player,
		/// group 1, non-monsters, subtypes other than common and secret, fighters in or readying
		/// show time, and fighters invisible in logic. No check for an existing sniper is made
		/// here.
		/// </summary>
		public void initSnipers(List < IPlayer > players)
		{
			if(null != players && players.Count > 0)
			{
				int i,count = players.Count;
				for(i = 0; i < count; ++i)
				{
					if(players[i].getRoleData().uniqueID == GameCommonInfo.MY_UID)
					{
						continue;
					}
					if(players[i].getRoleData().groupID == 1)
					{
						continue;
					}
					if(players[i].getRoleData().getType() != RoleData.RoleType.TYPE_MONSTER)
					{
						continue;
					}
					if(players[i].getRoleData().getSubType() != CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON && players[i].getRoleData().getSubType() != CopyItemConfig.ItemSubType.SECRET)
					{
						continue;
					}
					if(players[i].getFighter().getPlayerSprite().getIsShowTime())
					{
						continue;
					}
					if(players[i].getFighter().getPlayerSprite().getIsShowTimeReady())
					{
						continue;
					}
					if(players[i].getFighter().getPlayerDataMediator().getInvisibleInLogic())
					{
						continue;
					}
					showSniper(players[i].getFighter());
				}
			}
		}
		
		/// <summary>
		/// Sets the maximum active count from config 47, defaulting to 3. The pool is topped up to
		/// twice that, so 3 gives 6 icons. New icons are parked at faraway and left shown.
		/// </summary>
		protected void initLocateIcons()
		{
			int activeCount = 3;
			ConstConfigData config = ConfigDataManagerCenter.getConstConfig(47);
			if(config != null)
			{
				activeCount = config.getFirstIntValue();
			}
			BattleLocateIcon.setMaxActiveCount(activeCount);
			activeCount *= 2;
			if(m_freeLocateIcons.Count < activeCount)
			{
				BattleLocateIcon icon = null;
				while(m_freeLocateIcons.Count < activeCount)
				{
					icon = createLocateIcon();
					icon.transform.position = GameCommonInfo.faraway;
					icon.show();
					m_freeLocateIcons.Add(icon);
				}
			}
		}

		/// <summary>
		/// Puts the role type value in the high 32 bits and adds the uid. Type value 1 with uid 7
		/// gives 4294967303, so NPC and player keys with the same number do not collide.
		/// </summary>
		protected long getLocateIconKey(RoleData.RoleType type,int uid)
		{
			return ((long)type << 32) + uid;
		}
		
		/// <summary>
		/// Tags NPCs of type 8 with a locate icon, except in the freshman scene and for treasures
		/// in state 1. Icon 20001 is used for NPC param 10 or less, and 20002 otherwise. The key
		/// blocks a second icon for the same NPC param.
		/// </summary>
		public void showLocateIcon(ISceneNPCObject npc)
		{
			if(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene() == GameCommonInfo.FRESHMAN_SCENE)
			{
				return;
			}
			if(npc.getNPCType() != 8)
			{
				return;
			}
			if (npc is TreasureNPCObject && (npc as TreasureNPCObject).getCurrentState() == 1)
			{
				return;
			}
			long key = getLocateIconKey(RoleData.RoleType.TYPE_NPC,npc.getNPCParam());
			if(m_locateCacheMap.ContainsKey(key))
			{
				return;
			}
			m_locateCacheMap.Add(key,true);
			BattleLocateIcon icon = getLocateIcon();
			icon.setIcon(npc.getNPCParam() <= 10? 20001 : 20002);
			icon.updateLocate(npc.getPosition() + new Vector3(0.0f,npc.getHeight() * 0.7f,0.0f));
			icon.activeItem(true);
			npc.setBattleLocateIcon(icon);
		}

		/// <summary>
		/// Mirrors the sniper filters for monsters. The key uses TYPE_PLAYER with the role's unique
		/// ID, and the icon ID is the monster's subtype value.
		/// </summary>
		public void showLocateIcon(IPlayer player)
		{
			if(player.getRoleData().groupID == 1)
			{
				return;
			}
			if(player.getRoleData().getType() != RoleData.RoleType.TYPE_MONSTER)
			{
				return;
			}
			if(player.getRoleData().getSubType() != CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON && player.getRoleData().getSubType() != CopyItemConfig.ItemSubType.SECRET)
			{
				return;
			}
			long key = getLocateIconKey(RoleData.RoleType.TYPE_PLAYER,player.getRoleData().uniqueID);
			if(m_locateCacheMap.ContainsKey(key))
			{
				return;
			}
			m_locateCacheMap.Add(key,true);
			BattleLocateIcon icon = getLocateIcon();
			icon.setIcon((int)player.getRoleData().getSubType());
			icon.updateLocate(player.getPosition3() + new Vector3(0.0f,player.getPlayerHeight() * 0.7f,0.0f));
			icon.activeItem(false);
			player.getFighter().setBattleLocateIcon(icon);
		}

		/// <summary>
		/// Drops the cache key and recycles the icon attached to the NPC, if any. Only type 8 NPCs
		/// are handled, matching showLocateIcon.
		/// </summary>
		public void removeLocateIcon(ISceneNPCObject npc)
		{
			if(npc == null)
			{
				return;
			}
			if(npc.getNPCType() != 8)
			{
				return;
			}
			long key = getLocateIconKey(RoleData.RoleType.TYPE_NPC,npc.getNPCParam());
			if(m_locateCacheMap.ContainsKey(key))
			{
				m_locateCacheMap.Remove(key);
			}
			BattleLocateIcon icon = npc.getBattleLocateIcon();
			if(null != icon)
			{
				npc.setBattleLocateIcon(null);
				if(m_busyLocateIcons.Contains(icon))
				{
					m_busyLocateIcons.Remove(icon);
				}
				recycleLocateIcon(icon);
			}
		}

		/// <summary>
		/// The filters must match showLocateIcon(IPlayer). Otherwise its key would stay cached and
		/// block the icon from showing again.
		/// </summary>
		public void removeLocateIcon(IPlayer player)
		{
			if(player.getRoleData().groupID == 1)
			{
				return;
			}
			if(player.getRoleData().getType() != RoleData.RoleType.TYPE_MONSTER)
			{
				return;
			}
			if(player.getRoleData().getSubType() != CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON && player.getRoleData().getSubType() != CopyItemConfig.ItemSubType.SECRET)
			{
				return;
			}
			long key = getLocateIconKey(RoleData.RoleType.TYPE_PLAYER,player.getRoleData().uniqueID);
			if(m_locateCacheMap.ContainsKey(key))
			{
				m_locateCacheMap.Remove(key);
			}
			BattleLocateIcon icon = player.getFighter().getBattleLocateIcon();
			if(null != icon)
			{
				player.getFighter().setBattleLocateIcon(null);
				if(m_busyLocateIcons.Contains(icon))
				{
					m_busyLocateIcons.Remove(icon);
				}
				recycleLocateIcon(icon);
			}
		}

		/// <summary>
		/// Hides the free pooled icons only. Busy icons are left as they are.
		/// </summary>
		public void resetLocateIcons()
		{
			if(m_freeLocateIcons.Count > 0)
			{
				int i,count = m_freeLocateIcons.Count;
				for(i = count - 1; i >= 0; --i)
				{
					m_freeLocateIcons[i].hide();
				}
			}
		}
		
		/// <summary>
		/// Recycles all busy icons and forgets every cached key. The NPCs and fighters keep their
		/// icon references.
		/// </summary>
		public void clearLocateIcons()
		{
			if(m_busyLocateIcons.Count > 0)
			{
				int i,count = m_busyLocateIcons.Count;
				for(i = count - 1; i >= 0; --i)
				{
					recycleLocateIcon(m_busyLocateIcons[i]);
				}
				m_busyLocateIcons.Clear();
			}
			m_locateCacheMap.Clear();
		}
		
		/// <summary>
		/// Deactivates the icon and returns it to the free list once. Callers remove it from the
		/// busy list themselves.
		/// </summary>
		protected void recycleLocateIcon(BattleLocateIcon locateIcon)
		{
			if(!m_freeLocateIcons.Contains(locateIcon))
			{
				locateIcon.deactiveItem();
				m_freeLocateIcons.Add(locateIcon);
			}
		}
		
		/// <summary>
		/// Reuses the most recently freed icon, or creates one when the pool is empty, and records
		/// it as busy.
		/// </summary>
		protected BattleLocateIcon getLocateIcon()
		{
			BattleLocateIcon ret = null;
			if(m_freeLocateIcons.Count > 0)
			{
				ret = m_freeLocateIcons[m_freeLocateIcons.Count - 1];
				m_freeLocateIcons.RemoveAt(m_freeLocateIcons.Count - 1);
			}
			else
			{
				ret = createLocateIcon();
			}
			if(!m_busyLocateIcons.Contains(ret))
			{
				m_busyLocateIcons.Add(ret);
			}
			return ret;
		}
		
		/// <summary>
		/// Clones the template beside itself and gives the clone the next value of the static ID
		/// counter. It is marked so disabling does not destroy it.
		/// </summary>
		protected BattleLocateIcon createLocateIcon()
		{
			GameObject go = UIWrapperHelper.instance.clone(locateIconTemplate.gameObject, locateIconTemplate.transform.parent.gameObject);
			BattleLocateIcon ret = go.GetComponent < BattleLocateIcon >();
			ret.id = ++BattleLocateIcon.locateIconIdCounter;
			ret.initWrapperImmediate();
			UIWrapperHelper.instance.setDontDestroyOnDisable(ret.gameObject, true);
			return ret;
		}
	}
}
