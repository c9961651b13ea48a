/*
 * Records what fired a missile and resolves the first owner in a chain of missiles. Each parentOwn
 * method recurses while the owning role is itself a missile, then returns that last info's own
 * field.
 */
using UnityEngine;

namespace CyviDor
{
	public class MissileOwnInfo
	{
		public RoleData ownRoleData;
		public int ownSkillID;
		public int ownParentSkillID = -1;
		public PlayerDataMediator ownDataMediator;
		public SkillInfoConfigData ownStartSkillInfoConfigData;
		public int customSkillID;

		public RoleData parentOwnRoleData(){
			// Needs a non-null ownRoleData. For example, missile B fired by missile A, fired by
			// player P, resolves to P.
			if (ownRoleData.getType () == RoleData.RoleType.TYPE_MISSILE) {
				return ownRoleData.getMissileOwnInfo ().parentOwnRoleData ();
			}

			return ownRoleData;
		}

		public int parentOwnSkillID(){
			if (ownRoleData.getType () == RoleData.RoleType.TYPE_MISSILE) {
				return ownRoleData.getMissileOwnInfo ().parentOwnSkillID ();
			}

			// This is the skill of the info whose owner is not a missile, not this missile's own
			// skill.
			return ownSkillID;
		}

		public PlayerDataMediator parentOwnDataMediator(){
			if (ownRoleData.getType () == RoleData.RoleType.TYPE_MISSILE) {
				return ownRoleData.getMissileOwnInfo ().parentOwnDataMediator ();
			}

			return ownDataMediator;
		}

		public SkillInfoConfigData parentOwnStartSkillInfoConfigData(){
			if (ownRoleData.getType () == RoleData.RoleType.TYPE_MISSILE) {
				return ownRoleData.getMissileOwnInfo ().parentOwnStartSkillInfoConfigData ();
			}

			return ownStartSkillInfoConfigData;
		}
	}
}
