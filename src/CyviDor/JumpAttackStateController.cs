/*
 * Attack state whose skills come from the player's jump attack list. The base class asks for the
 * list length and for the skill ID at each index, and both are read through PlayerDataMediator.
 */
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 跳起攻击技能状态
	/// </summary>
	public class JumpAttackStateController : BaseAttackStateController
	{
		public JumpAttackStateController() : base(64u)
		{
		}
		
		protected override int getAttackSkillIDByIndex(int index)
		{
			PlayerDataMediator playerData = (PlayerDataMediator)m_activityDataMediator;
			return playerData.getJumpAttackSkillIDByIndex(index);
		}
		
		protected override int getAttackListLength()
		{
			PlayerDataMediator playerData = (PlayerDataMediator)m_activityDataMediator;
			return playerData.getJumpAttackList().Count;
		}
	}
}
