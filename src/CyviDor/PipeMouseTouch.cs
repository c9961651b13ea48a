/*
 * Turns the left mouse button and the cursor into hover, press, drag, drop, select, click and
 * double-click callbacks on 3D objects. On each Update, ProcessMouse measures how far the cursor
 * moved and refreshes the hovered object through the static Raycast. It then points currentTouch
 * at the shared mMouse state and passes this frame's button-down and button-up edges to
 * ProcessTouch, which runs the press and drag state machine. currentTouch is non-null only during
 * that call. A dragged object sits on layer 2, which Raycast skips, until release. Subclasses
 * react by overriding the empty virtual hooks.
 */
using UnityEngine;

namespace CyviDor
{
    public class PipeMouseTouch : MonoBehaviour 
    {

        /// <summary>
        /// Decides whether a release may fire OnClick. A press sets BasedOnDelta, which turns into
        /// None once the total movement passes mouseClickThreshold, and None suppresses the click.
        /// </summary>
        public enum ClickNotification
        {
            None,
            Always,
            BasedOnDelta,
        }

        /// <summary>
        /// Per-pointer state kept across frames; the code uses only the single static instance
        /// mMouse.
        /// </summary>
        public class MouseTouch
        {
            public ClickNotification clickNotification = ClickNotification.Always;
            public bool touchBegan = true;
            public Vector2 pos;			
            public Vector2 lastPos;			
            /// <summary>
            /// delta is this frame's cursor movement in screen pixels; totalDelta sums it since the
            /// press and is compared against the squared thresholds.
            /// </summary>
            public Vector2 delta;			
            public Vector2 totalDelta;      
            public Camera pressedCam;		
            /// <summary>
            /// last is the object under the cursor on the previous frame and current the one on
            /// this frame; comparing them detects hover changes and drag-over transitions.
            /// </summary>
            public GameObject last;			
            public GameObject current;			
            /// <summary>
            /// pressed is set on button down and cleared on release, and a non-null value is what
            /// lets ProcessTouch track a drag; dragged starts as the same object and is the one
            /// moved to layer 2 while dragging.
            /// </summary>
            public GameObject pressed;			
            public GameObject dragged;			
            /// <summary>
            /// Time of the last click, read from RealTime.time, used for the 0.35 s double-click
            /// window.
            /// </summary>
            public float clickTime;			
            public bool pressStarted;			
            public bool dragStarted;		
        }

        /// <summary>
        /// Static, so every PipeMouseTouch instance reads and writes the same mouse state.
        /// </summary>
        public static MouseTouch mMouse = new MouseTouch();	
        /// <summary>
        /// Object that last received OnHover(true), remembered so it can get OnHover(false) when
        /// the cursor leaves it.
        /// </summary>
        static GameObject mHover;
        /// <summary>
        /// Set by Raycast on a hit; ProcessMouse sets it to null on a miss.
        /// </summary>
        public static GameObject hoveredObject;

        public static MouseTouch currentTouch = null;	
        /// <summary>
        /// The same layer number that Raycast masks out and that ProcessTouch moves dragged objects
        /// onto, though both use the literal 2.
        /// </summary>
        public static int RAYCAST_INGORE_LAYER = 2;

        /// <summary>
        /// Deadline for the next forced hover raycast, so hover is refreshed at least every 0.02 s
        /// even while the cursor is still.
        /// </summary>
        private float mNextRaycast = 0f;

        /// <summary>
        /// Pixel distances that ProcessTouch squares (4 becomes 16, 10 becomes 100) to compare with
        /// squared movement.
        /// </summary>
        public float mouseDragThreshold = 4f;
        public float mouseClickThreshold = 10f;

        public static Vector2 lastTouchPosition = Vector2.zero;

        /// <summary>
        /// Currently selected object; a release that counts as a click replaces it, and OnSelect
        /// fires only when the object changes.
        /// </summary>
        static GameObject mCurrentSelection = null;
        static GameObject mNextSelection = null;	// Object that should be selected on the next frame

        /// <summary>
        /// True only while drag callbacks are being invoked, so handlers can tell they were called
        /// as part of a drag.
        /// </summary>
        public static bool isDragging = false;

