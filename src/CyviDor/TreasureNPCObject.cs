/*
 * Treasure box NPC that plays an opening animation and then drops rewards at its position. open,
 * or an openWith overload that first picks the reward source, marks the box opened, turns the
 * local player toward it and runs behavior action 3000; completing that action calls openInner,
 * which plays behavior 914. While 914 plays, GlobalTimer polls onGlobalTimerLocal until the
 * Animation stops, and only then does dropInner spawn the reward, restore the player's facing and
 * either hide the box or show pose 915. With asTaskNPC set, setNPCState maps state 3 to opened and
 * any other state to not opened.
 */
using com.bridano.v2.character;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class TreasureNPCObject : SceneNPCObject, IFightActionEventListener, IGlobalTimerLocalListener
	{
		/// <summary>
		/// This prefix, joined with the box id, names the global event disabled while a guide box
		/// opens.
		/// </summary>
		public const string TREASURE_LOCK_KEY = "treasure_";
		
		public const int TREASURE_STATE_NOTOPEN = 0;
		
		public const int TREASURE_STATE_OPENED = 1;

		private Animation m_animationComp;

		/// <summary>
		/// Stays at -1 until setNPCState or open sets it; 0 means not opened and 1 means opened.
		/// </summary>
		private int m_curState = -1;

		private int m_curBoxId = -1;

		private int m_dropId = -1;

		private string m_dropAtlas = string.Empty;

		private string m_dropSprite = string.Empty;

		private string m_dropDesc = string.Empty;

		/// <summary>
		/// Box id of the pending drop: open checks it for a guide box, and dropInner passes it on,
		/// then resets it to -1.
		/// </summary>
		private int m_dropBoxId = -1;

		private List<AttrKeyValue> m_drops;

		/// <summary>
		/// 0 means there is no facing to restore; 1 is right and 2 is left. open sets it and
		/// dropInner consumes it.
		/// </summary>
		private int m_cachedPlayerDir;

		private Vector3 m_cachedPlayerRealDir;

		private bool m_listening;

		public UIStatic.UIDelegate<object> callbackBehaviorCompleted;

		public bool asTaskNPC;

		public GameObject treasureBox;

		public GameObject promptObject;

		public bool hideAfterOpen;

		public int guideID = -1;

		private int m_currentBehavior = -1;

		public TreasureNPCObject()
			: base()
		{
			this.m_cachedPlayerRealDir = Vector3.zero;
		}

		protected override void onAwakeInner()
		{
			base.onAwakeInner();
			// Registers behavior 3000, the action open asks the player's fighter to run.
			PlayerBehaviorDefine.addDynamicAnimation(3000);
		}

		public override void setNPCState(int state, object param)
		{
			if (this.asTaskNPC)
			{
				this.m_npcState = state;
				// Task state 3 counts as opened; the m_curState check makes repeated state-3
				// updates skip hiding the areas and replaying 915.
				if (state == 3)
				{
					if (this.m_curState != 1)
					{
						this.m_curState = 1;
						this.hideAreas();
						this.play(915);
						if (null != this.promptObject)
						{
							this.promptObject.SetActive(false);
						}
					}
				}
				else
				{
					this.m_curState = 0;
					this.showAreas();
					this.play(1);
					if (null != this.promptObject)
					{
						this.promptObject.SetActive(true);
					}
				}
				return;
			}
			this.m_curState = state;
			if (param != null)
			{
				// When given, param must be a boxed int box id; null keeps the previous id.
				this.m_curBoxId = (int)param;
			}
			if (state == 0)
			{
				this.showAreas();
				this.play(1);
				if (null != this.promptObject)
				{
					this.promptObject.SetActive(true);
				}
				// Announced only for the not-opened state, after the box is shown and its prompt
				// enabled.
				ApplicationFacade.getInstance().SendNotification("ON_TREASURE_NPC_READY", this);
			}
			else if (state == 1)
			{
				this.hideAreas();
				this.play(915);
				if (null != this.promptObject)
				{
					this.promptObject.SetActive(false);
				}
			}
		}

		protected override void refreshOnDynamicLoadEnd()
		{
			base.refreshOnDynamicLoadEnd();
			// Reapplies the current state's pose once the dynamic visuals finish loading.
			if (this.asTaskNPC)
			{
				if (this.m_npcState == 3)
				{
					if (this.m_curState == 1)
					{
						this.play(915);
					}
				}
				else
				{
					this.play(1);
				}
				return;
			}
			if (this.m_curState == 0)
			{
				this.play(1);
			}
			else if (this.m_curState == 1)
			{
				this.play(915);
			}
		}

		public int getCurrentState()
		{
			return this.m_curState;
		}

		public int getCurrentBoxId()
		{
			return this.m_curBoxId;
		}

		protected override bool canBeTriggered()
		{
			// Task boxes stay triggerable; others are triggerable only until opened.
			return this.asTaskNPC || this.m_curState != 1;
		}

		protected void initAnimationComp()
		{
			if (this.m_animationComp != null)
			{
				return;
			}
			// Searches treasureBox when it is assigned, otherwise this object, including inactive
			// children. The first Animation found is cached, and no search runs once one is set.
			GameObject aniObj = (!(this.treasureBox != null)) ? base.gameObject : this.treasureBox;
			Animation[] comps = aniObj.GetComponentsInChildren<Animation>(true);
			if (comps != null && comps.Length > 0)
			{
				this.m_animationComp = comps[0];
			}
		}

		public void open()
		{
			// The state becomes opened before any animation, so canBeTriggered refuses a second
			// open while the action runs.
			this.m_curState = 1;
			this.hideAreas();
			// For a guide box, key control and the box's global event are disabled on opening.
			if (ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideBox(this.m_dropBoxId))
			{
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
				UIRootWrapper.instance.disableGlobalEvent("treasure_" + this.m_dropBoxId);
			}
			// NPC type 114 skips the player action and opens immediately, without invoking the
			// callback.
			if (this.m_npcConfig != null && this.m_npcConfig.getType() == 114)
			{
				this.openInner();
			}
			else
			{
				IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
				if (player != null && player.isRoleStyle())
				{
					// Facing is cached so dropInner can turn the player back after the box opens.
					this.m_cachedPlayerDir = ((!player.getFighter().isFaceRight()) ? 2 : 1);
					this.m_cachedPlayerRealDir = player.getDirection();
					Vector3 startDirection = base.transform.position - player.getPosition3();
					player.tryTurnRealDirection(startDirection);
					DoBehaviorAction action = new DoBehaviorAction();
					action.behaviorId = 3000;
					action.setActionEventListener(this);
					player.getFighter().doAction(action);
				}
				else
				{
					this.openInner();
					// When a player exists but is not in role style, the box opens without the
					// action, and the callback is not raised here.
					if (player == null && this.callbackBehaviorCompleted != null)
					{
						this.callbackBehaviorCompleted(this);
					}
				}
			}
		}

		public void openWith(List<AttrKeyValue> vDrops, int boxId = -1)
		{
			// Each overload sets one reward source and clears the others, so dropInner sees
			// exactly one.
			this.m_drops = vDrops;
			this.m_dropId = -1;
			this.m_dropAtlas = string.Empty;
			this.m_dropSprite = string.Empty;
			this.m_dropDesc = string.Empty;
			this.m_dropBoxId = boxId;
			this.open();
		}

		public void openWith(int vDropID, int boxId = -1)
		{
			this.m_dropId = vDropID;
			this.m_drops = null;
			this.m_dropAtlas = string.Empty;
			this.m_dropSprite = string.Empty;
			this.m_dropDesc = string.Empty;
			this.m_dropBoxId = boxId;
			this.open();
		}

		public void openWith(string atlas, string sprite, string desc, int boxId = -1)
		{
			this.m_dropAtlas = atlas;
			this.m_dropSprite = sprite;
			this.m_dropDesc = desc;
			this.m_drops = null;
			this.m_dropId = -1;
			this.m_dropBoxId = boxId;
			this.open();
		}

		public void newShow()
		{
			this.initShow();
		}

		public void initShow()
		{
			this.show();
			this.setNPCState(TreasureNPCObject.TREASURE_STATE_NOTOPEN, null);
		}

		protected void openInner()
		{
			if (null != this.promptObject)
			{
				this.promptObject.SetActive(false);
			}
			// play returns false when 914 cannot start, for example with no mapped name or no
			// Animation. The reward then drops at once instead of waiting for the timer.
			if (!this.play(914))
			{
				this.dropInner();
			}
			if (this.asTaskNPC)
			{
				this.m_curState = 1;
			}
		}

		protected bool play(int behavior)
		{
			// A running 914 is never interrupted: any play call during it fails and leaves
			// m_currentBehavior unchanged.
			if (this.isAniCompPlaying() && this.m_currentBehavior == 914)
			{
				return false;
			}
			// Reset before the checks, so a failed lookup leaves 0 rather than the previous
			// behavior.
			this.m_currentBehavior = 0;
			string actionName = PlayerBehaviorDefine.getInstance().getBehaviorNameByActionID(behavior);
			if (string.IsNullOrEmpty(actionName))
			{
				return false;
			}
			this.initAnimationComp();
			if (this.m_animationComp == null)
			{
				return false;
			}
			this.m_animationComp.Play(actionName);
			// Turning off playAutomatically for 914 and 915 keeps Unity from starting the default
			// clip on its own when the object is enabled again.
			if (this.m_animationComp.playAutomatically && (behavior == 914 || behavior == 915))
			{
				this.m_animationComp.playAutomatically = false;
			}
			this.m_currentBehavior = behavior;
			if (this.m_currentBehavior == 914)
			{
				ApplicationControllerCenter.getInstance().audioApplicationController().playEnvironmentSound(GameCommonRes.instance.audioId_effectOpenBox, this.m_curBoxId.ToString(), SoundLocation.Type.Vector, this.getPosition(), SoundTrack.PlayStyle.New, 0f, 0f, 1, 1f, 1f, AudioPlayer.StartMode.Immediate, false);
				// Starts the timer poll that calls dropInner once this animation stops.
				this.listen();
			}
			return true;
		}

		protected bool isAniCompPlaying()
		{
			return this.m_animationComp != null && this.m_animationComp.isPlaying;
		}

		protected void listen()
		{
			if (this.m_listening)
			{
				return;
			}
			this.m_listening = true;
			GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
		}

		protected void unlisten()
		{
			if (!this.m_listening)
			{
				return;
			}
			this.m_listening = false;
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}

		protected void dropInner()
		{
			// Source priority is the list, then the drop id, then the custom atlas and sprite.
			// Each branch plays the award sound and clears its fields, so a second call drops
			// nothing.
			if (this.m_drops != null)
			{
				ApplicationControllerCenter.getInstance().audioApplicationController().playEnvironmentSound(GameCommonRes.instance.audioId_effectOpenBoxAward, SoundLocation.Type.Vector, this.getPosition(), SoundTrack.PlayStyle.New, 0f, 0f, 1, 1f, 1f, AudioPlayer.StartMode.Immediate, false);
				ApplicationControllerCenter.getInstance().battleApplicationController().tryProcessPositionDrop(base.transform.position, this.m_drops, this.m_dropBoxId, false);
				this.m_drops = null;
				this.m_dropBoxId = -1;
			}
			else if (this.m_dropId != -1)
			{
				ApplicationControllerCenter.getInstance().audioApplicationController().playEnvironmentSound(GameCommonRes.instance.audioId_effectOpenBoxAward, SoundLocation.Type.Vector, this.getPosition(), SoundTrack.PlayStyle.New, 0f, 0f, 1, 1f, 1f, AudioPlayer.StartMode.Immediate, false);
				ApplicationControllerCenter.getInstance().battleApplicationController().tryProcessPositionDropByDropID(base.transform.position, this.m_dropId, this.m_dropBoxId, false);
				this.m_dropId = -1;
				this.m_dropBoxId = -1;
			}
			else if (!string.IsNullOrEmpty(this.m_dropAtlas) && !string.IsNullOrEmpty(this.m_dropSprite))
			{
				ApplicationControllerCenter.getInstance().audioApplicationController().playEnvironmentSound(GameCommonRes.instance.audioId_effectOpenBoxAward, SoundLocation.Type.Vector, this.getPosition(), SoundTrack.PlayStyle.New, 0f, 0f, 1, 1f, 1f, AudioPlayer.StartMode.Immediate, false);
				ApplicationControllerCenter.getInstance().battleApplicationController().tryProcessPositionDropCustom(base.transform.position, this.m_dropAtlas, this.m_dropSprite, this.m_dropDesc, this.m_dropBoxId);
				this.m_dropAtlas = string.Empty;
				this.m_dropSprite = string.Empty;
				this.m_dropDesc = string.Empty;
				this.m_dropBoxId = -1;
			}
			IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
			// Facing is restored once. In a copy it uses a left or right turn from the cached 1 or
			// 2; elsewhere it turns to the cached real direction. The cache then resets to 0.
			if (player != null && this.m_cachedPlayerDir > 0)
			{
				if (player.isInCopy())
				{
					if (this.m_cachedPlayerDir == 2)
					{
						player.turnLeft();
					}
					else
					{
						player.turnRight();
					}
				}
				else
				{
					player.turnRealDirection(this.m_cachedPlayerRealDir);
				}
				this.m_cachedPlayerDir = 0;
			}
			if (this.guideID > 0)
			{
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(this.guideID, false);
			}
			// hideAfterOpen hides the box, deactivating its distance viewer first only for type
			// 114. Otherwise the box stays with its viewer deactivated and pose 915 playing.
			if (this.hideAfterOpen)
			{
				if (this.getNPCType() == 114)
				{
					this.deactiveDistanceViewer();
				}
				this.hide();
			}
			else
			{
				this.deactiveDistanceViewer();
				this.play(915);
			}
		}

		protected override void onDestroyInner()
		{
			// The callback is cleared so a late action completion cannot raise it, and unlisten
			// stops the timer poll.
			this.callbackBehaviorCompleted = null;
			base.onDestroyInner();
			this.unlisten();
		}

		public bool onGlobalTimerLocal(GlobalTimerParam param)
		{
			// Polled by GlobalTimer while listening; the drop waits until the Animation has
			// stopped.
			if (!this.m_animationComp.isPlaying)
			{
				this.unlisten();
				this.dropInner();
			}
			return false;
		}

		public void onActionCompleted(IFightPlayer player, IFightAction action = null)
		{
			// Runs when the player's action 3000 ends; opening and the callback follow it.
			this.openInner();
			if (this.callbackBehaviorCompleted != null)
			{
				this.callbackBehaviorCompleted(this);
			}
		}
	
		/// <summary>
		/// The state before the server has set one (m_curState starts at -1): the box is not shown yet.
		/// </summary>
		public const int STATE_HIDDEN = -1;
	}
}
