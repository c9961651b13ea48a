/*
 * Wraps a UIRoleRenderHookComponent in a render hook wrapper, with public fields that onInit uses
 * to configure the component. Role positions are translated between values relative to
 * basePosition and the component's world positions. Most methods forward directly to the
 * component, while getRoleSizeInPixel projects the role's bounds through the hook camera.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
public class UIRoleRenderHookWrapper : UIRenderHookWrapper
{
	/// <summary>
	/// Passed to setDefaultRoleAngle in onInit; only values greater than zero take effect.
	/// </summary>
	public int roleAngle;
	public bool battleMode;
	public bool needHeader;
	public bool needDispose = true;
	/// <summary>
	/// Added to basePosition only in setRolePlayer.
	/// </summary>
	public Vector3 roleOffset = Vector3.zero;
	/// <summary>
	/// Used by setRolePlayer when its defaultBehavior argument is 0 or less.
	/// </summary>
	public int roleBehavior = 1;
    
    /// <summary>
    /// Built with a dummy-player subtype, group 1, right facing, default behavior 1 and angle 0.
    /// onInit then overrides the battle mode, the dispose flag and the angle.
    /// </summary>
    protected CyviDor.UIRoleRenderHookComponent m_roleComponent = new CyviDor.UIRoleRenderHookComponent(CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER, 1, SceneConfigEnums.RoleFace.Right, 1, 0);
    
	protected override void onDispose(bool destroy)
	{
		base.onDispose(destroy);
        // The component is handed to UIWrapperHelper and the reference is nulled, so no forwarding
        // method may be called after disposal.
        UIWrapperHelper.instance.dispose(m_roleComponent, false, destroy);
		m_roleComponent = null;
	}

	protected override void onInit()
	{
		base.onInit();
		m_roleComponent.setBattleMode(battleMode);
		m_roleComponent.setNeedDispose(needDispose);
		m_roleComponent.setDefaultRoleAngle(roleAngle);
	}
	
	public override void reset()
	{
		base.reset();
		m_roleComponent.reset();
	}
	
	public override bool hasHookData()
	{
		return m_roleComponent.hasPlayer();
	}
	
	public void setRolePlayer(IPlayer player, int defaultBehavior = 0)
	{
		// For example, setRolePlayer(p) with the default 0 plays roleBehavior, 1 unless changed,
		// at basePosition + roleOffset.
		m_roleComponent.setPlayer(player,basePosition + roleOffset, (defaultBehavior > 0) ? defaultBehavior : this.roleBehavior);
	}
	
	protected override void onSetHookCamera(Camera cam)
	{
		base.onSetHookCamera(cam);
		m_roleComponent.setHookCamera(cam);
	}
	
	public void updateRoleData(RoleData newRoleData)
	{
		m_roleComponent.updateRoleData(newRoleData);
	}
	
	public void playRoleBehavior(int behavior, bool bRestart = true)
	{
		m_roleComponent.playBehavior(behavior, bRestart);
	}
	
	public void playRoleBehaviors(List<BehaviorVO> behaviors)
	{
		m_roleComponent.playBehaviors(behaviors);
	}
	
	public void playRoleBehaviorConfig(int configID)
	{
		m_roleComponent.playBehaviorConfig(configID);
	}
	
	public void updatePlayerBehaviorConfig()
	{
		m_roleComponent.updatePlayerBehaviorConfig();
	}
	
	public void changeModel(int modelID)
	{
		m_roleComponent.changeModel(modelID);
	}
	
	public void setIgnoreGravity(bool ignore)
	{
		m_roleComponent.setIgnoreGravity(ignore);
	}
	
	public void setRoleDefaultBehavior(int behavior)
	{
		m_roleComponent.setReplaceIdleBehavior(behavior);
	}
	
	public bool isRoleBehaviorPlaying()
	{
		return m_roleComponent.isRoleBehaviorPlaying();
	}

	public int getRoleBehavior()
	{
		return m_roleComponent.getBehavior();
	}
	
	public float getRoleBehaviorProgress()
	{
		return m_roleComponent.getBehaviorProgress();
	}
	
	public void setRoleRotation(Vector3 value)
	{
		m_roleComponent.setRotation(value);
	}
	
	/// <summary>
	/// The value is relative to basePosition. With basePosition (0,0,10), (1,0,0) places the role
	/// at world (1,0,10).
	/// </summary>
	public void setRolePosition(Vector3 value)
	{
		m_roleComponent.setPosition(basePosition + value);
	}
	
	public Vector3 getRolePosition()
	{
		// The inverse of setRolePosition. With no player, the component returns zero, so this
		// gives -basePosition.
		return m_roleComponent.getPosition() - basePosition;
	}
	
	public void changeRoleWeapon(int weaponId)
	{
		m_roleComponent.changeWeapon(weaponId);
	}
	
	public void doRoleAction(BaseFightAction action)
	{
		m_roleComponent.doAction(action);
	}
	
	public void stopRoleAction()
	{
		m_roleComponent.stopAction();
	}
	
	public void updateRoleCameraPosition()
	{
		// Passes the world position, not the position relative to basePosition.
		updateCameraPosition(m_roleComponent.getPosition());
	}
	
	/// <summary>
	/// Projects the foot point, the top (y + height) and the left and right points (x ± radius) to
	/// screen space. Width is the horizontal distance between left and right, and height is the
	/// vertical distance between foot and top. Offsets use world x and y, not camera axes.
	/// </summary>
	public Vector2 getRoleSizeInPixel()
	{
		Vector2 size = Vector2.zero;
		if (m_roleComponent.hasPlayer())
		{
			Camera cam = getHookCamera();
			if (cam != null)
			{
				Vector3 roleWorldPos = m_roleComponent.getPosition();
				Vector3 roleTopWorldPos = roleWorldPos;
				Vector3 roleLeftWorldPos = roleWorldPos;
				Vector3 roleRightWorldPos = roleWorldPos;
				roleTopWorldPos.y += m_roleComponent.getHeight();
				roleLeftWorldPos.x -= m_roleComponent.getRadius();
				roleRightWorldPos.x += m_roleComponent.getRadius();
				roleWorldPos = cam.WorldToScreenPoint(roleWorldPos);
				roleTopWorldPos = cam.WorldToScreenPoint(roleTopWorldPos);
				roleLeftWorldPos = cam.WorldToScreenPoint(roleLeftWorldPos);
				roleRightWorldPos = cam.WorldToScreenPoint(roleRightWorldPos);
				size.x = Mathf.Abs(roleRightWorldPos.x - roleLeftWorldPos.x);
				size.y = Mathf.Abs(roleTopWorldPos.y - roleWorldPos.y);
			}
		}
		
		// Zero when no player or no hook camera is available.
		return size;
	}
	
	public void updateMissiles(float deltaTime)
	{
		m_roleComponent.updateMissiles(deltaTime);
	}
	
	public void clearCache()
	{
		// Only missiles are destroyed; queued requests are dropped by clearCacheData.
		m_roleComponent.clearMissiles();
	}
	
	protected override void onRotate(Vector3 offset)
	{
		base.onRotate(offset);
		// Rotates the role by the same offset; nothing happens without a player, because offsets
		// are not cached.
		m_roleComponent.setRotationOffset(offset);
	}
	
	public override void clearCacheData()
	{
		base.clearCacheData();
		m_roleComponent.clearCacheData();
	}
	
	public void setHeader(RoleHeaderSprite header)
	{
		m_roleComponent.setHeader(header);
	}
	
	public void clearHeader()
	{
		m_roleComponent.clearHeader();
	}
	
	public void showHeaderTitle(bool showOrNot)
	{
		m_roleComponent.showHeaderTitle(showOrNot);
	}
	
	public void setHeaderTitle(int titleID, int nameBGID)
	{
		m_roleComponent.setHeaderTitle(titleID, nameBGID);
	}
	
	public void clearHeaderTitle()
	{
		m_roleComponent.clearHeaderTitle();
	}
}
}