        /// <summary>
        /// Seeds pos, lastPos and lastTouchPosition with the cursor position at startup, so the
        /// first frame's delta is measured from there rather than from zero.
        /// </summary>
        void Awake () 
        {
            mMouse.pos.x = Input.mousePosition.x;
            mMouse.pos.y = Input.mousePosition.y;
            for (int i = 1; i < 3; ++i)
            {
                mMouse.pos = mMouse.pos;
                mMouse.lastPos = mMouse.pos;
            }

            lastTouchPosition = mMouse.pos;
        }
        void Update () 
        {
            ProcessMouse ();
        }

        /// <summary>
        /// The order matters: ProcessTouch reads the current and last objects set here, and
        /// mMouse.last is only advanced after it returns.
        /// </summary>
        public void ProcessMouse()
        {
            lastTouchPosition = Input.mousePosition;

            // Calculate the mouse delta
            mMouse.delta = lastTouchPosition - mMouse.pos;

            // Update the mouse position
            mMouse.pos = lastTouchPosition;

            // A movement of about 0.03 pixels or less counts as no movement.
            bool hadDelta = (mMouse.delta.sqrMagnitude > 0.001f);

            bool pressed = false;
            bool unpressed = false;
            // Both flags are set on the button-down frame. Together they let the un-hover step
            // below run on that frame and whenever the button is up, but not while it is held.
            if (Input.GetMouseButtonDown(0))
            {
                unpressed = true;
                pressed = true;
            }
            else if (Input.GetMouseButton(0)) pressed = true;

            // Update the list of hovered objects
            if (pressed || hadDelta || mNextRaycast < RealTime.time)
            {
                // Raycasts when the button is down or held, when the cursor moved, or when the
                // 0.02 s deadline has passed; otherwise current keeps its previous value.
                mNextRaycast = RealTime.time + 0.02f;

                if (!Raycast(Input.mousePosition))
                {
                    hoveredObject = null;
                }

                mMouse.current = hoveredObject;
            }

            bool highligtChanged = mMouse.last != mMouse.current;

            if (unpressed || !pressed)
            {
                // UN-HOVER
                if (mHover != null && highligtChanged)
                {
                    OnHover(mHover, false);
                    mHover = null;
                }
            }

            bool pressedButtonDown = Input.GetMouseButtonDown(0);
            bool pressedButtonUp = Input.GetMouseButtonUp(0);

            // ProcessTouch dereferences currentTouch without a null check, so it must point at
            // mMouse for that call; it is reset to null right after.
            currentTouch = mMouse;
            if (pressedButtonDown)
            {
                // Records this GameObject's camera as the one the press started on.
                currentTouch.pressedCam = camera;
            }

            ProcessTouch(pressedButtonDown, pressedButtonUp); 
            currentTouch = null;

            // Update the last hover
            if (!pressed && highligtChanged && mMouse.current != null)
            {
                mHover = mMouse.current;
                OnHover(mHover, true);
            }

            // Update the highlighted object
            mMouse.last = mMouse.current;
        }

