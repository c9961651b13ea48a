/*
 * Jump parameters. assign copies the move direction and the acting object and marks this object
 * used; target is not copied.
 */
using UnityEngine;


namespace CyviDor {
	public class JumpParams : BaseParamsObject {
		public bool used = false;
		public Vector3 moveDir = Vector3.zero;
		
		public JumpParams()	{
		}
		
		public void assign(JumpParams obj) {
			moveDir = obj.moveDir;
			userObject = obj.userObject;
			used = true;
		}
		
		public void reset() {
			base.reset();
			
			used = false;
			moveDir = Vector3.zero;
			userObject = null; 
		}
	}
}
