/*
 * Drives two on-screen joysticks, a main one and a sub one, and feeds keyboard input into them.
 * EasyJoystick touch events go to whichever ControlJoystick matches the event's joystick name.
 * Each stick reports presses and directions back through callbacks, which forward them to
 * EasyJoystick under that stick's key index. Every frame, Update turns WASD and the arrow keys
 * into one of two forms: while isInCity holds, an analogue MOVE with an angle; otherwise, discrete
 * UP/DOWN/LEFT/RIGHT and skill keys. Start assigns the key indices and callbacks that this
 * forwarding relies on, and the global JOYSTICK_STATE flag follows touches on the main stick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object=UnityEngine.Object;

namespace CyviDor
{
	//摇杆面板
	public class ControlPanelView:MonoBehaviour,IDispose
	{

		/// <summary>
		/// Centre of the main stick, captured once at the end of Start; it is static, so every
		/// instance shares it and the last one to start overwrites it.
		/// </summary>
		public static Vector2 ControlCenterPosition =  Vector2.zero;
		/*****************自定义虚拟摇杆变量开始*****************/
		protected int m_nSceneType = 0;
		protected int m_nCopyType = 0;

		/// <summary>
		/// Every method after Start calls these sticks directly, so both must be set before the
		/// component runs; dispose clears them to null.
		/// </summary>
		public ControlJoystick m_mainJoystick = null;
		public ControlJoystick m_subJoystick = null;

		/// <summary>
		/// Lets enableJoyStick and disableJoyStick run their bodies only on an actual change of
		/// state.
		/// </summary>
		protected bool m_joystickEnabled = false;
		
		/// <summary>
		/// True while the four EasyJoystick handlers are subscribed; each subscribe and unsubscribe
		/// path checks it, so handlers are not added twice or removed when absent.
		/// </summary>
		protected bool m_isEventRegister = false;

		protected bool m_disposed = false;

		/// <summary>
		/// Last seen pressed state per physical key for the discrete-key path; entries are added
		/// lazily on the first check and start as released.
		/// </summary>
		protected Dictionary<KeyCode, bool> m_keyCodeStates = new Dictionary<KeyCode, bool>();
		
		/// <summary>
		/// Key count and angle from the previous frame, for WASD on the main stick and the arrows
		/// on the sub stick, in the analogue path; Update compares against them and reports only
		/// changes.
		/// </summary>
		private int lastKeyNum = 0;
		private float lastKeyAngle = 0;
		private int lastSubKeyNum = 0;
		private float lastSubKeyAngle = 0;
		/// <summary>
		/// Gives the main stick key index 0 and the sub stick index 1, and starts with only the
		/// main stick in use. Both sticks' press and direction callbacks go to forwarders that pass
		/// the stick's own index to EasyJoystick.
		/// </summary>
		private void Start()
		{
			if (m_mainJoystick != null)
			{
				m_mainJoystick.keyIndex = 0;
			}
			if (m_subJoystick != null)
			{
				m_subJoystick.keyIndex = 1;
			}

			m_mainJoystick.activeUse();
			m_subJoystick.deactiveUse();

			m_mainJoystick.init();
			m_subJoystick.init();

			m_mainJoystick.setKeyPressCallback(onSetJoyStickKeyPress);
			m_subJoystick.setKeyPressCallback(onSetJoyStickKeyPress);

			m_mainJoystick.setKeyDirCallback(onSetJoyStickKeyDir);
			m_subJoystick.setKeyDirCallback(onSetJoyStickKeyDir);

			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.JOYSTICK_STATE, false);
			ControlCenterPosition = m_mainJoystick.getJoystickCenter();
		}

		/// <summary>
		/// Runs once: the flag is set before the helper calls and is passed to them as true. The
		/// destroy argument is not read.
		/// </summary>
		public void dispose(bool destroy)
		{
			if (m_disposed)
			{
				return;
			}
			m_disposed = true;

			UIWrapperHelper.instance.dispose(m_mainJoystick, false, m_disposed, true);
			m_mainJoystick = null;
			UIWrapperHelper.instance.dispose(m_subJoystick, false, m_disposed, true);
			m_subJoystick = null;
		}

		public void onScreenResize()
		{
			m_mainJoystick.onScreenResize();
			m_subJoystick.onScreenResize();
		}

		public void resetJoystickPosition()
		{
			m_mainJoystick.resetJoystickPosition();
			m_subJoystick.resetJoystickPosition();
		}

		public void showJoystick()
		{
			m_mainJoystick.showJoystick();
			m_subJoystick.showJoystick();
		}

		public void hideJoystick()
		{
			m_mainJoystick.hideJoystick();
			m_subJoystick.hideJoystick();
		}

		public void showControlPanel()
		{
			m_mainJoystick.show();
			m_subJoystick.show();
		}

		public void hideControlPanel()
		{
			m_mainJoystick.hide();
			m_subJoystick.hide();
		}

		public void resetTouchStates()
		{
			m_mainJoystick.resetTouchStates();
			m_subJoystick.resetTouchStates();
		}

		/// <summary>
		/// Subscribes the touch handlers if they are not already subscribed, whether or not the
		/// joystick is enabled. It then caches the scene and copy types for isInCity and resets
		/// both sticks.
		/// </summary>
		void OnEnable()
		{
			if (!m_isEventRegister)
			{
				EasyJoystick.On_JoystickMove += On_JoystickMove;
				EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
				EasyJoystick.On_JoystickTouchStart += On_JoystickTouchStart;
				EasyJoystick.On_JoystickTouchUp += On_JoystickTouchEnd;
				m_isEventRegister = true;
			}
			m_nSceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
			m_nCopyType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType();

			m_mainJoystick.reset();
			m_subJoystick.reset();
		}
		/// <summary>
		/// A touch cut off by disabling gets no touch-end here once the handlers are removed, so
		/// JOYSTICK_STATE is cleared directly.
		/// </summary>
		void OnDisable()
		{
			if (m_isEventRegister)
			{
				EasyJoystick.On_JoystickMove -= On_JoystickMove;
				EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
				EasyJoystick.On_JoystickTouchStart -= On_JoystickTouchStart;
				EasyJoystick.On_JoystickTouchUp -= On_JoystickTouchEnd;
				m_isEventRegister = false;
			}

			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.JOYSTICK_STATE, false);
		}

		/// <summary>
		/// Repeats the cleanup in OnDisable; the registration flag makes the unsubscribe a no-op if
		/// OnDisable already ran.
		/// </summary>
		void OnDestroy()
		{
			if (m_isEventRegister)
			{
				EasyJoystick.On_JoystickMove -= On_JoystickMove;
				EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
				EasyJoystick.On_JoystickTouchStart -= On_JoystickTouchStart;
				EasyJoystick.On_JoystickTouchUp -= On_JoystickTouchEnd;
				m_isEventRegister = false;
			}

			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.JOYSTICK_STATE, false);
		}

		/// <summary>
		/// Callback target for both sticks: the stick passes itself, and its key index picks the
		/// EasyJoystick slot, 0 for main and 1 for sub.
		/// </summary>
		private void onSetJoyStickKeyPress(ControlJoystick control, int key)
		{
			EasyJoystick.setKeyPressed(key, control.keyIndex);
		}

		private void onSetJoyStickKeyDir(ControlJoystick control, float dir)
		{
			EasyJoystick.setKeyDirection(dir, control.keyIndex);
		}

		
		/// <summary>
		/// Sends the same key value to both sticks' slots; disableJoyStick uses it with 0 to clear
		/// both.
		/// </summary>
		private void setJoyStickKeyPress(int key)
		{
			EasyJoystick.setKeyPressed(key, m_mainJoystick.keyIndex);
			EasyJoystick.setKeyPressed(key, m_subJoystick.keyIndex);
		}

		/// <summary>
		/// Only the first stick whose name matches the event handles it, with main checked before
		/// sub. isInCity is evaluated on each event, so the stick learns which input mode applies.
		/// </summary>
		private void On_JoystickMoveEnd(MovingJoystick move)
		{
			if (m_mainJoystick.equalsJoystick(move.joystickName))
			{
				m_mainJoystick.onJoystickMoveEnd(move, isInCity());
			}
			else if (m_subJoystick.equalsJoystick(move.joystickName))
			{
				m_subJoystick.onJoystickMoveEnd(move, isInCity());
			}
		}

		/// <summary>
		/// Before each move, the stick's listener is fetched afresh from the virtual key
		/// controller: the first listener for the main stick and the second listener for the sub
		/// stick.
		/// </summary>
		private void On_JoystickMove(MovingJoystick move)
		{
			if (m_mainJoystick.equalsJoystick(move.joystickName))
			{
				m_mainJoystick.updateListener(ApplicationControllerCenter.getInstance().virtualKeyApplicationController().getVirtualKeyEventListener());
				m_mainJoystick.onJoystickMove(move, isInCity());
			}
			else if (m_subJoystick.equalsJoystick(move.joystickName))
			{
				m_subJoystick.updateListener(ApplicationControllerCenter.getInstance().virtualKeyApplicationController().getSecondVirtualKeyEventListener());
				m_subJoystick.onJoystickMove(move, isInCity());
			}
		}

		/// <summary>
		/// Turns on both sticks, subscribes the handlers if needed, and enables EasyTouch input.
		/// </summary>
		public void enableJoyStick()
		{
			if (m_joystickEnabled)
			{
				return;
			}
			m_joystickEnabled = true;
			m_mainJoystick.setEnable();
			m_subJoystick.setEnable();

			if (!m_isEventRegister)
			{
				EasyJoystick.On_JoystickMove += On_JoystickMove;
				EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
				EasyJoystick.On_JoystickTouchStart += On_JoystickTouchStart;
				EasyJoystick.On_JoystickTouchUp += On_JoystickTouchEnd;
				m_isEventRegister = true;
			}

			EasyTouch.SetEnabled(true);
		}

		/// <summary>
		/// Besides undoing enableJoyStick, it zeroes the direction and key press on both slots and
		/// clears JOYSTICK_STATE, so no stick keeps reporting movement after input stops. EasyTouch
		/// touches are reset as well.
		/// </summary>
		public void disableJoyStick()
		{
			if (!m_joystickEnabled)
			{
				return;
			}

			m_joystickEnabled = false;

			EasyTouch.SetEnabled(false);
			EasyTouch.instance.ResetTouches();

			if (m_isEventRegister)
			{
				EasyJoystick.On_JoystickMove -= On_JoystickMove;
				EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
				EasyJoystick.On_JoystickTouchStart -= On_JoystickTouchStart;
				EasyJoystick.On_JoystickTouchUp -= On_JoystickTouchEnd;
				m_isEventRegister = false;
			}

			EasyJoystick.setKeyDirection(0, m_mainJoystick.keyIndex);
			EasyJoystick.setKeyDirection(0, m_subJoystick.keyIndex);
			m_mainJoystick.setDisable();
			m_subJoystick.setDisable();

			this.setJoyStickKeyPress(0);
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.JOYSTICK_STATE, false);
		}

		/// <summary>
		/// Puts the main stick in use and disables the sub stick, then sets the main stick's
		/// enabled state from m_joystickEnabled.
		/// </summary>
		public void activeMainJoystick()
		{
			m_mainJoystick.activeUse();
			m_subJoystick.setDisable();
			if (m_joystickEnabled)
			{
				m_mainJoystick.setEnable();
			}
			else
			{
				m_mainJoystick.setDisable();
			}
		}

		/// <summary>
		/// Puts the sub stick in use and ends with its enabled state matching m_joystickEnabled;
		/// the main stick is left as it is.
		/// </summary>
		public void activeSubJoystick()
		{
			m_subJoystick.activeUse();
			m_subJoystick.setDisable();
			if (m_joystickEnabled)
			{
				m_subJoystick.setEnable();
			}
			else
			{
				m_subJoystick.setDisable();
			}
			
		}

		public void deactiveSubJoystick()
		{
			m_subJoystick.deactiveUse();
		}

		/// <summary>
		/// Only a touch on the main stick sets JOYSTICK_STATE; touches on the sub stick leave it
		/// alone.
		/// </summary>
		private void On_JoystickTouchStart(MovingJoystick move)
		{
			if (m_mainJoystick.equalsJoystick(move.joystickName))
			{
				m_mainJoystick.onJoystickTouchStart(move);
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.JOYSTICK_STATE, true);
			}
			else if (m_subJoystick.equalsJoystick(move.joystickName))
			{
				m_subJoystick.onJoystickTouchStart(move);
			}
		}

		/// <summary>
		/// JOYSTICK_STATE is cleared only when the main stick's touch ends.
		/// </summary>
		private void On_JoystickTouchEnd(MovingJoystick move)
		{
			if (m_mainJoystick.equalsJoystick(move.joystickName))
			{
				m_mainJoystick.On_JoystickTouchEnd(move);
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.JOYSTICK_STATE, false);
			}
			else if (m_subJoystick.equalsJoystick(move.joystickName))
			{
				m_subJoystick.On_JoystickTouchEnd(move);
			}
		}
		
		private bool updateJoystick()
		{
			return true;
		}
		
		/// <summary>
		/// Skips the frame when neither keyboard use nor editor mode is on, while a UIInput holds
		/// the selection so typing does not steer the player, or while the joystick is locked.
		/// </summary>
		void Update()
		{
			if (!(GameCommonInfo.bCanUseKeyboard || GameCommonInfo.bGameEditor))
			{
				return;
			}

			if (UIInput.selection != null)
			{
				return;
			}

			if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_JOYSTICK_STATE))
			{
				return;
			}

			// In the analogue mode, WASD becomes a single MOVE press with an angle on the main
			// stick; in other scenes, each key is a separate discrete control key.
			bool bIsInCity = isInCity();
			if (bIsInCity)
			{
			    if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isEnableKeyControl())
				{
					// While key control is off, a stick still pressed by keys is released once, so
					// keys still held press it again when control comes back.
					if (lastKeyNum > 0)
					{
						m_mainJoystick.uncheckKeycode(PlayerControlKeyCodeDefine.MOVE);
						EasyJoystick.setKeyPressed(0);
						EasyJoystick.setKeyDirection(0);
						lastKeyNum = 0;
						lastKeyAngle = 0;
					}
					if (lastSubKeyNum > 0)
					{
						m_subJoystick.uncheckKeycode(PlayerControlKeyCodeDefine.MOVE);
						EasyJoystick.setKeyPressed(0, m_subJoystick.keyIndex);
						EasyJoystick.setKeyDirection(0, m_subJoystick.keyIndex);
						lastSubKeyNum = 0;
						lastSubKeyAngle = 0;
					}
					return;
				}

				bool keyWPressed = Input.GetKey(KeyCode.W);
				bool keySPressed = Input.GetKey(KeyCode.S);
				bool keyAPressed = Input.GetKey(KeyCode.A);
				bool keyDPressed = Input.GetKey(KeyCode.D);

				// The count only decides press versus release; the angle below carries the
				// direction.
				int keyNum = 0;
				if (keyWPressed)
				{
					keyNum++;
				}
				
				if (keySPressed)
				{
					keyNum++;
				}

				if (keyAPressed)
				{
					keyNum++;
				}

				if (keyDPressed)
				{
					keyNum++;
				}

				// Pairs are checked first, so W+A gives -45 with a count of 2, and W+A+D also
				// gives -45 because that pair matches first. Opposite keys fall through: W+S gives
				// 180 and A+D gives -90. W alone gives 360 rather than 0, so it differs from the 0
				// used when no key is held.
				float keyAngle = 0;
				if (keyWPressed && keyAPressed)
				{
					keyAngle = -45;
				}
				else if (keyWPressed && keyDPressed)
				{
					keyAngle = 45;
				}
				else if (keySPressed && keyAPressed)
				{
					keyAngle = -135;
				}
				else if (keySPressed && keyDPressed)
				{
					keyAngle = 135;
				}
				else if (keyAPressed)
				{
					keyAngle = -90;
				}
				else if (keyDPressed)
				{
					keyAngle = 90;
				}
				else if (keySPressed)
				{
					keyAngle = 180;
				}
				else if (keyWPressed)
				{
					keyAngle = 360;
				}

				// A count change from 0 presses MOVE with the angle, a change to 0 releases it and
				// zeroes the direction, and any other change only updates the direction. Example:
				// holding W+A gives (2, -45); releasing A gives (1, 360), so only the new
				// direction is sent.
				if (lastKeyNum != keyNum)
				{
					if (lastKeyNum == 0 && keyNum > 0)
					{
						m_mainJoystick.checkKeycode(PlayerControlKeyCodeDefine.MOVE, keyAngle);
						EasyJoystick.setKeyDirection(keyAngle);
						EasyJoystick.setKeyPressed(PlayerControlKeyCodeDefine.MOVE);
					}
					else if (lastKeyNum > 0 && keyNum <= 0)
					{
						m_mainJoystick.uncheckKeycode(PlayerControlKeyCodeDefine.MOVE);
						EasyJoystick.setKeyPressed(0);
						EasyJoystick.setKeyDirection(0);
					}
					else if (lastKeyAngle != keyAngle)
					{
						m_mainJoystick.checkKeycode(PlayerControlKeyCodeDefine.MOVE, keyAngle);
						EasyJoystick.setKeyDirection(keyAngle);
					}
					lastKeyNum = keyNum;
					lastKeyAngle = keyAngle;
				}
				else
				{
					// Same count but a new angle, for example A swapped for D within one frame,
					// going from (1, -90) to (1, 90), re-sends the direction; the stick is
					// re-checked only while keys are held.
					if (lastKeyAngle != keyAngle)
					{
						if (keyNum > 0)
						{
							m_mainJoystick.checkKeycode(PlayerControlKeyCodeDefine.MOVE, keyAngle);
						}
						EasyJoystick.setKeyDirection(keyAngle);
						lastKeyAngle = keyAngle;
					}
				}
				
				// The arrow keys drive the sub stick through the same edge-triggered logic, with
				// their own last count and angle. The direction and press go to the sub stick's
				// key index.
				if (m_subJoystick.isActivated())
				{
					keyWPressed = Input.GetKey(KeyCode.UpArrow);
					keySPressed = Input.GetKey(KeyCode.DownArrow);
					keyAPressed = Input.GetKey(KeyCode.LeftArrow);
					keyDPressed = Input.GetKey(KeyCode.RightArrow);

					keyNum = 0;
					if (keyWPressed)
					{
						keyNum++;
					}
					
					if (keySPressed)
					{
						keyNum++;
					}

					if (keyAPressed)
					{
						keyNum++;
					}

					if (keyDPressed)
					{
						keyNum++;
					}

					keyAngle = 0;
					if (keyWPressed && keyAPressed)
					{
						keyAngle = -45;
					}
					else if (keyWPressed && keyDPressed)
					{
						keyAngle = 45;
					}
					else if (keySPressed && keyAPressed)
					{
						keyAngle = -135;
					}
					else if (keySPressed && keyDPressed)
					{
						keyAngle = 135;
					}
					else if (keyAPressed)
					{
						keyAngle = -90;
					}
					else if (keyDPressed)
					{
						keyAngle = 90;
					}
					else if (keySPressed)
					{
						keyAngle = 180;
					}
					else if (keyWPressed)
					{
						keyAngle = 360;
					}

					if (lastSubKeyNum != keyNum)
					{
						if (lastSubKeyNum == 0 && keyNum > 0)
						{
							m_subJoystick.checkKeycode(PlayerControlKeyCodeDefine.MOVE, keyAngle);
							EasyJoystick.setKeyDirection(keyAngle, m_subJoystick.keyIndex);
							EasyJoystick.setKeyPressed(PlayerControlKeyCodeDefine.MOVE, m_subJoystick.keyIndex);
						}
						else if (lastSubKeyNum > 0 && keyNum <= 0)
						{
							m_subJoystick.uncheckKeycode(PlayerControlKeyCodeDefine.MOVE);
							EasyJoystick.setKeyPressed(0, m_subJoystick.keyIndex);
							EasyJoystick.setKeyDirection(0, m_subJoystick.keyIndex);
						}
						else if (lastSubKeyAngle != keyAngle)
						{
							m_subJoystick.checkKeycode(PlayerControlKeyCodeDefine.MOVE, keyAngle);
							EasyJoystick.setKeyDirection(keyAngle, m_subJoystick.keyIndex);
						}
						lastSubKeyNum = keyNum;
						lastSubKeyAngle = keyAngle;
					}
					else
					{
						if (lastSubKeyAngle != keyAngle)
						{
							if (keyNum > 0)
							{
								m_subJoystick.checkKeycode(PlayerControlKeyCodeDefine.MOVE, keyAngle);
							}
							EasyJoystick.setKeyDirection(keyAngle, m_subJoystick.keyIndex);
							
							lastSubKeyAngle = keyAngle;
						}
					}
				}			
				// Returning here keeps the discrete key handling below from running in the
				// analogue mode.
				return;
			}
			// With key control off, each discrete key stored as pressed is released once on the
			// main stick; resetKeyCodeState does nothing for keys never checked.
			if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isEnableKeyControl())
			{
				resetKeyCodeState(KeyCode.W, PlayerControlKeyCodeDefine.UP);
				resetKeyCodeState(KeyCode.S, PlayerControlKeyCodeDefine.DOWN);
				resetKeyCodeState(KeyCode.A, PlayerControlKeyCodeDefine.LEFT);
				resetKeyCodeState(KeyCode.D, PlayerControlKeyCodeDefine.RIGHT);
				if (m_subJoystick.isActivated())
				{
					resetKeyCodeState(KeyCode.UpArrow, PlayerControlKeyCodeDefine.UP);
					resetKeyCodeState(KeyCode.DownArrow, PlayerControlKeyCodeDefine.DOWN);
					resetKeyCodeState(KeyCode.LeftArrow, PlayerControlKeyCodeDefine.LEFT);
					resetKeyCodeState(KeyCode.RightArrow, PlayerControlKeyCodeDefine.RIGHT);
				}
				return;
			}
			// The arrow keys map to the same UP/DOWN/LEFT/RIGHT codes and, like WASD, are checked
			// on the main stick, each tracked by its own physical key.
			checkKeyCodeState(KeyCode.W, PlayerControlKeyCodeDefine.UP);
			checkKeyCodeState(KeyCode.S, PlayerControlKeyCodeDefine.DOWN);
			checkKeyCodeState(KeyCode.A, PlayerControlKeyCodeDefine.LEFT);
			checkKeyCodeState(KeyCode.D, PlayerControlKeyCodeDefine.RIGHT);
			if (m_subJoystick.isActivated())
			{
				checkKeyCodeState(KeyCode.UpArrow, PlayerControlKeyCodeDefine.UP);
				checkKeyCodeState(KeyCode.DownArrow, PlayerControlKeyCodeDefine.DOWN);
				checkKeyCodeState(KeyCode.LeftArrow, PlayerControlKeyCodeDefine.LEFT);
				checkKeyCodeState(KeyCode.RightArrow, PlayerControlKeyCodeDefine.RIGHT);
			}
			// While battle UIs are locked, held skill keys are released and no skill key is read
			// this frame; the movement keys above still apply.
			if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_BATTLE_UIS))
			{
				resetKeyCodeState(KeyCode.K, PlayerControlKeyCodeDefine.MAGIC_SKILL);
				resetKeyCodeState(KeyCode.J, PlayerControlKeyCodeDefine.CALL_SERVANT);
				resetKeyCodeState(KeyCode.U, PlayerControlKeyCodeDefine.ATTACK);
				resetKeyCodeState(KeyCode.I, PlayerControlKeyCodeDefine.SKILL_01);
				resetKeyCodeState(KeyCode.O, PlayerControlKeyCodeDefine.SKILL_02);
				if (GameCommonInfo.bGameEditor)
				{
					resetKeyCodeState(KeyCode.P, PlayerControlKeyCodeDefine.SKILL_03);
					resetKeyCodeState(KeyCode.B, PlayerControlKeyCodeDefine.BIG_SKILL_01);
					resetKeyCodeState(KeyCode.N, PlayerControlKeyCodeDefine.BIG_SKILL_02);
					resetKeyCodeState(KeyCode.M, PlayerControlKeyCodeDefine.BIG_SKILL_03);
					resetKeyCodeState(KeyCode.L, PlayerControlKeyCodeDefine.SKILL_04);
				}
				resetKeyCodeState(KeyCode.H, PlayerControlKeyCodeDefine.UNIQUE_SKILL);
				resetKeyCodeState(KeyCode.Q, PlayerControlKeyCodeDefine.DODGE);
				resetKeyCodeState(KeyCode.E, PlayerControlKeyCodeDefine.DO_ACTION);
				resetKeyCodeState(KeyCode.Space, PlayerControlKeyCodeDefine.JUMP);
				
				return;
			}
			checkKeyCodeState(KeyCode.K, PlayerControlKeyCodeDefine.MAGIC_SKILL);
			checkKeyCodeState(KeyCode.J, PlayerControlKeyCodeDefine.CALL_SERVANT);
			checkKeyCodeState(KeyCode.U, PlayerControlKeyCodeDefine.ATTACK);
			checkKeyCodeState(KeyCode.I, PlayerControlKeyCodeDefine.SKILL_01);
			checkKeyCodeState(KeyCode.O, PlayerControlKeyCodeDefine.SKILL_02);
			// P, B, N, M and L are read only in editor mode.
			if (GameCommonInfo.bGameEditor)
			{
				checkKeyCodeState(KeyCode.P, PlayerControlKeyCodeDefine.SKILL_03);
				checkKeyCodeState(KeyCode.B, PlayerControlKeyCodeDefine.BIG_SKILL_01);
				checkKeyCodeState(KeyCode.N, PlayerControlKeyCodeDefine.BIG_SKILL_02);
				checkKeyCodeState(KeyCode.M, PlayerControlKeyCodeDefine.BIG_SKILL_03);
				checkKeyCodeState(KeyCode.L, PlayerControlKeyCodeDefine.SKILL_04);
			}
			checkKeyCodeState(KeyCode.Q, PlayerControlKeyCodeDefine.DODGE);
			checkKeyCodeState(KeyCode.E, PlayerControlKeyCodeDefine.DO_ACTION);
			checkKeyCodeState(KeyCode.Space, PlayerControlKeyCodeDefine.JUMP);
		}

		/// <summary>
		/// Reports transitions only: a new press checks the control key on the main stick and a
		/// release unchecks it. Holding a key across frames sends nothing more.
		/// </summary>
		protected void checkKeyCodeState(KeyCode keyCode, int ctrlKeyCode)
		{
			bool bWasPressed = false;
			if (!m_keyCodeStates.TryGetValue(keyCode, out bWasPressed))
			{
				m_keyCodeStates.Add(keyCode, false);
				bWasPressed = false;
			}
			bool bPressed = Input.GetKey(keyCode);
			if (bWasPressed != bPressed)
			{
				m_keyCodeStates[keyCode] = bPressed;
				if (bPressed)
				{
					m_mainJoystick.checkKeycode(ctrlKeyCode);
				}
				else
				{
					m_mainJoystick.uncheckKeycode(ctrlKeyCode);
				}
			}
		}

		/// <summary>
		/// Releases a key only if it is stored as pressed and records it as released, so a later
		/// check sees a fresh press if the key is still held.
		/// </summary>
		protected void resetKeyCodeState(KeyCode keyCode, int ctrlKeyCode)
		{
			bool bWasPressed = false;
			if (!m_keyCodeStates.TryGetValue(keyCode, out bWasPressed))
			{
				return;
			}
			if (bWasPressed)
			{
				m_keyCodeStates[keyCode] = false;
				m_mainJoystick.uncheckKeycode(ctrlKeyCode);
			}
		}

		/// <summary>
		/// City and question scene types defer to the global IN_CITY flag. In other scenes,
		/// 360-degree rotation being enabled returns true; otherwise a copy scene returns true only
		/// for copy type 17, and any other scene type returns true.
		/// </summary>
		protected bool isInCity()
		{
			if (m_nSceneType == BaseCopyConfigData.TYPE_CITY || m_nSceneType == MapDefineConst.TYPE_QUESTION || m_nSceneType == MapDefineConst.TYPE_QUESTIONCITY)
			{
				return GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);
			}
			else
			{
				if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.ENABLE_ROTATION_360))
				{
					return true;
				}
				else if (m_nSceneType == BaseCopyConfigData.TYPE_COPY)
				{
					if (m_nCopyType == 17)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				return true;
			}
		}
	}
}