        /// <summary>
        /// pressed and unpressed are this frame's down and up edges, not the held state. A frame
        /// between them that has a pressed object is treated as a possible drag.
        /// </summary>
        public void ProcessTouch(bool pressed, bool unpressed)
        {
            float drag = mouseDragThreshold;
            float click = mouseClickThreshold;

            // Squaring lets the thresholds be compared with sqrMagnitude without taking a square
            // root.
            drag *= drag;
            click *= click;

            // Something must be pressed for dragging to happen
            if (pressed)
            {
                // Just in case
                currentTouch.pressStarted = true;

                // Clear the notification by the press
                OnPress(currentTouch.pressed, false);

                // Set the pressed and the dragged objects
                currentTouch.pressed = currentTouch.current;
                currentTouch.dragged = currentTouch.current;
                OnPress(currentTouch.pressed, true);
                // Each new press may click until its total movement passes the click threshold.
                currentTouch.clickNotification = ClickNotification.BasedOnDelta;
                currentTouch.totalDelta = Vector2.zero;
                currentTouch.dragStarted = false;
            }
            else if (mMouse.pressed != null)
            {
                // Some times when already dragging, you will found false dragging state as sometimes OnDragStart
                // does not get called since delta is (0, 0)
                if(currentTouch.delta.sqrMagnitude != 0
                   || currentTouch.current != currentTouch.last)
                {
                    // Keep track of the total movement
                    currentTouch.totalDelta += currentTouch.delta;
                    // Example with the default thresholds: moving 3 pixels per frame over one
                    // object gives mag 9, then 36. The second frame passes 16 and starts the drag,
                    // and once mag passes 100 (over 10 pixels in total) the click is cancelled.
                    float mag = currentTouch.totalDelta.sqrMagnitude;
                    bool justStarted = false;

                    // If the object should be draggable, let's inform it of this fact
                    if(!currentTouch.dragStarted 
                       && currentTouch.last != currentTouch.current)
                    {
                        // Moving onto a different object starts a drag at once, whatever the
                        // distance. Because last still differs from current, the block below then
                        // also sends onDragOut for last and onDragOver for current in the same
                        // frame.
                        currentTouch.dragStarted = true;
                        currentTouch.delta = currentTouch.totalDelta;
                        
                        //callback once to notify
                        isDragging = true;
                        // On layer 2 the dragged object is skipped by Raycast, so current becomes
                        // whatever lies beneath it.
                        if(currentTouch.dragged != null) currentTouch.dragged.layer = 2;
                        // onDragStart receives null as its second argument in each call here.
                        onDragStart(currentTouch.dragged, null);
                        onDragOver(currentTouch.last, currentTouch.dragged);
                        
                        isDragging = false;
                    }
                    else if (!currentTouch.dragStarted && drag < mag)
                    {
                        // Only start the drag if the threshold has been exceeded
                        justStarted = true;
                        currentTouch.dragStarted = true;
                        // delta is replaced by the accumulated movement, so the first onDrag
                        // carries the whole distance since the press.
                        currentTouch.delta = currentTouch.totalDelta;
                    }//if

                    // If we're in the drag state, send out the notifications
                    if (currentTouch.dragStarted)
                    {
                        isDragging = true;

                        // Read before this frame's threshold check, so a click cancelled on an
                        // earlier frame stays cancelled.
                        bool wasPressed = (currentTouch.clickNotification == ClickNotification.None);
                        if (justStarted)
                        {
                            // Notify the object there is no longer going to be a click
                            if(currentTouch.dragged != null) currentTouch.dragged.layer = 2;
                            onDragStart(currentTouch.dragged, null);
                            onDragOver(currentTouch.current, currentTouch.dragged);
                        }
                        else if (currentTouch.last != currentTouch.current)
                        {
                            onDragOut(currentTouch.last, currentTouch.dragged);
                            onDragOver(currentTouch.current, currentTouch.dragged);
                        }

                        // Sent on each frame the drag moves or crosses objects, with this frame's
                        // delta, or with the full totalDelta on the frame the drag started.
                        onDrag(currentTouch.dragged, currentTouch.delta);

                        // Advancing last here keeps the out/over pair from repeating on the next
                        // frame.
                        currentTouch.last = currentTouch.current;
                        isDragging = false;

                        if (wasPressed) currentTouch.clickNotification = ClickNotification.None;
                        else if(currentTouch.clickNotification == ClickNotification.BasedOnDelta && click < mag)
                        {
                            // Ignore subsequent notifications if we've begun the drag
                            currentTouch.clickNotification = ClickNotification.None;
                        }
                    }
                    
                }//if
                
            }//elseif 

            if (unpressed)
            {
                currentTouch.pressStarted = false;

                // This is the same field as currentTouch.pressed, since currentTouch is mMouse
                // while ProcessMouse calls this method.
                if (mMouse.pressed != null)
                {
                    // Send the notification that the touch has ended
                    if (currentTouch.dragStarted)
                    {
                        onDragOut(currentTouch.last, currentTouch.dragged);
                        onDragEnd(currentTouch.dragged);
                    }

                    // The press ends before hover is restored, so handlers see OnPress(false)
                    // first.
                    OnPress(currentTouch.pressed, false);

                    // Send a hover over event to let the mouse know active objects are below
                    OnHover(currentTouch.current, true);
                    // Stored so that ProcessMouse can un-hover this object once the cursor leaves
                    // it.
                    mHover = currentTouch.current;

                    // If the button/touch was released on the same object, consider it a click and select it
                    if (currentTouch.dragged == currentTouch.current ||
                        currentTouch.totalDelta.sqrMagnitude < drag)
                    {
                        // A release counts as a click-select when it ends over the dragged object
                        // or has moved less than the drag threshold (under 4 pixels by default).
                        if (currentTouch.pressed != mCurrentSelection)
                        {
                            mNextSelection = null;
                            mCurrentSelection = currentTouch.pressed;
                            OnSelect(currentTouch.pressed, true);
                        }
                        else
                        {
                            mNextSelection = null;
                            mCurrentSelection = currentTouch.pressed;
                        }

                        // If the notification was not notified, ignore the click
                        if (currentTouch.clickNotification != ClickNotification.None &&
                            currentTouch.pressed == currentTouch.current)
                        {
                            // A second click within 0.35 s fires OnClick and then OnDoubleClick;
                            // e.g. clicks at 1.00 s and 1.30 s make a double-click, while 1.00 s
                            // and 1.40 s do not.
                            float time = RealTime.time;

                            OnClick(currentTouch.pressed);

                            // Check for double-click events
                            if (currentTouch.clickTime + 0.35f > time)
                                OnDoubleClick(currentTouch.pressed);

                            // Remember the last click time
                            currentTouch.clickTime = time;
                        }
                    }
                    else if (currentTouch.dragStarted)
                    {
                        // A drag released over another object restores its layer before OnDrop,
                        // which gets the object under the cursor first and the dragged object
                        // second.
                        if (currentTouch.dragged != null)
                        {
                            currentTouch.dragged.layer = 0;
                            if(DebugInfo.DEBUG) DebugInfo.Log(string.Format("mouse unpress {0}\t{1}", currentTouch.dragged.name, currentTouch.dragged.layer));
                        }

                        OnDrop(currentTouch.current, currentTouch.dragged);
                    }

                    // Restores layer 0 on every release that has a dragged object, including click
                    // releases after a drag began on the same object.
                    if (currentTouch.dragged != null)
                    {
                        currentTouch.dragged.layer = 0;
                        if(DebugInfo.DEBUG) DebugInfo.Log(string.Format("mouse unpress {0}\t{1}", currentTouch.dragged.name, currentTouch.dragged.layer));
                    }

                    
                }//if

                // Clearing pressed stops the drag-tracking branch until the next press.
                currentTouch.dragStarted = false;
                currentTouch.pressed = null;
                currentTouch.dragged = null;
            }//if

        }

