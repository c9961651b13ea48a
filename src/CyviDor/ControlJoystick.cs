/*
 * Turns drag events from an EasyJoystick into direction key codes, sends them to a listener and
 * two optional callbacks, and moves the on-screen stick graphics to match. A controller calls init
 * to capture the static center and name, then activeUse; many public methods do nothing until
 * m_activated is set, and deactiveUse drops the listener. onJoystickMove sends the drag to
 * onCopyMove, which snaps the angle into eight 45-degree sectors built from up/down/left/right
 * bits, or to onCityMove, which reports the raw angle under KEY_MOVE_AUTO. When
 * GameCommonInfo.bCanUseKeyboard is set, pressed keys are tracked here in m_nDirection and
 * m_fAngle and sent as down/up edges. Otherwise every call goes straight to the listener's
 * joystick events, and their return value can drop a key from the reported code.
 */
using System.Collections.Generic;
using UnityEngine;
using UIStatic;
namespace CyviDor
{
	public class ControlJoystick : MonoBehaviour,IDispose
	{
		/// <summary>
		/// Bit flags that are OR-ed together, so a diagonal is a sum: LEFT|DOWN is 4|2 = 6 and
		/// RIGHT|UP is 8|1 = 9.
		/// </summary>
		private const int KEY_MOVE_UP = 1;
		private const int KEY_MOVE_DOWN = 2;
		private const int KEY_MOVE_LEFT = 4;
		private const int KEY_MOVE_RIGHT = 8;
		/// <summary>
		/// A separate flag, outside the four direction bits, used only by city movement, where the
		/// raw angle travels with it.
		/// </summary>
		private const int KEY_MOVE_AUTO = 134217728;
		
	    /// <summary>
	    /// Set by init from the EasyJoystick's GameObject name; equalsJoystick compares against it.
	    /// </summary>
	    public string m_joystickName = "";
		public int keyIndex = 0;
		public EasyJoystick  m_joystick;
		public GameObject touchContainer;
		public ControlShowTouch showTouch;
		public GameObject staticTouch;
		public List<UISpriteWrapper> layoutSprites = new List<UISpriteWrapper>();
		
		/// <summary>
		/// Receives key down/up events. It is cleared by deactiveUse and dispose, and
		/// updateListener only sets it while activated.
		/// </summary>
		protected IVirtualKeyEventListener m_listener = null;
		protected UIDelegate<ControlJoystick,int> m_keyPressCallback = null;
		protected UIDelegate<ControlJoystick, float> m_keyDirCallback = null;
		
		/// <summary>
		/// Screen-space center captured by init; resetJoystickPosition converts it back to UI
		/// pixels.
		/// </summary>
		protected Vector2 m_centerPosition = Vector2.zero;
		protected bool m_activated = false;
		protected bool m_isEnabled = false;
		/// <summary>
		/// Makes dispose run only once.
		/// </summary>
		protected bool m_disposed = false;
		
		/// <summary>
		/// Last angle seen by onCityMove; it is reset to 0 when the stick returns to center.
		/// </summary>
		private float flastAngle = 0.0f;
		
		/// <summary>
		/// In keyboard mode m_nDirection holds the bits currently reported as down. m_fAngle is the
		/// last angle sent with any of those keys, and it is shared by all of them.
		/// </summary>
		protected int m_nDirection = 0;
		protected float m_fAngle = 0.0f;
		
        /// <summary>
        /// Only the first call runs. Callbacks and the listener are cleared before the wrappers are
        /// disposed, and afterwards layoutSprites, showTouch and staticTouch are null, so methods
        /// that use them must not run after this.
        /// </summary>
        public void dispose(bool destroy)
        {
            if (this.m_disposed)
            {
				return;
			}
			this.m_disposed = true;
			this.m_listener = null;
			this.m_keyPressCallback = null;
			this.m_keyDirCallback = null;
			UIWrapperHelper.instance.dispose(this.showTouch, false, destroy, true);
			this.showTouch = null;
			
			UIWrapperHelper.instance.dispose(this.staticTouch, false, destroy, true);
			this.staticTouch = null;
			
			UIWrapperHelper.instance.dispose<UISpriteWrapper>(this.layoutSprites, false, destroy, true);
			this.layoutSprites = null;
			
			this.touchContainer = null;
		}
       
