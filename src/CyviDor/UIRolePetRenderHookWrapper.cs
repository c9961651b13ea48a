/*
 * Mirrors the monster variant for a pet: a second UIRoleRenderHookComponent beside the role, reset
 * and checked together with it and reached through forwarding methods.
 */
using UnityEngine;

namespace CyviDor
{
	public class UIRolePetRenderHookWrapper : UIRoleRenderHookWrapper
	{
		public Vector3 petOffset = Vector3.zero;
		
		public int petBehavior = 1;
		
		private UIRoleRenderHookComponent m_petComponent = new UIRoleRenderHookComponent(CopyItemConfig.ItemSubType.ITEM_SUBTYPE_PET, 1, SceneConfigEnums.RoleFace.Right, 1, 0);
		
		public UIRolePetRenderHookWrapper()
		{
		}
		
		public override void reset()
		{
			base.reset();
			m_petComponent.reset();
		}
		
		public override bool hasHookData()
		{
			return base.hasHookData() || m_petComponent.hasPlayer();
		}
		
		public void setPetPlayer(IPlayer player)
		{
			// Starts at basePosition plus petOffset; later setPetPosition values are relative to
			// basePosition only.
			m_petComponent.setPlayer(player, this.basePosition + this.petOffset, this.petBehavior);
		}
		public void playPetBehavior(int behavior)
		{
			m_petComponent.playBehavior(behavior, true);
		}
		public void setPetRotation(Vector3 value)
		{
			m_petComponent.setRotation(value);
		}
		public void setPetPosition(Vector3 value)
		{
			m_petComponent.setPosition(this.basePosition + value);
		}
		public void changePetWeapon(int weaponId)
		{
			m_petComponent.changeWeapon(weaponId);
		}
		public void doPetAction(BaseFightAction action)
		{
			m_petComponent.doAction(action);
		}
	}
}
