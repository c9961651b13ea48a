/*
 * Tracks one key's code, state, depth, analog direction and two timers. The keep time always
 * advances, while the down time only follows it while the state is pressed. Entering the pressed
 * state resets the down time to zero.
 */
namespace CyviDor
{
	public class ActivityKeyStateObject
	{
		int				m_keyCode;
		int				m_keyState;
		double			m_keyKeepTime;
		int				m_keyDeep;
		double			m_keyDownKeepTime;
		
		/// <summary>
		/// Analog direction of the key; DirectionKeyStateHelper reads it from the joystick key
		/// object.
		/// </summary>
		protected float	m_fDir;
		
		public ActivityKeyStateObject(int code = 0, int state = ActivityKeyStateDefine.KEYSTATE_COMMON)
		{
			m_keyCode			= code;
			
			m_keyKeepTime		= 0;
			m_keyDeep			= 0;
			// -1 marks that no pressed period has happened; setKeyState below overwrites it with 0
			// when the initial state is pressed.
			m_keyDownKeepTime	= -1;
			
			setKeyState(state);
		}
		
		public void	setKeyCode(int code)
		{
			m_keyCode			= code;
		}
		
		public void	setKeyState(int state)
		{
			m_keyState			= state;
			if (state == ActivityKeyStateDefine.KEYSTATE_PRESSED)
			{
				m_keyDownKeepTime	= 0;
			}
		}
		
		public void	setKeyDeep(int deep)
		{
			m_keyDeep			= deep;
		}
		
		public void	setKeepTime(double time)
		{
			m_keyKeepTime		= time;
			// Only a pressed key copies the absolute time into the down timer, so other states
			// leave the down time as it was.
			if (m_keyState == ActivityKeyStateDefine.KEYSTATE_PRESSED)
			{
				m_keyDownKeepTime	= time;
			}
		}
		
		public void	setKeyDownKeepTime(double time)
		{
			m_keyDownKeepTime	= time;
		}
		
		public void	addDeltaKeepTime(double deltaTime)
		{
			m_keyKeepTime	+= deltaTime;
			// Example: pressed, down time 0.5, delta 0.1 gives a down time of 0.6; a released key
			// keeps 0.5.
			if (m_keyState == ActivityKeyStateDefine.KEYSTATE_PRESSED)
			{
				m_keyDownKeepTime	+= deltaTime;
			}
		}
		
		public int	getKeyCode()
		{
			return m_keyCode;
		}
		
		public int	getKeyState()
		{
			return m_keyState;
		}
		
		public double	getKeepTime()
		{
			return m_keyKeepTime;
		}
		
		public int	getKeyDeep()
		{
			return m_keyDeep;
		}
		
		public double	getKeyDownKeepTime()
		{
			return m_keyDownKeepTime;
		}
		
		public float	getKeyDirection()
		{
			return m_fDir;
		}
		
		public void	setKeyDirection(float dir)
		{
			m_fDir	= dir;
		}
	}
}