        /// <summary>
        /// Null entries in the list are skipped, and every other sprite recomputes its layout.
        /// </summary>
        public void onScreenResize()
        {
			int count = this.layoutSprites.Count;
			for (int i = 0; i < count; i++)
			{
				if (this.layoutSprites[i] == null)
				{
					continue;
				}

				this.layoutSprites[i].updateLayouts();
			}
		}
		
		protected void showStaticTouch()
		{
			this.staticTouch.transform.localPosition = Vector3.zero;
		}
		
		/// <summary>
		/// Hides by moving to GameCommonInfo.faraway instead of calling SetActive(false), so the
		/// object stays active.
		/// </summary>
		protected void hideStaticTouch()
		{
			this.staticTouch.transform.localPosition = GameCommonInfo.faraway;
		}
		
		protected void showDynamicTouch()
		{
			this.showTouch.transform.localPosition = Vector3.zero;
		}
		
		protected void hideDynamicTouch()
		{
			this.showTouch.transform.localPosition = GameCommonInfo.faraway;
		}

        public Vector2 getJoystickCenter()
        {
			return this.m_centerPosition;
		}
		
		/// <summary>
		/// Returns false while not activated, even when the names match.
		/// </summary>
		public bool equalsJoystick(string name)
		{
			if (!this.m_activated)
			{
				return false;
			}
			
			return (this.m_joystickName.Equals(name));
		}
		
		public void resetTouchStates()
		{
			this.m_joystick.resetTouchStates();
		}
		
        /// <summary>
        /// m_activated must be set before show(), because show returns early without it.
        /// </summary>
        public void activeUse()
        {
             this.m_activated = true;
			 this.m_joystick.enable = true;
			 this.m_joystick.isActivated = true;
			 this.show();
		}
		
        /// <summary>
        /// Also drops the listener, so updateListener must be called again after the next
        /// activeUse. hide is not gated by m_activated, so it always runs here.
        /// </summary>
        public void deactiveUse()
        {
		    this.m_activated = false;
			this.m_joystick.enable = false;
			this.m_joystick.isActivated = false;
			this.m_listener = null;
			this.hide();
		}
		
		public bool isActivated()
		{
			return this.m_activated;
		}
		
        /// <summary>
        /// Must run before resetJoystickPosition or equalsJoystick, which read the center and name
        /// it captures.
        /// </summary>
        public void init()
        {
            this.m_nDirection = 0;
            this.m_centerPosition = this.m_joystick.getStaticJoystickCenter();
		    this.m_joystickName = this.m_joystick.name;
		}
		
		/// <summary>
		/// Reused buffer for the stick offset, filled in updateShowTouchStickPosition.
		/// </summary>
		private Vector3 touchStickVec = Vector3.zero;
        public void resetJoystickPosition()
        {
            Vector3 buttonPosition = Vector3.zero;
            // If the screen-to-UI conversion returns false, the container stays where it was.
            if (UIUtility.screenToUIPosition(this.m_centerPosition, ref buttonPosition))
            {
				Vector3 localPosition = UIWrapperLayout.instance.globalToPixel(buttonPosition);
                this.touchContainer.transform.localPosition = localPosition;
			}
		}
		
		public void show()
		{
		    if (!this.m_activated)
		    {
				return;
			}
			this.m_joystick.gameObject.SetActive(true);
            this.touchContainer.gameObject.SetActive(true);
		}
		
		/// <summary>
		/// Unlike show, this is not gated by m_activated.
		/// </summary>
		public void hide()
		{
			this.m_joystick.gameObject.SetActive(false);
            this.touchContainer.gameObject.SetActive(false);
		}
		
