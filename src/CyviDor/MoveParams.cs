/*
 * Holds one move request: a destination, an optional path, a chase target with its timing, and
 * speed or behavior overrides. assign copies a request into this object and marks it used, and
 * reset returns it to defaults.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor {
	public class MoveParams : BaseParamsObject {
		public Vector3 m_destPoint;
		
		public bool doBehavior = true;
		public bool used = false;
		public Vector2 replaceSpeed = Vector2.zero;
		public int directions = 2;
		
		public int replaceBehavior = 0;
		public bool needReplaceSpeed = false;
		public List<Vector3> pathPoint;
		public int targetID = -1;
		
		public float maxChaseTime = 0f;
		public float chaseUpdateTime = 0f;
		
		public bool moveStraightly = false;
		
		public MoveParams() {
			// The constructor starts doBehavior as true, while reset sets it to false.
			doBehavior = true;
			used = false;
			targetID = -1;
			directions = 2;
			replaceBehavior = 0;
			needReplaceSpeed = false;
		}
		
		public void assign(MoveParams obj) {
			m_destPoint.x = obj.m_destPoint.x;
			m_destPoint.y = obj.m_destPoint.y;
			m_destPoint.z = obj.m_destPoint.z;
			// The list is shared, not copied, so a reset on either object clears it for both.
			pathPoint = obj.pathPoint;
			targetID = obj.targetID;
			doBehavior = obj.doBehavior;
			directions = obj.directions;
			
			userObject = obj.userObject;
			target = obj.target;
			replaceBehavior = obj.replaceBehavior;
			needReplaceSpeed = obj.needReplaceSpeed;
			replaceSpeed = obj.replaceSpeed;
			maxChaseTime = obj.maxChaseTime;
			chaseUpdateTime = obj.chaseUpdateTime;
			moveStraightly = obj.moveStraightly;
			used = true;
		}
		
		/// <summary>
		/// Clears userObject and target itself instead of calling the base reset.
		/// </summary>
		public void reset() {
			m_destPoint = Vector3.zero;
			pathPoint.Clear();
			targetID = -1;
			doBehavior = false;
			directions = 2;
			userObject = null;
			target = null;
			replaceBehavior = 0;
			needReplaceSpeed = false;
			replaceSpeed = Vector2.zero;
			maxChaseTime = 0f;
			chaseUpdateTime = 0f;
			moveStraightly = false;
			used = false;
		}
		
		/// <summary>
		/// destX and destY leave the z component untouched.
		/// </summary>
		public void destX(float value) {
			m_destPoint.x = value;
		}
		
		public void destY(float value) {
			m_destPoint.y = value;
		}
		
		public Vector3 destPoint() {
			return m_destPoint;
		}
	}
}
