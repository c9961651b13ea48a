/*
 * Drives a speed toward zero and stops there. setSpeed records the sign of the speed and treats
 * zero as already stopped. updateSpeed lets AForceHelper update using an acceleration of the sign
 * times ms_f. It then clamps the result to zero and stops once the result reaches zero or crosses
 * to the other sign.
 */
namespace CyviDor
{
	public class FrictionForceHelper : AForceHelper
	{
		private bool m_stop;
		
		// 1向右，-1向左
		private int	m_sign;
		
		public FrictionForceHelper() : base()
		{
			m_stop = false;
			m_sign = 1;
		}
		
		protected override double getA()
		{
			return m_sign * ActivityCommonSetting.ms_f();
		}
		
		public override void setSpeed(double speed)
		{
			m_speed = speed;
			if (m_speed > 0)
			{
				m_sign = 1;
				m_stop = false;
			}
			else
			if (m_speed < 0)
			{
				m_sign = -1;
				m_stop = false;
			}
			else
			{
				m_stop = true;
			}
		}
		
		public override double updateSpeed(double deltaTime, float appendGravity = 0.0f, float acc = 0.0f)
		{
			if (m_stop)
			{
				// A stopped helper returns 0 without calling the base update, until setSpeed is
				// given a nonzero speed.
				return 0f;
			}
			
			double finalA = base.updateSpeed(deltaTime, appendGravity, acc);
	
			if (m_sign > 0)
			{
				// 往右运动
				if (finalA <= 0)
				{
					m_stop = true;
					finalA = 0;
					m_speed = 0;
				}
			}
			else
			if (m_sign < 0)
			{
				// 往左运动
				if (finalA >= 0)
				{
					m_stop = true;
					finalA = 0;
					m_speed = 0;
				}
			}
			
			return finalA;
		}
	}
}