		public void showJoystick()
		{
		    if (!this.m_activated)
		    {
				return;
			}
			this.m_joystick.gameObject.SetActive(true);
		}
		
		public void hideJoystick()
		{
		    if (!this.m_activated)
		    {
				return;
			}
			this.m_joystick.gameObject.SetActive(false);
		}
		
		public void reset()
		{
            this.m_joystick.showTouch = false;
            this.m_joystick.showDeadZone = false;
		}
		
		public bool isEnabled()
		{
			return this.m_joystick.enable;
		}
		
		/// <summary>
		/// Only turns the flag back on; the touch graphics switch back on the next drag through
		/// onJoystickMove.
		/// </summary>
		public void setEnable()
		{
			if (!this.m_activated)
			{
				return;
			}
			this.m_joystick.enable = true;
		}
		
		/// <summary>
		/// Zeroes touch and axis, snaps the container back to the static center, swaps the dynamic
		/// graphic for the static one, and only then disables the stick.
		/// </summary>
		public void setDisable()
		{
			if (!this.m_activated)
			{
				return;
			}
			this.m_joystick.joystickTouch = Vector2.zero;
            this.m_joystick.joystickAxis = Vector2.zero;
            this.resetJoystickPosition();
            this.m_joystick.showTouch = false;
            this.m_joystick.showDeadZone = false;
            this.showStaticTouch();
            this.hideDynamicTouch();
            this.m_joystick.enable = false;
        }
       
        /// <summary>
        /// Ignored while not activated. The cast to object makes the comparison a reference
        /// comparison.
        /// </summary>
        public void updateListener(IVirtualKeyEventListener listener)
        {
            if (!this.m_activated)
            {
				return;
			}
			if (this.m_listener == null || (object) this.m_listener != listener)
			{
				this.m_listener = listener;
			}
		}
		
        public IVirtualKeyEventListener getListener()
        {
			return this.m_listener;
		}
		
        public void setKeyPressCallback(UIDelegate<ControlJoystick,int> callback)
        {
			this.m_keyPressCallback = callback;
		}

        public void setKeyDirCallback(UIDelegate<ControlJoystick, float> callback)
        {
			this.m_keyDirCallback = callback;
		}

        /// <summary>
        /// A key code of 0 means no direction is pressed. The callback is optional.
        /// </summary>
        public void executeKeyPressCallback(int keyCode)
        {
            if (this.m_keyPressCallback != null)
            {
                this.m_keyPressCallback(this, keyCode);
			}
		}

        public void executeKeyDirCallback(float dir)
        {
            if (this.m_keyDirCallback != null)
            {
                this.m_keyDirCallback(this, dir);
			}
		}
		
        /// <summary>
        /// Swaps the static graphic for the dynamic one and places the stick at the current touch.
        /// </summary>
        public void onShowMoveState()
        {
            if (!this.m_activated)
            {
				return;
			}
			this.m_joystick.showTouch = true;
            this.m_joystick.showDeadZone = false;
            this.hideStaticTouch();
            this.showDynamicTouch();
            this.updateShowTouchStickPosition();
        }
        public void onShowNoMoveState()
        {
            if (!this.m_activated)
            {
				return;
			}
			this.m_joystick.showTouch = false;
            this.m_joystick.showDeadZone = false;
            this.showStaticTouch();
            this.hideDynamicTouch();
        }

        /// <summary>
        /// Touch start and touch up only switch between the move and no-move visuals.
        /// </summary>
        public void onJoystickTouchStart(MovingJoystick move)
        {
            this.onShowMoveState();
        }
        public void On_JoystickTouchEnd(MovingJoystick move)
        {
            this.onShowNoMoveState();
        }

