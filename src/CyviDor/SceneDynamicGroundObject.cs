/*
 * Makes a scene object act as moving ground. On each global timer tick it measures how far its
 * transform moved, shifts its trigger area by the same amount, and carries along nearby players
 * standing on it. Players in the inherited close-player list are attached or detached as they
 * enter or leave the area, and all are detached on destroy. It also reports a ground height and
 * side bounds taken from its box collider or trigger area.
 */
using UnityEngine;

namespace CyviDor
{
public class SceneDynamicGroundObject : SceneTriggerControlObject, IGlobalTimerEventListener
{
	/// <summary>
	/// Offsets of the collider's bottom, left and right faces from the transform, set in
	/// onStartInner.
	/// </summary>
	private float m_heightOffset = 0f;
	private float m_leftOffset = 0f;
	private float m_rightOffset = 0f;

	public BoxCollider m_boxCollider = null;
	private Vector3 m_lastPosition = Vector3.zero;
	private Vector3 m_currentPosition = Vector3.zero;
	/// <summary>
	/// Fixed offset between this object and its trigger area, kept when the area is moved.
	/// </summary>
	private Vector3 m_areaOffset = Vector3.zero;

	protected override void doChildInitialize (bool forced = false)
	{
		base.doChildInitialize (forced);

		// Fetches the collider when forced or unset, counting a change only when it was unset.
		if (forced || m_boxCollider == null) {
			m_initChanged = m_boxCollider == null;
			
			m_boxCollider = GetComponent<BoxCollider> ();

			if (m_initChanged) {
				m_initChangeCount++;
			}
		}

		if (triggerArea != null) {
			// The area must be movable to follow this object; a change is counted only when it was
			// not movable before.
			if (forced || !triggerArea.movable) {
				m_initChanged = !triggerArea.movable;

				triggerArea.movable = true;
				triggerArea.updateMovable(forced);

				if (m_initChanged) {
					m_initChangeCount++;
				}
			}
		}
	}

	public override SceneObject.MotionType motionType {
		get {
			return SceneObject.MotionType.Move;
		}
	}

	protected override void onStartInner ()
	{
		base.onStartInner ();

		m_lastPosition = m_transform.position;
		m_currentPosition = m_lastPosition;

		if(triggerArea != null) {
			m_areaOffset = m_currentPosition - triggerArea.position;
			
			triggerArea.activeMovable();
		}

		if (m_boxCollider == null) {
			m_boxCollider = GetComponent<BoxCollider> ();
		}

		if(m_boxCollider != null) {
			// Collider faces in local units, scaled by the local scale only. Example: center.x 0,
			// size.x 4 and scale 1 give left -2 and right 2; center.y 0.5 with size.y 1 gives a
			// bottom offset of 0.
			m_heightOffset = (m_boxCollider.center.y - m_boxCollider.size.y * 0.5f) * m_transform.localScale.y;
			
			m_leftOffset = (m_boxCollider.center.x - m_boxCollider.size.x * 0.5f) * m_transform.localScale.x;
			m_rightOffset = (m_boxCollider.center.x + m_boxCollider.size.x * 0.5f) * m_transform.localScale.x;
		}
	}

	public float getGroundHeight ()
	{
		// Uses the position last sampled by onUpdate or onStartInner, not the live transform.
		return m_currentPosition.y + m_heightOffset;
	}
	
	public float getGroundSidesLeft ()
	{
		// The trigger area's sides take precedence over the collider-based ones.
		if (triggerArea != null) {
			return triggerArea.getSidesLeft();
		}

		return m_currentPosition.x + m_leftOffset;
	}

	public float getGroundSidesRight ()
	{
		if (triggerArea != null) {
			return triggerArea.getSidesRight();
		}

		return m_currentPosition.x + m_rightOffset;
	}

	protected override void OnEnable ()
	{
		base.OnEnable();

		// This registration is what drives onUpdate through onGlobalTimerEvent.
		GlobalTimer.getInstance().addGlobalTimerEventListener(this);
	}

	protected override void OnDisable ()
	{
		GlobalTimer.getInstance().removeGlobalTimerEventListener(this);
		
		base.OnDisable();
	}

	private void onUpdate ()	
	{
		m_currentPosition = m_transform.position;
		Vector3 diff = m_currentPosition - m_lastPosition;
		// The last position is updated before the threshold check, so sub-threshold steps are
		// discarded, not accumulated.
		m_lastPosition = m_currentPosition;
		
		// The squared-length test skips steps shorter than about 0.0032 units.
		if (Vector3.SqrMagnitude (diff) < 0.00001f) {
			// 变换量太小跳过
			return;
		}

		if (triggerArea != null) {
			triggerArea.position = m_currentPosition - m_areaOffset;
		}

		if (m_closePlayers.Count > 0) {
			IFightPlayer player = null;
			int count = m_closePlayers.Count;
			Vector3 pos;
			for(int i = 0; i < count; i ++)
			{
				player = m_closePlayers[i];
				if(player.isDisposed()) {
					continue;
				}
				pos = player.getPosition();

				// A player on dynamic ground is carried only if that ground is this one. The
				// carried position is then tested, and the player is detached once outside the
				// area.
				if (player.isOnDynamicGround ()) {
					// 角色是否在自己上面
					if (player.isOnDynamicGround (this)) {
						pos.x += diff.x;
						pos.y += diff.y;
						pos.z += diff.z;
						
						player.setPositionDirectly (pos, 0, true);
					}
					
					// 超出范围时会改变所在动态地面
					if (!isInArea (pos)) {
						player.setDynamicGround (false, this);
					}
				} else {
					// A free player now inside the area is attached and carried by the same step.
					if (isInArea (pos)) {
						player.setDynamicGround (true, this);
						
						pos.x += diff.x;
						pos.y += diff.y;
						pos.z += diff.z;
						
						player.setPositionDirectly (pos, 0, true);

					}
				}
			}
		}
	}

	protected override void onAddClosePlayer (IFightPlayer player)
	{
		base.onAddClosePlayer (player);

		if (isInArea (player.getPosition ())) {
			// 设置地面
			player.setDynamicGround (true, this);
		}
	}

	protected override void onRemoveClosePlayer (IFightPlayer player)
	{
		base.onRemoveClosePlayer (player);

		// Checks only that the player is on some dynamic ground, not this one, before detaching.
		if (player.isOnDynamicGround ()) {
			// 退出地面
			player.setDynamicGround (false, this);
		}
	}

	protected override void onDestroyInner ()
	{
		// Detaches remaining players before base teardown, skipping null and disposed entries.
		if (m_closePlayers.Count > 0) {
			for(int i = 0, count = m_closePlayers.Count; i < count; i ++)
			{
				if(m_closePlayers[i] == null) {
					continue;
				}
				if(m_closePlayers[i].isDisposed()) {
					continue;
				}
				m_closePlayers[i].setDynamicGround (false, this);
			}
		}

		base.onDestroyInner ();
	}



	public bool onGlobalTimerEvent (GlobalTimerParam param)
	{
		onUpdate ();

		return false;
	}
}
}
