/*
 * Drives an expedition NPC's scene pieces from the status integer passed to setNPCState: the
 * model, the trapping wall, the reward orb, the follow-up model and NPC, and a linked success NPC.
 * Each status case combines small null-guarded helpers that toggle GameObjects or lock and unlock
 * the areas of this NPC and of successNPC. When a RoleData is supplied, the NPC also spawns one
 * display player through the application controller. In the success case that player is sent to
 * playerTrigger, and onActionCompleted then hides it and reveals and unlocks successNPC.
 * disposeInner releases the spawned player.
 */
using UnityEngine;
using CyviDor;
using com.bridano.v2.expedition;


namespace CyviDor {
public class ExpeditionNPCObject : SceneNPCObject, IFightActionEventListener {
	/// 困住玩家的墙
	public SceneObject expeditionWall;

	/// NPC人物对象
	public GameObject model;
	/// 后续NPC人物对象
	public GameObject nextModel;

	/// 后续NPC人物对象NPCAreaData的容器
	public ExpeditionNPCObject nextNPC;
	/// 通关奖悬浮球
	public GameObject expeditionReward;

	/// <summary>
	/// Trigger point the spawned display player acts on in the success case. Without it, or without
	/// a spawned player, this route never reaches onActionCompleted.
	/// </summary>
	public SceneActionTriggerPoint playerTrigger;
	public ExpeditionNPCObject successNPC;

	/// <summary>
	/// Optional spawn point for the display player; when it is null, the NPC's own transform
	/// position is used.
	/// </summary>
	public Transform expeditionNpcLoc;

	/// <summary>
	/// Display player created by showNPCPlayer. At most one exists at a time, because showNPCPlayer
	/// returns early while this is set.
	/// </summary>
	private IPlayer m_player;

	public override void setNPCState(int state, System.Object param) {
		// The int is cast straight to kExpeditionStatus. A value that matches no case leaves
		// everything unchanged.
		kExpeditionStatus status = (kExpeditionStatus)state;
		switch (status) {
		case kExpeditionStatus.kExpeditionStatus_NotOpen: //不显示头像，锁住当前NPC区
			lockAreas();
			lockSuccessNPCAreas();
			hideModel();
			hideWall();
			hideReward();
			break;
		case kExpeditionStatus.kExpeditionStatus_Failed: //显示头像不能进入具体活动界面
		case kExpeditionStatus.kExpeditionStatus_CanFight: //显示头像能进入具体活动界面
			unlockAreas();
			lockSuccessNPCAreas();
			hideReward();
			showModel();
			showWall();
			if (param is RoleData)
			{
				// Passing true parents the player's visual object under this NPC.
				showNPCPlayer(param as RoleData, true);
			}
			break;
		case kExpeditionStatus.kExpeditionStatus_Success: //显示头像和围墙，播放相关动画
			lockAreas();
			lockSuccessNPCAreas();
			showModel();
			showWall();
			showReward();
			if (param is RoleData)
			{
				// The player is spawned unparented and immediately sent to the trigger. Revealing
				// successNPC waits for onActionCompleted.
				showNPCPlayer(param as RoleData, false);
				hideNPCPlayer();
			}
			else if (param is bool && (bool)param == false)
			{
				// A false bool skips the player and unlocks successNPC straight away.
				unlockSuccessNPCAreas();
			}
			break;
		case kExpeditionStatus.kExpeditionStatus_HasDrawn: //显示头像和围墙，但不播放围墙动画
			lockAreas();
			lockSuccessNPCAreas();
			hideReward();
			showModel();
			// An int 1 drops the next model in and plays the wall after it lands, a true bool
			// hides the wall, and null shows the wall without motion. Any other parameter leaves
			// the wall untouched.
			if (param != null) {
				if (param is int && (int)param == 1) {
					showAndPlayNextModel();
				}
				else if (param is bool && (bool)param == true) {
					hideWall();
				}
			} else {
				showWall();
			}
			break;
		}
	}

	/// <summary>
	/// successNPC is shown and hidden together with this NPC.
	/// </summary>
	public override void show() {
		base.show();
		if (this.successNPC != null) {
			this.successNPC.show();
		}
	}

	public override void hide() {
		base.hide();
		if (this.successNPC != null) {
			this.successNPC.hide();
		}
	}

	protected void lockSuccessNPCAreas() {
		if (this.successNPC != null) {
			this.successNPC.lockAreas();
		}
	}

	protected void unlockSuccessNPCAreas() {
		if (this.successNPC != null) {
			this.successNPC.unlockAreas();
		}
	}

	/// <summary>
	/// Unlike showWall, this also starts the wall's motion.
	/// </summary>
	protected void showWallAndPlay() {
		if (this.expeditionWall != null) {
			this.expeditionWall.show();
			this.expeditionWall.startMotion();
		}
	}

	protected void showWall() {
		if (this.expeditionWall != null) {
			this.expeditionWall.show();
		}
	}

	protected void hideWall() {
		if (this.expeditionWall != null) {
			this.expeditionWall.hide();
		}
	}