        /// <summary>
        /// Re-centers the container, then releases the keys of the current mode: the four direction
        /// bits outside the city, KEY_MOVE_AUTO inside it. In both cases it ends by reporting key
        /// code 0.
        /// </summary>
        public void onJoystickMoveEnd(MovingJoystick move, bool inCity)
        {
	       if (!this.m_activated)
            {
				return;
			}
			this.resetJoystickPosition();
            if (!inCity)
            {
                if (GameCommonInfo.bCanUseKeyboard)
                {
                   this.uncheckKeycode(KEY_MOVE_RIGHT);
                   this.uncheckKeycode(KEY_MOVE_LEFT);
                   this.uncheckKeycode(KEY_MOVE_UP);
                   this.uncheckKeycode(KEY_MOVE_DOWN);
               }
                else
                {
                  this.uncheckJoystickCode(KEY_MOVE_RIGHT);
                  this.uncheckJoystickCode(KEY_MOVE_LEFT);
                  this.uncheckJoystickCode(KEY_MOVE_UP);
                  this.uncheckJoystickCode(KEY_MOVE_DOWN);
                }
                this.executeKeyPressCallback(0);
				return;
			}
			if (GameCommonInfo.bCanUseKeyboard)
			{
			   this.uncheckKeycode(KEY_MOVE_AUTO);
			}
			else 
			{
			    this.uncheckJoystickCode(KEY_MOVE_AUTO);
            }
		    this.executeKeyPressCallback(0);
		}
        public void onJoystickMove(MovingJoystick move, bool inCity)
        {
	        if (!this.m_activated)
            {
				return;
			}
            this.updateShowTouchStickPosition();
            // showTouch may have been cleared by setDisable or by a touch up, so the move visuals
            // are restored before the move is sent on.
            if (!this.m_joystick.showTouch)
            {
				this.onShowMoveState();
			}
			if (!inCity)
			{
			   this.onCopyMove(move);
			}
			else 
			{
				this.onCityMove(move);
			}
		}
	        
        /// <summary>
        /// A centered axis releases KEY_MOVE_AUTO and reports 0. In keyboard mode a down event goes
        /// out only when the bit is new or the angle changed: two moves at 30 send one event, while
        /// 30 then 31 send two. The direction callback and a press with KEY_MOVE_AUTO follow in
        /// both cases.
        /// </summary>
        private void onCityMove(MovingJoystick move)
        {
	        float dx = move.joystickAxis.x;
	        float dz = move.joystickAxis.y;
           if (dx == 0 && dz == 0)
           {
                if (GameCommonInfo.bCanUseKeyboard)
                {
                   this.uncheckKeycode(KEY_MOVE_AUTO);
               }
                else
                {
                  this.uncheckJoystickCode(KEY_MOVE_AUTO);
                 }
               this.flastAngle = 0.0f;
               this.executeKeyPressCallback(0);
			   return;
			}
			float dirAngle = move.Axis2Angle(true);
			this.flastAngle = dirAngle;
			if (GameCommonInfo.bCanUseKeyboard)
			{
				 this.checkKeycode(KEY_MOVE_AUTO, dirAngle);
			}
			else 
			{
				// When the listener returns true, the press callback gets 0 and no direction
				// callback fires.
				if (this.checkJoystickCode(KEY_MOVE_AUTO, dirAngle))
				{
					this.executeKeyPressCallback(0);
					return;					
				}
			}
			this.executeKeyDirCallback(dirAngle);
			this.executeKeyPressCallback(KEY_MOVE_AUTO);
		}
        
