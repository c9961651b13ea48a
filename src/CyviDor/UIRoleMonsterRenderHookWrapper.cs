/*
 * Extends the role render hook with a second UIRoleRenderHookComponent for a monster, which reset,
 * hasHookData and the monster methods forward to. Monster placement is relative to the inherited
 * basePosition. Skills and hit reactions are sent as fight actions: skills go to the role, hit
 * reactions go to the monster.
 */
using UnityEngine;

namespace CyviDor
{
	public class UIRoleMonsterRenderHookWrapper : UIRoleRenderHookWrapper
	{
		public Vector3 monsterOffset = Vector3.zero;
		
		public int monsterBehavior = 1;
		
		private UIRoleRenderHookComponent m_monsterComponent = new UIRoleRenderHookComponent(CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON, 2, SceneConfigEnums.RoleFace.Left, 1, 0);
		
		public UIRoleMonsterRenderHookWrapper()
		{
		}
		
		public override void reset()
		{
			base.reset();
            m_monsterComponent.reset();
		}
		
		public override bool hasHookData()
		{
			// The hook counts as holding data when either the role or the monster is set.
			return base.hasHookData() || m_monsterComponent.hasPlayer();
		}
		
		public void setMonsterPlayer(IPlayer player)
		{
			// Placed at basePosition plus monsterOffset and passed monsterBehavior.
			m_monsterComponent.setPlayer(player, this.basePosition + this.monsterOffset, this.monsterBehavior);
		}
		public void playMonsterBehavior(int behavior)
		{
			m_monsterComponent.playBehavior(behavior, true);
		}
		public void setMonsterRotation(Vector3 value)
		{
			m_monsterComponent.setRotation(value);
		}
		public void setMonsterPosition(Vector3 value)
		{
			// Positions are relative to basePosition; monsterOffset is used only by
			// setMonsterPlayer.
			m_monsterComponent.setPosition(this.basePosition + value);
		}
		public void changeMonsterWeapon(int weaponId)
		{
			m_monsterComponent.changeWeapon(weaponId);
		}
		public void doMonsterAction(BaseFightAction action)
		{
			m_monsterComponent.doAction(action);
		}
		
		/// <summary>
		/// Builds a single attack with id first, then ids in order: (5, 6, 7) yields the skill list
		/// 5, 6, 7.
		/// </summary>
		public void releaseRoleSkill(int id, params int[] ids)
		{
			AttackAction attackAction = new AttackAction();
			attackAction.m_skillIDList.Add(id);
			if (ids != null && ids.Length > 0)
			{
				int index = 0;
				int count = ids.Length;
				while (index < count)
				{
					attackAction.m_skillIDList.Add(ids[index]);
					index++;
				}
			}
			this.doRoleAction(attackAction);
		}
		
		/// <summary>
		/// A null or empty array still sends an attack with an empty skill list.
		/// </summary>
		public void releaseRoleSkill(int[] ids)
		{
			AttackAction attackAction = new AttackAction();
			if (ids != null && ids.Length > 0)
			{
				int index = 0;
				int count = ids.Length;
				while (index < count)
				{
					attackAction.m_skillIDList.Add(ids[index]);
					index++;
				}
			}
			this.doRoleAction(attackAction);
		}
		
		public void monsterBeAttack()
		{
			BeAttackAction beAttackAction = new BeAttackAction();
			// The three hit variants differ only in the beAttackState value sent to the monster.
			beAttackAction.beAttackState = 256u;
			this.doMonsterAction(beAttackAction);
		}

		public void monsterBeAttackFall()
		{
			BeAttackAction beAttackAction = new BeAttackAction();
			beAttackAction.beAttackState = 512u;
			this.doMonsterAction(beAttackAction);
		}

		public void monsterBeAttackFly()
		{
			BeAttackAction beAttackAction = new BeAttackAction();
			beAttackAction.beAttackState = 1024u;
			this.doMonsterAction(beAttackAction);
		}
	}
}
