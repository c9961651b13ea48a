/*
 * Base for action parameter objects; reset clears the acting object and its target.
 */
using UnityEngine;


namespace CyviDor {
	public class BaseParamsObject {
		public IFightAction userObject;
		public IFightPlayer target;
		
		public BaseParamsObject() {
		}
		
		public virtual void reset () {
			userObject = null;
			target = null;
		}
	}
}