        /// <summary>
        /// Maps the angle from Axis2Angle(true) to keys: 0 is UP, 90 RIGHT, -90 LEFT and ±180 DOWN.
        /// Straight sectors include their ±22.5 edges, so -112.5 gives LEFT (4) and -130 gives
        /// LEFT|DOWN (6). In joystick mode a bit enters keyCode only when checkJoystickCode returns
        /// false: at 45°, if the listener returns false for RIGHT and true for UP, the code is 8.
        /// </summary>
        private void onCopyMove(MovingJoystick move)
        {
	        float dx = move.joystickAxis.x;
	        float dz = move.joystickAxis.y;
	        if (dx == 0 && dz == 0)
            {
                if (GameCommonInfo.bCanUseKeyboard)
                {
                  this.uncheckKeycode(KEY_MOVE_RIGHT);
                  this.uncheckKeycode(KEY_MOVE_LEFT);
                  this.uncheckKeycode(KEY_MOVE_UP);
                  this.uncheckKeycode(KEY_MOVE_DOWN);
               }
                else
                {
                  this.uncheckJoystickCode(KEY_MOVE_RIGHT);
                  this.uncheckJoystickCode(KEY_MOVE_LEFT);
                  this.uncheckJoystickCode(KEY_MOVE_UP);
                  this.uncheckJoystickCode(KEY_MOVE_DOWN);
                 }
                this.executeKeyPressCallback(0);
				return;
			}
			float dirAngle = move.Axis2Angle(true);
			int keyCode = 0;
			if (dirAngle > -157.5f && dirAngle < -112.5f )
			{
				if (GameCommonInfo.bCanUseKeyboard)
				{
				   keyCode = KEY_MOVE_LEFT | KEY_MOVE_DOWN;
				   this.uncheckKeycode(KEY_MOVE_RIGHT);
				   this.checkKeycode(KEY_MOVE_LEFT);
				   this.uncheckKeycode(KEY_MOVE_UP);
				   this.checkKeycode(KEY_MOVE_DOWN);
                } 
				else
				{
				    keyCode = 0;
				    this.uncheckJoystickCode(KEY_MOVE_RIGHT);
				    if (!this.checkJoystickCode(KEY_MOVE_LEFT))
				    {
				       keyCode |= KEY_MOVE_LEFT;
					}
				    this.uncheckJoystickCode(KEY_MOVE_UP);
				    if (!this.checkJoystickCode(KEY_MOVE_DOWN))
				    {
				       keyCode |= KEY_MOVE_DOWN;
					}
                }
               this.executeKeyPressCallback(keyCode);
			}
			else if (dirAngle >= -112.5f && dirAngle <= -67.5f)
			{
				if (GameCommonInfo.bCanUseKeyboard)
				{
					keyCode = KEY_MOVE_LEFT;
				    this.uncheckKeycode(KEY_MOVE_RIGHT);
				    this.checkKeycode(KEY_MOVE_LEFT);
				    this.uncheckKeycode(KEY_MOVE_UP);
				    this.uncheckKeycode(KEY_MOVE_DOWN);
                }
				else
				{
				    keyCode = 0;
				    this.uncheckJoystickCode(KEY_MOVE_RIGHT);
				    if (!this.checkJoystickCode(KEY_MOVE_LEFT))
				    {
				       keyCode |= KEY_MOVE_LEFT;
					}
				    this.uncheckJoystickCode(KEY_MOVE_UP);
				    this.uncheckJoystickCode(KEY_MOVE_DOWN);
				}
				this.executeKeyPressCallback(keyCode);
			}
			else if (dirAngle > -67.5 && dirAngle < -22.5 )
			{
				if (GameCommonInfo.bCanUseKeyboard)
				{
					keyCode = KEY_MOVE_LEFT | KEY_MOVE_UP;
				    this.uncheckKeycode(KEY_MOVE_RIGHT);
				    this.checkKeycode(KEY_MOVE_LEFT);
				    this.checkKeycode(KEY_MOVE_UP);
				    this.uncheckKeycode(KEY_MOVE_DOWN);
                }
				else
				{
				    keyCode = 0;
				    this.uncheckJoystickCode(KEY_MOVE_RIGHT);
				    if (!this.checkJoystickCode(KEY_MOVE_LEFT))
				    {
				       keyCode |= KEY_MOVE_LEFT;
					}
				    if (!this.checkJoystickCode(KEY_MOVE_UP))
				    {
				       keyCode |= KEY_MOVE_UP;
					}
				    this.uncheckJoystickCode(KEY_MOVE_DOWN);
				}
				this.executeKeyPressCallback(keyCode);
			}
			else if (dirAngle >= -22.5f && dirAngle <= 22.5f)
			{
				if (GameCommonInfo.bCanUseKeyboard)
				{
					 keyCode = KEY_MOVE_UP;
				     this.uncheckKeycode(KEY_MOVE_RIGHT);
				     this.uncheckKeycode(KEY_MOVE_LEFT);
				     this.checkKeycode(KEY_MOVE_UP);
				     this.uncheckKeycode(KEY_MOVE_DOWN);
                }
				else
				{
				     keyCode = 0;
				     this.uncheckJoystickCode(KEY_MOVE_RIGHT);
				     this.uncheckJoystickCode(KEY_MOVE_LEFT);
				     if (!this.checkJoystickCode(KEY_MOVE_UP))
				     {
				        keyCode |= KEY_MOVE_UP;
					 }
				     this.uncheckJoystickCode(KEY_MOVE_DOWN);
				}
				this.executeKeyPressCallback(keyCode);
			}
			else if (dirAngle > 22.5f && dirAngle < 67.5)
			{
				if (GameCommonInfo.bCanUseKeyboard)
				{
				   keyCode = KEY_MOVE_RIGHT | KEY_MOVE_UP;
				   this.checkKeycode(KEY_MOVE_RIGHT);
				   this.uncheckKeycode(KEY_MOVE_LEFT);
				   this.checkKeycode(KEY_MOVE_UP);
				   this.uncheckKeycode(KEY_MOVE_DOWN);
                }
				else
				{
				    keyCode = 0;
				    if (!this.checkJoystickCode(KEY_MOVE_RIGHT))
				    {
				       keyCode |= KEY_MOVE_RIGHT;
					}
				    this.uncheckJoystickCode(KEY_MOVE_LEFT);
				    if (!this.checkJoystickCode(KEY_MOVE_UP))
				    {
				       keyCode |= KEY_MOVE_UP;
					}
				    this.uncheckJoystickCode(KEY_MOVE_DOWN);
				}
				this.executeKeyPressCallback(keyCode);
			}
			else if (dirAngle >= 67.5f && dirAngle <= 112.5f)
			{
				if (GameCommonInfo.bCanUseKeyboard)
				{
				   keyCode = KEY_MOVE_RIGHT;
				   this.checkKeycode(KEY_MOVE_RIGHT);
				   this.uncheckKeycode(KEY_MOVE_LEFT);
				   this.uncheckKeycode(KEY_MOVE_UP);
				   this.uncheckKeycode(KEY_MOVE_DOWN);
                }
				else
				{
				   keyCode = 0;
				   if (!this.checkJoystickCode(KEY_MOVE_RIGHT))
				   {
				       keyCode |= KEY_MOVE_RIGHT;
				   }
				   this.uncheckJoystickCode(KEY_MOVE_LEFT);
				   this.uncheckJoystickCode(KEY_MOVE_UP);
				   this.uncheckJoystickCode(KEY_MOVE_DOWN);
                }
                this.executeKeyPressCallback(keyCode);
			}	
			else if (dirAngle > 112.5f && dirAngle < 157.5)
			{
				if (GameCommonInfo.bCanUseKeyboard)
				{
				   keyCode = KEY_MOVE_RIGHT | KEY_MOVE_DOWN;
				   this.checkKeycode(KEY_MOVE_RIGHT);
				   this.uncheckKeycode(KEY_MOVE_LEFT);
				   this.uncheckKeycode(KEY_MOVE_UP);
				   this.checkKeycode(KEY_MOVE_DOWN);
                }
				else
				{
				   keyCode = 0;
				   if (!this.checkJoystickCode(KEY_MOVE_RIGHT))
				   {
				       keyCode |= KEY_MOVE_RIGHT;
				   }
				   this.uncheckJoystickCode(KEY_MOVE_LEFT);
				   this.uncheckJoystickCode(KEY_MOVE_UP);
				   if (!this.checkJoystickCode(KEY_MOVE_DOWN))
				   {
				       keyCode |= KEY_MOVE_DOWN;
				   }
				}
				this.executeKeyPressCallback(keyCode);
			}
			else if (dirAngle >= 157.5f || dirAngle <= -157.5f)
			{
				if (GameCommonInfo.bCanUseKeyboard)
				{
				   keyCode = KEY_MOVE_DOWN;
				   this.uncheckKeycode(KEY_MOVE_RIGHT);
				   this.uncheckKeycode(KEY_MOVE_LEFT);
				   this.uncheckKeycode(KEY_MOVE_UP);
				   this.checkKeycode(KEY_MOVE_DOWN);
                }
				else
				{
				   keyCode = 0;
				   this.uncheckJoystickCode(KEY_MOVE_RIGHT);
				   this.uncheckJoystickCode(KEY_MOVE_LEFT);
				   this.uncheckJoystickCode(KEY_MOVE_UP);
				   if (!this.checkJoystickCode(KEY_MOVE_DOWN))
				   {
				       keyCode |= KEY_MOVE_DOWN;
				   }
                }
                this.executeKeyPressCallback(keyCode);
			}
		}
		