        /// <summary>
        /// Returns true and sets hoveredObject only on a hit. A miss, or a cursor outside the main
        /// camera's viewport, leaves hoveredObject untouched and returns false.
        /// </summary>
        public static bool Raycast (Vector3 inPos)
        {
            Vector3 v = Camera.main.ScreenToViewportPoint(inPos);
            // Viewport coordinates run from 0 to 1 across the view, so NaN or any value outside
            // that range means the cursor is off the view.
            if(float.IsNaN(v.x) || float.IsNaN(v.y))
            {
                return false;
            }
            if(v.x < 0 || v.x > 1 || v.y < 0 || v.y > 1)
            {
                return false;
            }
            Ray ray = Camera.main.ScreenPointToRay(inPos);

            // All bits set minus bit 2 selects every layer except layer 2, so dragged objects are
            // never hit.
            int mask =  (-1) - (1<<2);
            RaycastHit hit;

            // Cast a 3D ray
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, mask))
            {
                hoveredObject = hit.collider.gameObject;

                return true;
            }
           
            // Don't hit any object
            return false;
        }

        //-------------------virtual functions--------------------

        public virtual void OnHover(GameObject hoverObject, bool isHover)     {}

        /// <summary>
        /// The empty virtual methods are hooks for subclasses; the arguments below are described as
        /// the calls in this class pass them.
        /// </summary>
        public virtual void OnPress (GameObject pressObject, bool isPress)    {}

        public virtual void onDragStart(GameObject draggedObj, GameObject lastObj)    {}

        /// <summary>
        /// The first argument is the object the drag has just moved over, and the second is the
        /// dragged object.
        /// </summary>
        public virtual void onDragOver(GameObject lastObj, GameObject draggedObj) {}

        /// <summary>
        /// The first argument is the object the drag has just left, and the second is the dragged
        /// object.
        /// </summary>
        public virtual void onDragOut(GameObject lastObj, GameObject draggedObj) {}

        public virtual void onDrag(GameObject curObj, Vector2 delta)   {}

        public virtual void onDragEnd(GameObject draggedObj)    { }

        public virtual void OnSelect(GameObject obj, bool selected) {}

        public virtual void OnClick(GameObject obj) {}

        public virtual void OnDoubleClick(GameObject obj) {}

        /// <summary>
        /// before is the object under the cursor at release, and end is the dragged object.
        /// </summary>
        public virtual void OnDrop(GameObject before, GameObject end) 
        { }
    }

}//namespace
