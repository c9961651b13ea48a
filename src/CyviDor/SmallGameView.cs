/*
 * Drives the small-game panel in campus mode, covering the pre-game lobby and the in-game HUD. The
 * window's owner first calls reset to read the game, grade, entrance and type from the campus
 * controller and to decide whether this player may press start. Next, updateStartShow shows the
 * lobby, and updatePlayShow switches to the play view. During play, the countdown digits, the two
 * rows of light sprites, the pass and win counts, and the time-up and card-flip effects are
 * updated. The start and world-invite button handlers turn the cached ids into notifications sent
 * through ApplicationFacade.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.activity;
using com.bridano.v2.campus;
using com.bridano.v2.copy;

namespace CyviDor
{
	internal class SmallGameView : UIWindowWrapper, IUIButtonWrapperEventListener
	{
		public UIWrapper m_startWrapper;
		public UIWrapper m_playWrapper;
		public UIWrapper m_TimeCountWrapper;
		public UIImageButtonWrapper m_btnPause;
		public UISpriteWrapper m_TimeLight;
		public UISpriteWrapper m_TimeLabelShi;
		public UISpriteWrapper m_TimeLabelGe;
		public UISpriteWrapper m_PassCounts;
		public UIButtonWrapper m_btnStartGame;
		public UIButtonWrapper m_btnInviteFriend;
		public UIImageButtonWrapper m_btnInviteWorld;
		public UIImageButtonWrapper m_btnClose;
		public UISpriteWrapper m_leftBackGroundStart;
		public UISpriteWrapper m_rightBackGroundStart;
		public UILabelWrapper m_inviteFriendLabel;
		public LayoutWrapper m_inviteWrapper;
		public List<UIEffectHookWrapper> m_imgLogoList;
		public UIEffectHookWrapper m_ninjiaBombEffect;
		public UISpriteWrapper m_imgLogo;
		public UIWrapper m_passCountWrapper;
		public UILabelWrapper m_winCountLabel;

		/// <summary>
		/// Twenty cloned light sprites for the left side, built in onInitWrapperCreate. Index 0
		/// sits nearest the centre, and each higher index sits 20 units further left.
		/// </summary>
		private List<UISpriteWrapper> m_TimeLeftLableList;

		/// <summary>
		/// Twenty cloned light sprites for the right side. Index 0 is at x 150, and each higher
		/// index sits 20 units further right, so lit lights grow outward from the centre on both
		/// sides.
		/// </summary>
		private List<UISpriteWrapper> m_TimeRightLableList;

		public SmallGamePlayerItemWrapper m_PlayerCaptain;

		public SmallGamePlayerItemWrapper m_PlayerMember;

		public UIEffectHookWrapper m_timeUpEffect;

		public UIEffectHookWrapper m_fanpaiEffect;

		public GameObject m_ninjiaAnimationGO;

		public string audioId_fillTime = string.Empty;

		public string audioId_countDown = string.Empty;

		public string audioId_fanpai = string.Empty;

		public string audioId_timeout = string.Empty;

		public List<int> audioId_bgmList = new List<int>();

		private Vector3[] poses = new Vector3[]
		{
			new Vector3(1f, 1f, 1f),
			new Vector3(1f, 1f, 1f)
		};

		public UISpriteWrapper m_imgLogoShape;

		public UISpriteWrapper m_imgPlane2;

		public UISpriteWrapper m_noMemberIcon;

		public UILabelWrapper m_startLabel;

		public UIWrapper m_inviteContainer;

		public int audioBgmId_startGame;

		private int m_campusTotalCount;

		private int m_campusDoneCount;

		private int m_smallGameId;

		private int m_curGradeId;

		/// <summary>
		/// 1 for a solo run and 2 for a two-member team. It is sent as the gametype of an entrance
		/// start request and decides whether updatePlayShow shows the member slot.
		/// </summary>
		private int m_groupType;

		private int m_entranceId;

		/// <summary>
		/// Read by updateLogoTween to choose which logo hook plays. Random games are drawn as type
		/// 0 no matter what this holds.
		/// </summary>
		private int m_gameId;

		private int m_gameType;

		/// <summary>
		/// Pass count most recently passed to updatePassCount, whether it came from the argument or
		/// from the controller.
		/// </summary>
		private int m_curPassCountVal;

		/// <summary>
		/// Same values as the 5 and 10 thresholds written out in updateCountTime, where fewer than
		/// 5 lit lights uses light_3 and 5 to 9 uses light_2.
		/// </summary>
		private const int RED_LIGHT = 5;

		private const int ORANGE_LIGHT = 10;

		/// <summary>
		/// Light count from the last updateCountTime call.
		/// </summary>
		public int m_lightNum;

		/// <summary>
		/// Bounds of the random x offset given to the ninja logo after each bomb effect.
		/// </summary>
		private const int NINJIA_ANIMATION_POS_MIN = -30;

		private const int NINJIA_ANIMATION_POS_MAX = -225;

		public SmallGameView()
		{
		}

		/// <summary>
		/// Builds 20 lights per side by cloning the m_TimeLight template into m_TimeCountWrapper.
		/// Every light starts with sprite light_0, so all are unlit until updateCountTime runs. For
		/// example, left i=19 lands at x -350 and right j=19 at x 530. The template itself is
		/// hidden afterwards, so only the clones are seen.
		/// </summary>
		protected override void onInitWrapperCreate()
		{
			base.onInitWrapperCreate();
			this.m_TimeLeftLableList = new List<UISpriteWrapper>();
			this.m_TimeRightLableList = new List<UISpriteWrapper>();
			GameObject lightObject = null;
			for (int i = 0; i < 20; i++)
			{
				lightObject = UIWrapperHelper.instance.clone(this.m_TimeLight.gameObject, this.m_TimeCountWrapper.gameObject);
				this.m_TimeCountWrapper.addChild(lightObject, true);
				UISpriteWrapper leftLight = lightObject.GetComponent<UISpriteWrapper>();
				leftLight.x = (float)(30 - i * 20);
				leftLight.y = 0f;
				leftLight.spriteName = string.Format("light_{0}", 0);
				this.m_TimeLeftLableList.Add(leftLight);
			}
			for (int j = 0; j < 20; j++)
			{
				lightObject = UIWrapperHelper.instance.clone(this.m_TimeLight.gameObject, this.m_TimeCountWrapper.gameObject);
				this.m_TimeCountWrapper.addChild(lightObject, true);
				UISpriteWrapper rightLight = lightObject.GetComponent<UISpriteWrapper>();
				rightLight.x = (float)(150 + j * 20);
				rightLight.y = 0f;
				this.m_TimeRightLableList.Add(rightLight);
				rightLight.spriteName = string.Format("light_{0}", 0);
			}
			this.m_startLabel.text = string.Empty;
			this.m_TimeLight.hide();
		}

		/// <summary>
		/// Runs after the wrappers are created. The close button gets no listener here, so clicks
		/// reach onUIButtonWrapperClick only from pause, start and the two invite buttons. Both
		/// views start hidden until reset and updateStartShow/updatePlayShow run, the group type
		/// defaults to solo, and the start-scene BGM begins at once.
		/// </summary>
		protected override void onInitWrapper()
		{
			this.m_btnPause.addListener(this);
			this.m_btnStartGame.addListener(this);
			this.m_btnInviteFriend.addListener(this);
			this.m_btnInviteWorld.addListener(this);
			this.m_groupType = 1;
			this.m_startLabel.text = string.Empty;
			this.m_startWrapper.hide();
			this.m_PlayerMember.hidePlayer();
			this.m_playWrapper.hide();
			AppCC.instance.audioApplicationController().playBGMByScene(this.audioBgmId_startGame, AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode.Immediate, -1f, -1f, false);
		}

		/// <summary>
		/// Re-reads every id from the campus controller, so it must run before the start button or
		/// the invite helpers rely on m_entranceId, m_curGradeId or m_gameType. It also restores
		/// the world-invite label and re-enables the buttons that the click handlers disabled.
		/// </summary>
		public void reset()
		{
			this.m_timeUpEffect.hide();
			this.m_fanpaiEffect.hide();
			this.m_smallGameId = AppCC.instance.campusApplicationcontroller().getGameId();
			this.m_curGradeId = AppCC.instance.campusApplicationcontroller().getCurGradeId();
			this.m_entranceId = AppCC.instance.campusApplicationcontroller().getEntranceId();
			this.m_gameType = AppCC.instance.campusApplicationcontroller().getGameType();
			this.m_btnStartGame.show();
			this.m_btnStartGame.isEnabled = true;
			int myUid = GameCommonInfo.MY_UID;
			int teamCaptain = AppCC.instance.teamController.getTeamCaptain();
			// Only the team captain gets a usable start button. Everyone else sees a label meaning
			// "waiting for the captain to start the game".
			if (myUid != teamCaptain)
			{
				this.m_btnStartGame.hide();
				this.m_startLabel.show();
				this.m_startLabel.text = "等待队长开始游戏";
			}
			else
			{
				this.m_btnStartGame.isEnabled = true;
				this.m_btnStartGame.show();
				this.m_startLabel.hide();
			}
			this.m_startWrapper.hide();
			this.m_playWrapper.hide();
			this.m_btnInviteWorld.m_imageLabel.text = LanguageConfig.instance.getCommonString(843, new object[0]);
			this.m_btnInviteWorld.isEnabled = true;
		}

		/// <summary>
		/// Dispatches by comparing against each button field. Pause has an empty branch, so
		/// clicking it does nothing.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_btnPause))
			{
			}
			else if (wrapper.Equals(this.m_btnStartGame))
			{
				int myUid = GameCommonInfo.MY_UID;
				int teamCaptain = AppCC.instance.teamController.getTeamCaptain();
				// The captain check is repeated here because this handler relies only on the
				// current captain from the team controller, not on whether the button was visible.
				if (myUid != teamCaptain)
				{
					return;
				}
				// Disabled before sending so a second click cannot send another start request.
				// Only reset enables it again, and that includes the failed-activity path below.
				this.m_btnStartGame.isEnabled = false;
				// An entrance id of 0 or more means a normal campus entrance, so the activity id
				// is cleared to -1 and the request carries entrance, grade and the solo/pair group
				// type. A negative id means an activity run.
				if (this.m_entranceId >= 0)
				{
					MessageStartGameRequest entranceRequest = new MessageStartGameRequest();
					entranceRequest.entrance = this.m_entranceId;
					entranceRequest.grade = this.m_curGradeId;
					entranceRequest.gametype = this.m_groupType;
					AppCC.instance.campusApplicationcontroller().setActivityID(-1);
					ApplicationFacade.instance.SendNotification("START_CAMPUS_GAME_DO", entranceRequest);
				}
				else
				{
					ClientActivityInfo activity = AppCC.instance.mailController.getActivity(AppCC.instance.campusApplicationcontroller().getActivityID());
					// The activity must exist and be in state 2. Otherwise a bottom prompt is
					// shown and no request is sent.
					if (activity == null || activity.state != 2)
					{
						string commonString = LanguageConfig.instance.getCommonString(2296, new object[0]);
						ApplicationControllerCenter.getInstance().promptApplicationController().showBottomPromptAssistBox(commonString, null, null, string.Empty, string.Empty, true, PromptDefine.AudioStyle.Error);
						return;
					}
					MessageStartGameRequest activityRequest = new MessageStartGameRequest();
					// Activity runs pass the game id in the entrance field, use grade -1 and a
					// fixed gametype of 1, and add the activity id.
					activityRequest.entrance = AppCC.instance.campusApplicationcontroller().getGameId();
					activityRequest.grade = -1;
					activityRequest.gametype = 1;
					activityRequest.activityid = AppCC.instance.campusApplicationcontroller().getActivityID();
					ApplicationFacade.instance.SendNotification("START_CAMPUS_GAME_DO", activityRequest);
				}
			}
			else if (wrapper.Equals(this.m_btnInviteFriend))
			{
				ApplicationFacade.getInstance().SendNotification("OPEN_SIMPLE_FRIEND", FriendSimpleMediator.CAMPUS);
			}
			else if (wrapper.Equals(this.m_btnInviteWorld))
			{
				// The label is swapped and the button disabled so that the world invite is sent
				// once per reset. Reset puts back the original label and enables the button.
				this.m_btnInviteWorld.m_imageLabel.text = LanguageConfig.instance.getCommonString(842, new object[0]);
				this.m_btnInviteWorld.isEnabled = false;
				this.tryInviteWorldCampus();
			}
		}

		/// <summary>
		/// Builds one underscore-joined message with eight fields, in this order: invite text, game
		/// id, random flag, entrance, grade, career, VIP level and copy id. The message is posted
		/// as COPY_TEAM_INVITE_CHATBOX_DO. For example, game 12, not random, entrance 3, grade 2,
		/// career 1, VIP 5 and copy 40 give "&lt;text&gt;_12_0_3_2_1_5_40".
		/// </summary>
		public void tryInviteWorldCampus()
		{
			string gameName = LanguageConfig.instance.getCommonString(844, new object[0]);
			int gameId = AppCC.instance.campusApplicationcontroller().getGameId();
			bool isRandomGame = AppCC.instance.campusApplicationcontroller().isRandomGame();
			CampusGameTempleteConfigData campusGameTempleteConfigData = (CampusGameTempleteConfigData)ConfigDataManagerCenter.getInstance().getData(94, gameId);
			// A random game keeps the generic name from common string 844. Otherwise the name
			// comes from the language config, keyed by the template's game type.
			if (!isRandomGame)
			{
				CampusLangConfigData campusLangConfigData = (CampusLangConfigData)ConfigDataManagerCenter.getInstance().getData(111, campusGameTempleteConfigData.getGameType());
				gameName = campusLangConfigData.getValue();
			}
			string inviteText = LanguageConfig.instance.getCommonString(845, new object[]
			{
				gameName
			});
			int entranceId = AppCC.instance.campusApplicationcontroller().getEntranceId();
			int curGradeId = AppCC.instance.campusApplicationcontroller().getCurGradeId();
			int randomFlag = (!isRandomGame) ? 0 : 1;
			int career = AppCC.instance.myPlayerApplicationController().getRoleData().getCareer();
			int vipLevel = AppCC.instance.myPlayerApplicationController().getRoleData().getVipLevel();
			int copyId = 0;
			// When there is no template for the game id, copy id 0 is sent.
			if (campusGameTempleteConfigData != null)
			{
				copyId = campusGameTempleteConfigData.getCopyId();
			}
			string s = string.Format("{0}_{1}_{2}_{3}_{4}_{5}_{6}_{7}", new object[]
			{
				inviteText,
				gameId,
				randomFlag,
				entranceId,
				curGradeId,
				career,
				vipLevel,
				copyId
			});
			ApplicationFacade.instance.SendNotification("COPY_TEAM_INVITE_CHATBOX_DO", s);
		}

		/// <summary>
		/// Sets m_groupType from the team size. Fewer than 2 members while in the start view means
		/// solo, and the member slot is hidden while the invite area is shown. Exactly 2 members
		/// means a pair, and the invite area is hidden. Any other case, such as 3 members or a call
		/// with isStart false, leaves m_groupType unchanged. A null member list returns without
		/// changes.
		/// </summary>
		public void showPlayer(bool isStart)
		{
			List<TeamMemberInfo> myTeamMemberList = AppCC.instance.teamController.getMyTeamMemberList();
			if (myTeamMemberList == null)
			{
				return;
			}
			if (myTeamMemberList.Count < 2 && isStart)
			{
				this.m_groupType = 1;
				this.m_PlayerMember.hidePlayer();
				this.m_inviteWrapper.show();
			}
			if (myTeamMemberList.Count == 2)
			{
				this.m_groupType = 2;
				this.m_inviteWrapper.hide();
			}
		}

		/// <summary>
		/// The invite area is shown first on purpose, so that showPlayer can hide it again when the
		/// team already has two members.
		/// </summary>
		public void updateStartShow(bool isStart)
		{
			this.m_inviteWrapper.show();
			this.hideStartOther();
			this.showPlayer(isStart);
			this.updateLogoTween(this.m_gameType);
			this.m_startWrapper.show();
		}

		/// <summary>
		/// The parameter hides the field of the same name, so forcing 0 for random games changes
		/// only the local value. The field keeps its value. The logo sprite is game_logo_{type},
		/// and snap is called after the sprite name is set.
		/// </summary>
		private void updateLogoTween(int m_gameType)
		{
			if (AppCC.instance.campusApplicationcontroller().isRandomGame())
			{
				m_gameType = 0;
			}
			this.m_imgLogo.spriteName = string.Format("game_logo_{0}", m_gameType);
			this.m_imgLogo.snap();
			this.m_imgLogoShape.hide();
			this.m_imgPlane2.hide();
			this.m_imgPlane2.GetComponent<TweenPosition>().enabled = false;
			this.m_ninjiaBombEffect.hide();
			// Every logo hook except index 6 is hidden before one is played. Hook 6 is never
			// hidden here and is never played by the loop below.
			for (int i = 0; i < this.m_imgLogoList.Count; i++)
			{
				if (i != 6)
				{
					this.m_imgLogoList[i].hide();
				}
			}
			// Only the hook whose index equals the type is acted on, and a type beyond the list
			// plays nothing. Type 2 starts the ninja drop chain, type 3 shows the shape sprite,
			// and type 6 shows plane 2 and enables its position tween. Types 8 and 9 play nothing,
			// and every other type plays clip "01" on its own hook.
			for (int j = 0; j < this.m_imgLogoList.Count; j++)
			{
				if (m_gameType == j)
				{
					if (m_gameType == 2)
					{
						this.m_imgLogoList[j].play("02", new UIStatic.UIDelegate<UIAbstractEffectHookWrapper>(this.onNinjiaDownComplete), false, 0f);
					}
					else if (m_gameType == 3)
					{
						this.m_imgLogoShape.show();
					}
					else if (m_gameType == 6)
					{
						this.m_imgPlane2.show();
						this.m_imgPlane2.GetComponent<TweenPosition>().enabled = true;
					}
					else
					{
						if (m_gameType == 8)
						{
							continue;
						}
						if (m_gameType != 8 && m_gameType != 9)
						{
							this.m_imgLogoList[j].play("01", null, false, 0f);
						}
					}
				}
			}
		}

		/// <summary>
		/// First link of the ninja loop: when the drop clip on hook 2 ends, the bomb effect plays
		/// and then calls onNinjiaBombComplete.
		/// </summary>
		protected void onNinjiaDownComplete(UIAbstractEffectHookWrapper wrapper)
		{
			this.m_ninjiaBombEffect.play(string.Empty, new UIStatic.UIDelegate<UIAbstractEffectHookWrapper>(this.onNinjiaBombComplete), true, 0f);
		}

		/// <summary>
		/// Second link of the loop. The animation object, hook 2 and the bomb effect are all moved
		/// to the same random x so they stay aligned. The drop clip then plays again, which sends
		/// control back to onNinjiaDownComplete. The loop continues for as long as the effects keep
		/// completing.
		/// </summary>
		protected void onNinjiaBombComplete(UIAbstractEffectHookWrapper wrapper)
		{
			int randomX = UnityEngine.Random.Range(-30, -225);
			float y = this.m_ninjiaAnimationGO.transform.localPosition.y;
			float z = this.m_ninjiaAnimationGO.transform.localPosition.z;
			this.m_ninjiaAnimationGO.transform.localPosition = new Vector3((float)randomX, y, z);
			this.m_imgLogoList[2].x = (float)randomX;
			this.m_ninjiaBombEffect.x = (float)randomX;
			this.m_imgLogoList[2].play("02", new UIStatic.UIDelegate<UIAbstractEffectHookWrapper>(this.onNinjiaDownComplete), false, 0f);
		}

		/// <summary>
		/// Restarts the drop clip and keeps the loop going through onNinjiaDownComplete.
		/// </summary>
		protected void onNinjiaUpComplete(UIAbstractEffectHookWrapper wrapper)
		{
			this.m_imgLogoList[2].play("02", new UIStatic.UIDelegate<UIAbstractEffectHookWrapper>(this.onNinjiaDownComplete), false, 0f);
		}

		/// <summary>
		/// Plays the drop clip with no callback, so the bomb and reposition steps do not follow.
		/// </summary>
		private void ninjiaUpMove()
		{
			this.m_imgLogoList[2].play("02", null, false, 0f);
		}

		/// <summary>
		/// Switches from the lobby to the play view. The member slot is shown only when showPlayer
		/// set pair mode. The lobby and invite area are then hidden.
		/// </summary>
		public void updatePlayShow()
		{
			if (this.m_groupType == 1)
			{
				this.m_PlayerMember.hidePlayer();
			}
			else
			{
				this.m_PlayerMember.showPlayer();
			}
			this.m_playWrapper.show();
			this.hidePlayOther();
		}

		public void updatePlayerCaptain(RoleData role)
		{
			this.m_PlayerCaptain.init(role);
			this.m_PlayerCaptain.isCaptain = true;
		}

		/// <summary>
		/// Filling the member slot hides the invite area, since a second player has joined.
		/// </summary>
		public void updatePlayerMember(RoleData role)
		{
			this.m_inviteWrapper.hide();
			this.m_PlayerMember.init(role);
			this.m_PlayerMember.showPlayer();
			this.m_PlayerMember.isCaptain = false;
		}

		private void hideStartOther()
		{
			this.m_playWrapper.hide();
		}

		public void hidePlayOther()
		{
			this.m_startWrapper.hide();
			this.m_inviteWrapper.hide();
		}

		/// <summary>
		/// An nCount of -1 means the count is taken from the campus controller. When showResult is
		/// true, the count wrapper is hidden while the flip effect plays, and completeFanpai shows
		/// it again afterwards. Otherwise the sprite is set at once.
		/// </summary>
		public void updatePassCount(int curLoopId, bool showResult, int nCount = -1)
		{
			int passCount = AppCC.instance.campusApplicationcontroller().getPassCount();
			if (nCount != -1)
			{
				passCount = nCount;
			}
			if (showResult)
			{
				AppCC.instance.audioApplicationController().playUISound(this.audioId_fanpai, false, false);
				this.m_curPassCountVal = passCount;
				this.m_passCountWrapper.hide();
				this.m_fanpaiEffect.play("01", new UIStatic.UIDelegate<UIAbstractEffectHookWrapper>(this.completeFanpai), false, 0f);
			}
			else
			{
				this.m_curPassCountVal = passCount;
				this.setPassCount(passCount);
			}
		}

		/// <summary>
		/// Shows the count again from the controller's current value, not from the value cached
		/// before the flip. When that value is 0 or less, END_CAMPUS_FANPAI_NOTI is sent so the
		/// result can be handled elsewhere.
		/// </summary>
		private void completeFanpai(UIAbstractEffectHookWrapper wrapper)
		{
			this.m_passCountWrapper.show();
			this.setPassCount(-1);
			int passCount = AppCC.instance.campusApplicationcontroller().getPassCount();
			if (passCount <= 0)
			{
				if (DebugInfo.DEBUG)
				{
					Debug.LogWarning("small game result show!");
				}
				ApplicationFacade.instance.SendNotification("END_CAMPUS_FANPAI_NOTI", null);
			}
		}

		/// <summary>
		/// Any negative argument falls back to the controller's pass count. For example, 3 gives
		/// sprite need_3.
		/// </summary>
		private void setPassCount(int nPassCount = -1)
		{
			int passCount = AppCC.instance.campusApplicationcontroller().getPassCount();
			if (nPassCount >= 0)
			{
				passCount = nPassCount;
			}
			this.m_PassCounts.spriteName = string.Format("need_{0}", passCount);
		}

		public void updateWinCount()
		{
			this.m_winCountLabel.text = AppCC.instance.campusApplicationcontroller().getWinCount().ToString();
		}

		public void showPassCount()
		{
			this.m_PassCounts.show();
		}

		public void hidePassCount()
		{
			this.m_PassCounts.hide();
		}

		public void showWinCount()
		{
			this.m_winCountLabel.show();
		}

		public void hideWinCount()
		{
			this.m_winCountLabel.hide();
		}

		/// <summary>
		/// Splits the time into two digit sprites. 37 gives Combo33 and Combo37. 7 gives Combo30
		/// and Combo37, so single digits show a leading zero. Only values up to 99 split into two
		/// digits: 120 gives tens 12, which becomes Combo312.
		/// </summary>
		public void updateCountTimeLable(int countTime)
		{
			int tens = 0;
			int units = 0;
			if (countTime > 9)
			{
				tens = countTime / 10;
				units = countTime % 10;
			}
			else
			{
				units = countTime;
			}
			this.m_TimeLabelShi.spriteName = string.Format("Combo3{0}", tens);
			this.m_TimeLabelGe.spriteName = string.Format("Combo3{0}", units);
		}

		/// <summary>
		/// Lights the first lightNum sprites on each side and sets the rest to light_0. When isFull
		/// is true, lit sprites use light_1. Otherwise, 10 or more uses light_1, 5 to 9 uses
		/// light_2 and fewer than 5 uses light_3. For example, lightNum 7 sets indices 0 to 6 on
		/// both rows to light_2, and 0 turns every light off.
		/// </summary>
		public void updateCountTime(int countTime, int lightNum, bool isFull = false)
		{
			this.updateCountTimeLable(countTime);
			this.m_lightNum = lightNum;
			for (int i = 0; i < this.m_TimeLeftLableList.Count; i++)
			{
				if (i < lightNum)
				{
					if (isFull)
					{
						this.m_TimeLeftLableList[i].spriteName = string.Format("light_{0}", 1);
					}
					else if (lightNum >= 5 && lightNum < 10)
					{
						this.m_TimeLeftLableList[i].spriteName = string.Format("light_{0}", 2);
					}
					else if (lightNum < 5)
					{
						this.m_TimeLeftLableList[i].spriteName = string.Format("light_{0}", 3);
					}
					else
					{
						this.m_TimeLeftLableList[i].spriteName = string.Format("light_{0}", 1);
					}
				}
				else
				{
					this.m_TimeLeftLableList[i].spriteName = string.Format("light_{0}", 0);
				}
			}
			for (int j = 0; j < this.m_TimeRightLableList.Count; j++)
			{
				if (j < lightNum)
				{
					if (isFull)
					{
						this.m_TimeRightLableList[j].spriteName = string.Format("light_{0}", 1);
					}
					else if (lightNum >= 5 && lightNum < 10)
					{
						this.m_TimeRightLableList[j].spriteName = string.Format("light_{0}", 2);
					}
					else if (lightNum < 5)
					{
						this.m_TimeRightLableList[j].spriteName = string.Format("light_{0}", 3);
					}
					else
					{
						this.m_TimeRightLableList[j].spriteName = string.Format("light_{0}", 1);
					}
				}
				else
				{
					this.m_TimeRightLableList[j].spriteName = string.Format("light_{0}", 0);
				}
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		/// <summary>
		/// The loop flag is cached on the mediator before the effect starts. When the time-up
		/// effect finishes, completeTimeUpAnimation passes control to the mediator's answer
		/// animation.
		/// </summary>
		public void playTimeUpAnimation()
		{
			BaseGameMediator.instance.cacheTempLoopFlag();
			AppCC.instance.audioApplicationController().playUISound(this.audioId_timeout, false, false);
			this.m_timeUpEffect.play("01", new UIStatic.UIDelegate<UIAbstractEffectHookWrapper>(this.completeTimeUpAnimation), false, 0f);
		}

		/// <summary>
		/// Does nothing when the list is null or empty. Otherwise it plays one track chosen by a
		/// random index between 0 and count minus 1.
		/// </summary>
		public void playBackgroundMusic()
		{
			if (this.audioId_bgmList == null || this.audioId_bgmList.Count <= 0)
			{
				return;
			}
			int count = this.audioId_bgmList.Count;
			int index = UtilityFunction.rangeInt(0, count - 1);
			AppCC.instance.audioApplicationController().playBGMByScene(this.audioId_bgmList[index], AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode.Immediate, -1f, -1f, false);
		}

		private void completeTimeUpAnimation(UIAbstractEffectHookWrapper wrapper)
		{
			BaseGameMediator.instance.playTimeUpAnswerAnimator();
		}

		/// <summary>
		/// Releases each wrapper through UIWrapperHelper and then nulls the field. The two cloned
		/// light lists are disposed as lists, which covers every clone made in onInitWrapperCreate.
		/// Code that runs after disposal will find these fields null.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
			this.m_btnClose = null;
			UIWrapperHelper.instance.dispose(this.m_noMemberIcon, false, destroy, true);
			this.m_noMemberIcon = null;
			UIWrapperHelper.instance.dispose(this.m_imgPlane2, false, destroy, true);
			this.m_imgPlane2 = null;
			UIWrapperHelper.instance.dispose(this.m_imgLogoShape, false, destroy, true);
			this.m_imgLogoShape = null;
			UIWrapperHelper.instance.dispose<UISpriteWrapper>(this.m_TimeLeftLableList, false, destroy, true);
			this.m_TimeLeftLableList = null;
			UIWrapperHelper.instance.dispose<UISpriteWrapper>(this.m_TimeRightLableList, false, destroy, true);
			this.m_TimeRightLableList = null;
			UIWrapperHelper.instance.dispose(this.m_passCountWrapper, false, destroy, true);
			this.m_passCountWrapper = null;
			UIWrapperHelper.instance.dispose(this.m_imgLogo, false, destroy, true);
			this.m_imgLogo = null;
			UIWrapperHelper.instance.dispose(this.m_ninjiaBombEffect, false, destroy, true);
			this.m_ninjiaBombEffect = null;
			UIWrapperHelper.instance.dispose<UIEffectHookWrapper>(this.m_imgLogoList, false, destroy, true);
			this.m_imgLogoList = null;
			UIWrapperHelper.instance.dispose(this.m_inviteWrapper, false, destroy, true);
			this.m_inviteWrapper = null;
			UIWrapperHelper.instance.dispose(this.m_inviteFriendLabel, false, destroy, true);
			this.m_inviteFriendLabel = null;
			UIWrapperHelper.instance.dispose(this.m_rightBackGroundStart, false, destroy, true);
			this.m_rightBackGroundStart = null;
			UIWrapperHelper.instance.dispose(this.m_leftBackGroundStart, false, destroy, true);
			this.m_leftBackGroundStart = null;
			UIWrapperHelper.instance.dispose(this.m_btnInviteWorld, false, destroy, true);
			this.m_btnInviteWorld = null;
			UIWrapperHelper.instance.dispose(this.m_btnInviteFriend, false, destroy, true);
			this.m_btnInviteFriend = null;
			UIWrapperHelper.instance.dispose(this.m_btnStartGame, false, destroy, true);
			this.m_btnStartGame = null;
			UIWrapperHelper.instance.dispose(this.m_PassCounts, false, destroy, true);
			this.m_PassCounts = null;
			UIWrapperHelper.instance.dispose(this.m_TimeLabelGe, false, destroy, true);
			this.m_TimeLabelGe = null;
			UIWrapperHelper.instance.dispose(this.m_TimeLabelShi, false, destroy, true);
			this.m_TimeLabelShi = null;
			UIWrapperHelper.instance.dispose(this.m_TimeLight, false, destroy, true);
			this.m_TimeLight = null;
			UIWrapperHelper.instance.dispose(this.m_TimeCountWrapper, false, destroy, true);
			this.m_TimeCountWrapper = null;
			UIWrapperHelper.instance.dispose(this.m_TimeLight, false, destroy, true);
			this.m_TimeLight = null;
			UIWrapperHelper.instance.dispose(this.m_btnPause, false, destroy, true);
			this.m_btnPause = null;
			UIWrapperHelper.instance.dispose(this.m_TimeCountWrapper, false, destroy, true);
			this.m_TimeCountWrapper = null;
			UIWrapperHelper.instance.dispose(this.m_startWrapper, false, destroy, true);
			this.m_startWrapper = null;
			UIWrapperHelper.instance.dispose(this.m_playWrapper, false, destroy, true);
			this.m_playWrapper = null;
			UIWrapperHelper.instance.dispose(this.m_timeUpEffect, false, destroy, true);
			this.m_timeUpEffect = null;
			UIWrapperHelper.instance.dispose(this.m_fanpaiEffect, false, destroy, true);
			this.m_fanpaiEffect = null;
			UIWrapperHelper.instance.dispose(this.m_winCountLabel, false, destroy, true);
			this.m_winCountLabel = null;
		}
	}
}
