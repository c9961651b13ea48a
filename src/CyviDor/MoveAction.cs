/*
 * Describes a move: state code, origin and destination, an optional path, a target to face, delay,
 * bounce, direction count, chase timing and an optional speed override. assign copies another move
 * into this one and marks it used. reset restores the constructor defaults and also clears the
 * path and chase fields.
 */
using System.Collections.Generic;

using UnityEngine;

namespace CyviDor
{
	/**
	 * 移动action数据类
	 */
	public class MoveAction:BaseFightAction
	{
 		public uint moveState;
		
		public Vector3 origin;
		public Vector3 dest;
		
		public List<Vector3> path;
		public IFightPlayer  faceTarget;
		public double timeDelay;
		public bool  needBounce;
		public int directions;
		
		public bool used;
		
		public int replaceBehavior;

		private bool m_needReplaceSpeed;
		public Vector2 m_replaceSpeed = Vector2.zero;
        public bool moveStraightly; 
        public float maxChaseTime;
        public float chaseUpdateTime;
		
		public MoveAction()
			: base()
		{
			this.moveState = 0;
			// (-1,-1,-1) stands for an unset origin; directions defaults to 2.
			this.origin = new Vector3(-1, -1, -1);
			this.dest = Vector3.zero;
			this.timeDelay = 0;
			this.faceTarget = null;
			this.needBounce = false;
			this.directions = 2;
			this.replaceBehavior = 0;
			this.m_needReplaceSpeed = false;
			
			this.used = false;
		}
		
		public override void reset()
		{
			base.reset();
			this.moveState = 0;
			this.path = null;
			this.moveStraightly = false;
			this.maxChaseTime = 0;
			this.chaseUpdateTime = 0;
			this.origin = new Vector3(-1, -1, -1);
			this.dest = Vector3.zero;
			this.timeDelay = 0;
			this.faceTarget = null;
			this.needBounce = false;
			this.directions = 2;
			this.replaceBehavior = 0;
			this.m_needReplaceSpeed = false;
						
			this.used = false;
		}
		
		public void assign(MoveAction action)
		{
			this.moveState = action.moveState;
			this.origin = new Vector3(action.origin.x, action.origin.y, action.origin.z);
			this.dest = new Vector3(action.dest.x, action.dest.y, action.dest.z);
			// The path is copied into this action's own list, reusing that list when it exists, so
			// later edits to the source path do not show here. A null source path makes this one
			// null.
			if(action.path == null)
				this.path = null;
			else
			{
				if(this.path == null)
					this.path = new List<Vector3>();
				else
					this.path.Clear();
				this.path.AddRange(action.path);
			}
			this.faceTarget = action.faceTarget;
			this.timeDelay = action.timeDelay;
			this.needBounce = action.needBounce;
			this.directions = action.directions;
			this.replaceBehavior = action.replaceBehavior;
			// Going through the property or clearReplaceSpeed keeps the override flag in step with
			// the source action.
			if(action.needReplaceSpeed()){				
				this.replaceSpeed = action.replaceSpeed;
			}else{
				this.clearReplaceSpeed();
			}
            this.moveStraightly = action.moveStraightly;
            this.maxChaseTime = action.maxChaseTime;
            this.chaseUpdateTime = action.chaseUpdateTime;
			this.setActionEventListener(action.getActionEventListener());
			
			this.used = true;			
		}
		
		 
		public bool needReplaceSpeed(){ return m_needReplaceSpeed; } 
		/// <summary>
		/// Setting the speed also switches the override on. clearReplaceSpeed and reset switch it
		/// off but leave the stored vector.
		/// </summary>
		public Vector2 replaceSpeed {
			get{ return m_replaceSpeed; }
			set{ m_replaceSpeed = value; m_needReplaceSpeed = true; }
		}
		
		public void clearReplaceSpeed(){
			m_needReplaceSpeed = false;
		}
	}
}