	protected void showModel() {
		if (this.model != null) {
			this.model.SetActive(true);
		}
	}

	protected void hideModel() {
		if (this.model != null) {
			this.model.SetActive(false);
		}
	}

	protected void showReward() {
		if (this.expeditionReward != null) {
			this.expeditionReward.SetActive(true);
		}
	}

	protected void hideReward() {
		if (this.expeditionReward != null) {
			this.expeditionReward.SetActive(false);
		}
	}

	/// <summary>
	/// Lifts nextModel 10 units above its placed world position, activates it, and tweens it back
	/// down over 1 second with a BounceIn curve that ignores time scale. The wall plays only when
	/// that tween finishes. nextNPC gets the same drop with no completion hook, and only when
	/// nextModel exists. Without nextModel, the wall plays at once.
	/// </summary>
	protected void showAndPlayNextModel() {
		if (this.nextModel != null) {
			Vector3 finalPos = this.nextModel.transform.position;
			Vector3 fromPos = this.nextModel.transform.position + new Vector3(0, 10, 0);
			this.nextModel.transform.position = fromPos;
			this.nextModel.SetActive(true);

			// Reuses an existing TweenPosition on the object, or adds one if there is none.
			TweenPosition tp = this.nextModel.GetComponent<TweenPosition>();
			if (tp == null) {
				tp = this.nextModel.AddComponent<TweenPosition>();
			}
			tp.from = fromPos;
			tp.to = finalPos;
			tp.worldSpace = true;
			tp.ignoreTimeScale = true;
			tp.method = UITweener.Method.BounceIn;
			tp.duration = 1.0f;
			EventDelegate.Add(tp.onFinished, onNextModelComplete);
			tp.PlayForward();

			if (this.nextNPC != null) {
				finalPos = this.nextNPC.transform.position;
				fromPos = this.nextNPC.transform.position + new Vector3(0, 10, 0);
				
				tp = this.nextNPC.gameObject.GetComponent<TweenPosition>();
				if (tp == null) {
					tp = this.nextNPC.gameObject.AddComponent<TweenPosition>();
				}
				tp.from = fromPos;
				tp.to = finalPos;
				tp.worldSpace = true;
				tp.ignoreTimeScale = true;
				tp.method = UITweener.Method.BounceIn;
				tp.duration = 1.0f;
				tp.PlayForward();
			}
		} else {
			this.showWallAndPlay();
		}
	}

	protected void onNextModelComplete() {
		this.showWallAndPlay();
	}



	/// <summary>
	/// Does nothing when a player already exists or roleData is null. The new player is put in city
	/// mode, positioned, turned toward Vector3.down, and added to the timer controller;
	/// disposePlayer undoes that registration.
	/// </summary>
	protected void showNPCPlayer(CyviDor.RoleData roleData, bool local = false)
	{
		if(m_player != null )
		{
			return;
		}
		if (roleData != null) {
			//创建player
			m_player = ApplicationControllerCenter.getInstance ().playerApplicationController ().createDisplayPlayer (
				roleData,
				917
			);
			if(m_player != null)
			{
				m_player.setInCity();
				if(this.expeditionNpcLoc != null)
				{
					m_player.setInitPosition3(this.expeditionNpcLoc.transform.position,true,false);	
				}else
				{
					m_player.setInitPosition3(this.transform.position,true,false);
				}
				if(local)
				{
					m_player.getVisualObject().transform.parent = this.transform;
				}
				m_player.turnRealDirection(Vector3.down);
				ApplicationControllerCenter.getInstance().timerController.addPlayer(m_player);
			}
		}
	}
	protected void hideNPCPlayer()
	{
		if(m_player != null && this.playerTrigger != null)
		{
			// 让人物执行触发点的行为动作
			DoBehaviorAction action = new DoBehaviorAction ();
			action.point = playerTrigger;
			action.setActionEventListener (this);
			m_player.getFighter().doAction(action);
		}
	}
	
	/// <summary>
	/// Releases the display player together with the base scene object.
	/// </summary>
	protected override void disposeInner()
	{
		base.disposeInner ();
		disposePlayer ();
	}

	protected void disposePlayer()
	{
		if(m_player != null)
		{
			ApplicationControllerCenter.getInstance().timerController.removePlayer(m_player);
			ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(m_player,false);
			m_player = null;
		}
	}
	
	protected override void onDestroyInner(){
		base.onDestroyInner();
	}
	
	protected override bool checkNeedUpdate(){
		return false;
	}
	
	/// <summary>
	/// Removes the player from the timer controller and hides it, but keeps the reference. A later
	/// showNPCPlayer call therefore still returns early, and disposePlayer destroys the player on
	/// disposal.
	/// </summary>
	public void onActionCompleted(IFightPlayer player, IFightAction action = null) {
		if (m_player != null) {
			ApplicationControllerCenter.getInstance().timerController.removePlayer(m_player);
			m_player.hide();
		}
		if(this.successNPC != null) {
			this.successNPC.show();
			this.successNPC.unlockAreas();
		}
	}
}
}
