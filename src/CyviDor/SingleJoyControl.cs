/*
 * Turns one EasyJoystick's movement into MOVE key events for a listener. A non-zero axis sends key
 * down with the stick angle, a zero axis sends key up, and m_bKeydown records that a key down was
 * sent. Without a listener, the stick object is hidden and no events go out.
 */
using UnityEngine;

namespace CyviDor
{
	class SingleJoyControl
	{
		protected IVirtualKeyEventListener m_listener = null;

		protected EasyJoystick m_joy = null;
		
		protected bool m_bKeydown = false;

		public SingleJoyControl(EasyJoystick joy)
		{
			m_joy = joy;
			m_bKeydown = false;
		}
		
		public void setKeyListener(IVirtualKeyEventListener listener)
		{
			// A null listener hides the stick at once, while a non-null one does not show it;
			// setVisible does that.
			m_listener = listener 	;
			if (m_listener == null)
			{
				m_joy.gameObject.SetActive(false);
			}
		}
		
		/// <summary>
		/// Sends key up only after a key down has been sent, so a move that ends without any
		/// movement sends nothing.
		/// </summary>
		public void onMoveEnd()
		{
			if (m_bKeydown && m_listener != null)
			{
				m_listener.onKeyUpEvent(PlayerControlKeyCodeDefine.MOVE);
			}
		}

		public void onMove(MovingJoystick move)
		{
			float x = move.joystickAxis.x;
			float y = move.joystickAxis.y;
			if (x == 0 && y == 0)
			{
				notifyKeyUp();
			}
			else
			{
				float fAngle = move.Axis2Angle();
				notifyKeyDown(fAngle);
			}
		}
		
		private void notifyKeyDown(float fAngle)
		{
			if (m_listener != null)
			{
				m_bKeydown = true;
				m_listener.onKeyDownEvent(PlayerControlKeyCodeDefine.MOVE, fAngle);
			}
		}
		
		private void notifyKeyUp()
		{
			if (m_listener != null)
			{
				m_bKeydown = false;
				m_listener.onKeyUpEvent(PlayerControlKeyCodeDefine.MOVE);
			}
		}

		public void setVisible(bool bShow)
		{
			if (m_listener != null)
			{
				m_joy.gameObject.SetActive(bShow);
			}
			else
			{
				m_joy.gameObject.SetActive(false);
			}
		}
	}
}
