/*
 * Holds two EasyJoysticks, wraps each one in a SingleJoyControl, and sends EasyJoystick's static
 * move events to the wrapper of the stick that raised them. Handlers are subscribed only while the
 * component is enabled. Touch start and touch up switch the global JOYSTICK_STATE flag, and Start,
 * OnDisable and OnDestroy set it back to false.
 */
using UnityEngine;
namespace CyviDor
{
	class ControlPanelDoubleView : MonoBehaviour
	{
		public EasyJoystick m_joyLeft;
		public EasyJoystick m_joyRight;
		
		public SingleJoyControl m_joyControlLeft;
		public SingleJoyControl m_joyControlRight;
		
		/// <summary>
		/// Scratch slot for the wrapper picked by the event handlers.
		/// </summary>
		private SingleJoyControl tempJoy;
		
		/// <summary>
		/// The wrappers are created here, so initPlayer and the move handlers depend on Awake
		/// having run.
		/// </summary>
		void Awake()
		{
			m_joyControlLeft = new SingleJoyControl(m_joyLeft);
			m_joyControlRight = new SingleJoyControl(m_joyRight);
		}
		
		void Start()
		{
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.JOYSTICK_STATE, false);
		}
		
		void OnEnable()
		{
			EasyJoystick.On_JoystickMove += On_JoystickMove;
			EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
			EasyJoystick.On_JoystickTouchStart += On_JoystickTouchStart;
			EasyJoystick.On_JoystickTouchUp += On_JoystickTouchEnd;
		}
	
		void OnDisable()
		{
			EasyJoystick.On_JoystickMove -= On_JoystickMove;
			EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
			EasyJoystick.On_JoystickTouchStart -= On_JoystickTouchStart;
			EasyJoystick.On_JoystickTouchUp -= On_JoystickTouchEnd;
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.JOYSTICK_STATE, false);
		}
		
		/// <summary>
		/// Removing a handler that is not subscribed has no effect on a C# event, so repeating the
		/// removals after OnDisable does nothing.
		/// </summary>
		void OnDestroy()
		{
			EasyJoystick.On_JoystickMove -= On_JoystickMove;
			EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
			EasyJoystick.On_JoystickTouchStart -= On_JoystickTouchStart;
			EasyJoystick.On_JoystickTouchUp -= On_JoystickTouchEnd;
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.JOYSTICK_STATE, false);
		}
		
		/// <summary>
		/// The events are static and fire for every EasyJoystick, so moves from any other stick are
		/// ignored.
		/// </summary>
		private void On_JoystickMoveEnd(MovingJoystick move)
		{
			if (move.joystick == this.m_joyLeft)
			{
				this.tempJoy = this.m_joyControlLeft;
			}
			else if (move.joystick == this.m_joyRight)
			{
				this.tempJoy = this.m_joyControlRight;
			}
			else
			{
				return;
			}
			this.tempJoy.onMoveEnd();
		}
		
		private void On_JoystickMove(MovingJoystick move)
		{

			if (move.joystick == this.m_joyLeft)
			{
				this.tempJoy = this.m_joyControlLeft;
			}
			else if (move.joystick == this.m_joyRight)
			{
				this.tempJoy = this.m_joyControlRight;
			}
			else
			{
				return;
			}
			this.tempJoy.onMove(move);
		}
		
		private void On_JoystickTouchStart(MovingJoystick move)
		{
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.JOYSTICK_STATE, true);
		}
		
		private void On_JoystickTouchEnd(MovingJoystick move)
		{
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.JOYSTICK_STATE, false);
		}
		
		/// <summary>
		/// The left wrapper gets the first virtual-key listener and the right wrapper gets the
		/// second.
		/// </summary>
		public void initPlayer()
		{
			this.m_joyControlLeft.setKeyListener(ApplicationControllerCenter.getInstance().virtualKeyApplicationController().getVirtualKeyEventListener());
			this.m_joyControlRight.setKeyListener(ApplicationControllerCenter.getInstance().virtualKeyApplicationController().getSecondVirtualKeyEventListener());
		}
	}
}
