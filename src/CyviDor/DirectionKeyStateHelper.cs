/*
 * Keeps this call's and the previous call's direction input, as four booleans plus a float
 * joystick direction, and finds new presses by comparing the two. Both processing methods first
 * call resetState, which copies current values into the last values and clears the current ones.
 * They then rebuild the current values, from the EasyJoystick static API or from an
 * IActivityKeyStateObjectManager. The newXPressed checks therefore compare against the previous
 * processing call. When opposite keys are both held, the manager path keeps only one of them by
 * comparing key depth.
 */
using UnityEngine;

namespace CyviDor
{
	public class DirectionKeyStateHelper
	{		
		/// <summary>
		/// Bit 27 lies outside the ActivityKeyCodeDefine values, so the joystick code never equals
		/// a direction key code.
		/// </summary>
		private const int KEYCODE_EASYJOYSTICK_DIRECTION = 1 << 27;
		
		bool	m_right;
		bool	m_left;
		bool	m_up;
		bool	m_down;
		float	m_moveDir;
		
		bool	m_lastRight;
		bool	m_lastLeft;
		bool	m_lastUp;
		bool	m_lastDown;
		float	m_lastmoveDir;
		
		/// <summary>
		/// Index passed to EasyJoystick to pick which joystick is read.
		/// </summary>
		int		m_keyIndex;
		
		public DirectionKeyStateHelper()
		{
			resetAllState();
		}
		
		public void	setKeyIndex(int value)
		{
			m_keyIndex = value;
		}
		
		public void	resetAllState()
		{
			// Current values are cleared before being copied to last, so no new press or change is
			// reported right after this.
			m_right			= false;
			m_left			= false;
			m_up			= false;
			m_down			= false;
			m_moveDir		= 0;
			
			syncLastDirectionState();
		}
		
		public void	resetState()
		{
			syncLastDirectionState();
			
			m_right			= false;
			m_left			= false;
			m_up			= false;
			m_down			= false;
			m_moveDir		= 0;
		}
		
		public bool	existDirectionState()
		{
			// Any nonzero joystick direction counts, negative values included.
			if (m_left || m_right || m_up || m_down || m_moveDir != 0)
			{
				return true;
			}
			
			return false;
		}
		
		public bool existNewDirectionState()
		{
			// A release also counts, since any difference from the previous values returns true.
			if (m_lastLeft != m_left || m_lastRight != m_right 
					|| m_lastUp != m_up || m_lastDown != m_down 
					|| m_lastmoveDir != m_moveDir)
			{
				return true;
			}
			
			return false;
		}
		
		public void syncLastDirectionState()
		{
			m_lastRight		= m_right;
			m_lastLeft		= m_left;
			m_lastUp		= m_up;
			m_lastDown		= m_down;
			m_lastmoveDir	= m_moveDir;
		}
		
		public bool newRightPressed()
		{
			// True only when the right key is held now and was not held at the previous processing
			// call.
			return ((!m_lastRight) && m_right);
		}
		
		public bool newLeftPressed()
		{
			return ((!m_lastLeft) && m_left);
		}
		
		public bool newUpPressed()
		{
			return ((!m_lastUp) && m_up);
		}
		
		public bool newDownPressed()
		{
			return ((!m_lastDown) && m_down);
		}
		
		public bool newMovePressed()
		{
			// A joystick press starts only when the direction goes from exactly 0 to nonzero;
			// moving between two nonzero directions is not a new press.
			return ((m_lastmoveDir==0) && (0 != m_moveDir));
		}
		
		public bool	getLeft()
		{
			return m_left;
		}
		
		public bool	getRight()
		{
			return m_right;
		}
		
		public bool	getUp()
		{
			return m_up;
		}
		
		public bool	getDown()
		{
			return m_down;
		}
		
		public float	getMoveDir()
		{
			return m_moveDir;
		}
		