		/// <summary>
		/// Sets the bit and stores the angle. A down event goes out when the bit was clear or the
		/// angle differs from the last one stored, for any key, so a direction key sent with the
		/// default 0 after a city angle of 30 is sent again.
		/// </summary>
		public void checkKeycode(int keycode, float dir = 0.0f)
		{
			if ((this.m_nDirection & keycode) == 0 || this.m_fAngle != dir)
			{
                this.m_nDirection |= keycode;
                this.m_fAngle = dir;
                if (this.m_listener != null)
                {
                    this.m_listener.onKeyDownEvent(keycode, dir, false);
                }
            }
        }
		
		/// <summary>
		/// An up event goes out only if the bit was set, so repeated releases send nothing.
		/// </summary>
		public void uncheckKeycode(int keycode)
		{
			if ((this.m_nDirection & keycode) != 0)
			{
                this.m_nDirection &= ~keycode;
                if (this.m_listener != null)
                {
                    this.m_listener.onKeyUpEvent(keycode, false);
                }
            }
        }
		
		/// <summary>
		/// Keeps no state here and forwards every call. With no listener it returns false, which
		/// onCopyMove treats as "include this bit".
		/// </summary>
		public bool checkJoystickCode(int keyCode, float dir = 0.0f)
		{
			if (this.m_listener != null)
			{
				return this.m_listener.onJoystickDownEvent(keyCode, dir);
            }
			return false;
		}
		
