/*
 * Tracks a speed and, for each time step, returns how far it moves under a constant deceleration
 * made of getA() plus an extra acc, lowering the stored speed as it goes. The base getA returns 0,
 * so the motion is uniform unless acc is nonzero or getA is overridden.
 */
using CyviDor;

using UnityEngine;

namespace CyviDor
{
    public class AForceHelper
	{
        protected double m_speed;
        protected bool m_nonForce;

		public AForceHelper()
		{
		}
		
		protected virtual double getA()
		{
			return 0.0;
		}
		
		public virtual void setSpeed(double speed)
		{
			m_speed = speed;
		}
		
		public virtual double getSpeed()
		{
			return m_speed;
		}
		
		public virtual void setNonForce(bool non)
		{
			m_nonForce = non;
		}
		
		public virtual bool nonForce()
		{
			return m_nonForce;
		}
		
		public virtual double updateSpeed(double deltaTime, float appendGravity = 0, float acc = 0)
		{
			double height = 0.0;
			double tmpa = getA() + acc;
			
			if(tmpa != 0.0 && !m_nonForce) {
				// Example: speed 10, appendGravity 0, deceleration 20, step 0.1 gives height 1 -
				// 0.1 = 0.9, and the speed becomes 8. appendGravity reduces only this step's
				// displacement and is never stored in m_speed.
				height = (m_speed - appendGravity) * deltaTime - 0.5 * tmpa * deltaTime * deltaTime;
				m_speed = m_speed - tmpa * deltaTime;
			}else {
				// With zero deceleration or the non-force flag set, the stored speed is left
				// unchanged.
				height = (m_speed - appendGravity) * deltaTime;
			}
			
			return height;
		}
	}
}