		public void	setKeyState(int key, bool state)
		{
			// Keys matching no code are ignored; the checks are independent ifs, not a chain.
			if (key == ActivityKeyCodeDefine.KEYCODE_LEFT)
			{
				m_left = state;
			}
			if (key == ActivityKeyCodeDefine.KEYCODE_RIGHT)
			{
				m_right = state;
			}
			if (key == ActivityKeyCodeDefine.KEYCODE_UP)
			{
				m_up = state;
			}
			if (key == ActivityKeyCodeDefine.KEYCODE_DOWN)
			{
				m_down = state;
			}
			
			// The boolean state is ignored for the joystick; the value is read from m_keyIndex,
			// as in the Vector3 overload.
			if (key == KEYCODE_EASYJOYSTICK_DIRECTION)
			{
				m_moveDir = EasyJoystick.getKeyDirection(m_keyIndex);
			}
		}
		
		public void	setKeyState(int key, Vector3 state)
		{
			if (key == KEYCODE_EASYJOYSTICK_DIRECTION)
			{
				m_moveDir = EasyJoystick.getKeyDirection(m_keyIndex);
			}
		}
		
		public void	processWalkKeyStateEventWithEasyJoyStick()
		{
			// Skipped entirely when keyboard input is enabled, leaving both current and last
			// values unchanged.
			if (GameCommonInfo.bCanUseKeyboard)
			{
				return;
			}
			
			// Shifts current into last before reading, so new-press checks compare against the
			// previous call.
			resetState();
			
			if (EasyJoystick.isKeyPressed(ActivityKeyCodeDefine.KEYCODE_LEFT, m_keyIndex))
			{
				m_left = true;
			}
			if (EasyJoystick.isKeyPressed(ActivityKeyCodeDefine.KEYCODE_RIGHT, m_keyIndex))
			{
				m_right = true;
			}
			if (EasyJoystick.isKeyPressed(ActivityKeyCodeDefine.KEYCODE_UP, m_keyIndex))
			{
				m_up = true;
			}
			if (EasyJoystick.isKeyPressed(ActivityKeyCodeDefine.KEYCODE_DOWN, m_keyIndex))
			{
				m_down = true;
			}
			if (EasyJoystick.isKeyPressed(KEYCODE_EASYJOYSTICK_DIRECTION, m_keyIndex))
			{
				m_moveDir = EasyJoystick.getKeyDirection(m_keyIndex);
			}
		}
		
		
		
		public void	processKeyStateEvent(IActivityKeyStateObjectManager activityKeyStateObjectManager)
		{
			// left, right, up, down
			resetState();
			if (activityKeyStateObjectManager.isKeyPressed(ActivityKeyCodeDefine.KEYCODE_LEFT, false))
			{
				m_left = true;
			}
			if (activityKeyStateObjectManager.isKeyPressed(ActivityKeyCodeDefine.KEYCODE_RIGHT, false))
			{
				m_right = true;
			}
			if (activityKeyStateObjectManager.isKeyPressed(ActivityKeyCodeDefine.KEYCODE_UP, false))
			{
				m_up = true;
			}
			if (activityKeyStateObjectManager.isKeyPressed(ActivityKeyCodeDefine.KEYCODE_DOWN, false))
			{
				m_down = true;
			}
			if (activityKeyStateObjectManager.isKeyPressed(KEYCODE_EASYJOYSTICK_DIRECTION, false))
			{
				// The direction comes from the manager's key object for the joystick code; if that
				// object is missing, the direction stays 0.
				ActivityKeyStateObject objectJoy = activityKeyStateObjectManager.getKeyStateObjectByCode(KEYCODE_EASYJOYSTICK_DIRECTION);
				if (objectJoy != null)
				{
					m_moveDir = objectJoy.getKeyDirection();
				}
			}
			
			if (m_left && m_right)
			{
				// 当同时按转向键的时候(比如左键方向和右键), 只取左键方向（最早按下的）
				if (activityKeyStateObjectManager.compareTwoKeyStateObjectDeep(ActivityKeyCodeDefine.KEYCODE_LEFT, ActivityKeyCodeDefine.KEYCODE_RIGHT) == 1)
				{
					m_right = false;
				}
				else
				{
					m_left = false;
				}
			}
			
			if (m_up && m_down)
			{
				// 当同时按转向键的时候(比如上键方向和下键), 只取上键方向（最早按下的）
				if (activityKeyStateObjectManager.compareTwoKeyStateObjectDeep(ActivityKeyCodeDefine.KEYCODE_UP, ActivityKeyCodeDefine.KEYCODE_DOWN) == 1)
				{
					m_down = false;
				}
				else
				{
					m_up = false;
				}
			}
		}
	
	}
}
