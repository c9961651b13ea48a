/*
 * Parameters of a throw: item, count, time, destination and two flags. assign copies all of them
 * plus the acting object, leaves target unchanged and marks this object used.
 */
using UnityEngine;

namespace CyviDor {
	public class ThrowParams : BaseParamsObject	{
		public int item = 0;
		public int num = 0;
		public float time = 0.0f;
		public Vector3 destPosition = Vector3.zero;
		public bool used = false;
		public bool end = false;
		public bool isBattleProp = false;
		
		public ThrowParams() {
		}
		
		public void assign(ThrowParams obj) {
			item = obj.item;
			num = obj.num;
			time = obj.time;
			destPosition = obj.destPosition;
			end = obj.end;
			isBattleProp = obj.isBattleProp;
			userObject = obj.userObject;
			used = true;
		}
	}
}
