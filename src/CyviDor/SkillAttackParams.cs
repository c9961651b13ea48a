using System.Collections.Generic;

namespace CyviDor {
	/// <summary>
	/// Skill attack parameters. The id list is created in the constructor and copied by assign.
	/// </summary>
	public class SkillAttackParams : BaseParamsObject {
		public List<int> skillIDList;
		public int targetID = -1;
		public int aimTargetID = 0;
		public bool used = false;
		
		public SkillAttackParams() {
			used = false;
			targetID = -1;
			skillIDList = new List<int>();
		}
		
		public void assign(SkillAttackParams obj) {
			targetID = obj.targetID;
			// The list is copied, so a reset of either object leaves the other intact.
			skillIDList = new List<int>(obj.skillIDList);
			aimTargetID = obj.aimTargetID;
			userObject = obj.userObject;
			used = true;
		}
		
		public void reset() {
			base.reset();

			used = false;
			targetID = -1;
			skillIDList.Clear();
			aimTargetID = 0;
			userObject = null;
		}
	}
}