		/// <summary>
		/// Forwarded on every call, with no repeat check.
		/// </summary>
		public void uncheckJoystickCode(int keyCode)
		{
			if (this.m_listener != null)
			{
				this.m_listener.onJoystickUpEvent(keyCode);
            }
        }

        /// <summary>
        /// A dynamic stick makes the container follow its dynamic center. The stick sits at
        /// joystickTouch, shifted +touchSize on x and -touchSize on y: touch (10,20) with touchSize
        /// 32 gives (42,-12).
        /// </summary>
        private void updateShowTouchStickPosition()
        {
            if (this.m_joystick.DynamicJoystick || this.m_joystick.DynamicMove)
            {
				Vector3 dynamicPosition = Vector3.zero;
				Vector2 center = this.m_joystick.getDynamicJoystickCenter();
				if (UIUtility.screenToUIPosition(center, ref dynamicPosition))
				{
					Vector3 localPosition = UIWrapperLayout.instance.globalToPixel(dynamicPosition);
	                this.touchContainer.transform.localPosition = localPosition;
				}
			}
			
			this.touchStickVec.x = this.m_joystick.joystickTouch.x + this.m_joystick.touchSize;
			this.touchStickVec.y = this.m_joystick.joystickTouch.y - this.m_joystick.touchSize;
			this.showTouch.stick.transform.localPosition = this.touchStickVec;
		}
	}
}
