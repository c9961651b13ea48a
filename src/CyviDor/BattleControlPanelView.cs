/*
 * Turns on-screen button presses and EasyTouch gestures into virtual key down and up events sent
 * to the listener fetched from ApplicationControllerCenter. Buttons are wired in Awake and
 * translated through m_mapBtn2Key. Gesture handlers are subscribed in OnEnable only when
 * GameCommonInfo.isPhone() is true, and removed on disable or destroy; m_bEnableTouch keeps them
 * from being added or removed twice. The kill mode decides what a touch does. In normal mode a tap
 * on the right of the screen that fired no swipe key presses 32, and a swipe sends a key chosen by
 * drag direction. In touch mode each touch presses 1048576 and attacks whatever a raycast hits.
 * The tap's key release is deferred to a later Update so the down state spans a frame.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// 操作面板
    /// </summary>	
    public class BattleControlPanelView : MonoBehaviour
    {
        /// <summary>
        /// Selects how On_TouchStart, the swipe handlers and On_TouchEnd treat touches; Awake
        /// resets it to eNormalMode, and it is public so other code can switch it.
        /// </summary>
        public enum KillMode   //杀怪模式
        {
            eNormalMode = 0,    //普通模式
            eTouchMode = 1,     //触摸点击模式
            eScratchMode = 2,   //刮刮杀模式
        }

        /// <summary>
        /// Normalized x below this, the left 30% of the screen, is ignored by touch start and swipe
        /// start in normal mode, and by On_Swipe in every mode that reaches its position check.
        /// </summary>
        private const float TOUCH_LEFT = 0.3f;
        /// <summary>
        /// Measured in normalized screen units; e.g. a drag from y=0.40 to y=0.56 moves 0.16, which
        /// is above 0.15 and selects key 16.
        /// </summary>
        private const float MiniScratchDis = 0.15f; // 鼠标拖动方向的限制.

        public GameObject m_btnAttack;
        public GameObject m_btnSkill01;
        public GameObject m_btnSkill02;
        public GameObject m_btnBig01;
        public GameObject m_btnBig02;
        /// <summary>
        /// Trail instance created on swipe start and destroyed on swipe end; On_Swipe does nothing
        /// while it is null.
        /// </summary>
        private GameObject trail;
        /// <summary>
        /// Reused by each touchAttack call to collect the distinct objects hit; it is cleared at
        /// the start of each call.
        /// </summary>
        private List<GameObject> desters = new List<GameObject>();

        public KillMode m_eKillMode;    //杀怪模式
        /// <summary>
        /// Key sent down by the current swipe, 0 when none; On_SwipeEnd releases it, and
        /// On_TouchEnd sends a tap attack only while it is 0.
        /// </summary>
        protected int m_nSkillKeyCode = 0;
        /// <summary>
        /// Time.time of the last accepted touch start; it is set back to 0 once a swipe key or tap
        /// attack uses that touch, so a touch that fired a swipe key does not also fire a tap.
        /// </summary>
        protected float m_dTouchStartTime = 0;
        /// <summary>
        /// Bit set of keys sent down through CheckKeyCodeDown.
        /// </summary>
        protected int m_nKeyCode = 0;
        protected IVirtualKeyEventListener m_listener;
        /// <summary>
        /// Every object wired to ButtonPress in Awake also gets an entry here, because ButtonPress
        /// finds its key only through this lookup.
        /// </summary>
        protected Dictionary<GameObject, int> m_mapBtn2Key = null; // gameobject 对应 keyCode
        /// <summary>
        /// Normalized position of the accepted touch start, stored with z 0; On_Swipe measures drag
        /// distance from it.
        /// </summary>
        protected Vector3 m_vDragStartPos = Vector3.zero;
        /// <summary>
        /// Key pressed by a tap in On_TouchEnd and released by Update; 0 when no release is
        /// pending.
        /// </summary>
        protected int m_nAttackKeyCode = 0;
        /// <summary>
        /// True in the frame the tap key went down, so the next Update skips the release once.
        /// </summary>
        private bool m_bAttackKeySetFrame = false;
        private bool m_bEnableTouch = false;
        /// <summary>
        /// Fetched on the first touchAttack and cached together with its SGamePlayer cast.
        /// </summary>
        private IFightPlayer myFighter;
        private SGamePlayer myGamePlayer = null;

        /// <summary>
        /// All five buttons share ButtonPress and each gets its own key code, so the handler tells
        /// them apart only by the map.
        /// </summary>
        private void Awake()
        {
            UIEventListener.Get(m_btnAttack).onPress = ButtonPress;
            UIEventListener.Get(m_btnSkill01).onPress = ButtonPress;
            UIEventListener.Get(m_btnSkill02).onPress = ButtonPress;
            UIEventListener.Get(m_btnBig01).onPress = ButtonPress;
            UIEventListener.Get(m_btnBig02).onPress = ButtonPress;
            m_mapBtn2Key = new Dictionary<GameObject, int>();
            m_mapBtn2Key.Add(m_btnAttack, 32);
            m_mapBtn2Key.Add(m_btnSkill01, 64);
            m_mapBtn2Key.Add(m_btnSkill02, 128);
            m_mapBtn2Key.Add(m_btnBig01, 1048576);
            m_mapBtn2Key.Add(m_btnBig02, 16);
            m_eKillMode = KillMode.eNormalMode;
        }

        /// <summary>
        /// Number of raycast hits found by the latest touchAttack.
        /// </summary>
        private int nInfoCount;

        /// <summary>
        /// Sends key down while state is true and key up on release, using the key mapped to the
        /// pressed object; the listener is fetched on first use and the event is dropped while none
        /// is available.
        /// </summary>
        void ButtonPress(GameObject go, bool state)
        {
            if (m_listener == null)
            {
                m_listener = ApplicationControllerCenter.getInstance().virtualKeyApplicationController().getVirtualKeyEventListener();
            }

            if (m_listener == null)
            {
                return;
            }

            // The Dictionary indexer throws KeyNotFoundException for an object that Awake did not
            // register.
            int nKeyCode = m_mapBtn2Key[go];
            if (state)
            {
                m_listener.onKeyDownEvent(nKeyCode, 0);
            }
            else
            {
                m_listener.onKeyUpEvent(nKeyCode);
            }
        }

        private void OnEnable()
        {
            m_bEnableTouch = false;
            if (GameCommonInfo.isPhone())
            {
                EnableTouch();
            }
        }

        private void OnDisable()
        {
            UnsubscribeEvent();
        }

        /// <summary>
        /// After OnDisable has run the flag is already false, so the call here returns at once.
        /// </summary>
        private void OnDestroy()
        {
            UnsubscribeEvent();
        }

        /// <summary>
        /// EasyTouch events are static, so handlers left attached would still be invoked after this
        /// component is disabled; removal happens only if EnableTouch added them.
        /// </summary>
        public void UnsubscribeEvent()
        {
            if (!m_bEnableTouch)
            {
                return;
            }
            EasyTouch.On_SwipeStart -= On_SwipeStart;
            EasyTouch.On_Swipe -= On_Swipe;
            EasyTouch.On_SwipeEnd -= On_SwipeEnd;
            EasyTouch.On_TouchStart -= On_TouchStart;
            EasyTouch.On_TouchUp -= On_TouchEnd;
            m_bEnableTouch = false;
        }
        /// <summary>
        /// Subscribes the gesture handlers once per enable; the On_TouchUp event is routed to
        /// On_TouchEnd.
        /// </summary>
        public void EnableTouch()
        {
            if (m_bEnableTouch)
            {
                return;
            }
            m_bEnableTouch = true;
            // Called when the user start a swipe (first finger down)
            EasyTouch.On_SwipeStart += On_SwipeStart;
            // Called during a swipe
            EasyTouch.On_Swipe += On_Swipe;
            // Called at the end of a swipe (last finger up)
            EasyTouch.On_SwipeEnd += On_SwipeEnd;

            // Called on the finger is touching the screen
            EasyTouch.On_TouchStart += On_TouchStart;
            EasyTouch.On_TouchUp += On_TouchEnd;
            
        }
        /// <summary>
        /// Records where and when a touch began, ignoring the left strip in normal mode; touch mode
        /// attacks at once, and scratch mode only records the start.
        /// </summary>
        public void On_TouchStart(Gesture gesture)
        {
            if (m_listener == null)
            {
                m_listener = ApplicationControllerCenter.getInstance().virtualKeyApplicationController().getVirtualKeyEventListener();
            }

            Vector2 pos = gesture.NormalizedPosition();
            if (m_eKillMode == KillMode.eNormalMode
                && pos.x < TOUCH_LEFT)
            {
                return;
            }
            m_vDragStartPos = pos;
            m_dTouchStartTime = UnityEngine.Time.time;
            if (m_eKillMode == KillMode.eTouchMode)
            {
                // Passes the pixel position, since touchAttack builds a camera ray from screen
                // coordinates.
                touchAttack(gesture.position);
            }
            else if (m_eKillMode == KillMode.eScratchMode)     //刮刮杀模式
            {
            }
        }

        /// <summary>
        /// Spawns the Trail resource at the touch projected to world depth 5, except in touch mode
        /// or from the left strip in normal mode; a trail that already exists is kept.
        /// </summary>
        private void On_SwipeStart(Gesture gesture)
        {
            if (m_eKillMode == KillMode.eTouchMode)
            {
                return;
            }
            Vector2 pos = gesture.NormalizedPosition();
            if (m_eKillMode == KillMode.eNormalMode
                && pos.x < TOUCH_LEFT)
            {
                return;
            }
            if (trail == null)
            {
                //在滑动开始时实例化并放置大轨迹
                Vector3 tojs = gesture.GetTouchToWordlPoint(5f, false);
                trail = UnityEngine.Object.Instantiate(Resources.Load("Trail"), tojs, Quaternion.identity) as GameObject;
            }
        }

        /// <summary>
        /// Moves the trail with the finger and, in normal mode only, picks a key from the drag
        /// direction and sends it down at most once per accepted touch start.
        /// </summary>
        private void On_Swipe(Gesture gesture)
        {
            if (m_eKillMode == KillMode.eTouchMode)
            {
                return;
            }
            if (trail != null)
            {
                //更改脚本中的位置，使它跟随手势
                Vector2 pos = gesture.NormalizedPosition();
                if (pos.x < TOUCH_LEFT)
                {
                    return;
                }
                trail.transform.position = gesture.GetTouchToWordlPoint(5f, false);
                if (m_eKillMode == KillMode.eTouchMode)    //HTouch模式
                {
                    return;
                }
                if (m_eKillMode == KillMode.eScratchMode)  //Scratch(刮刮)模式
                {
                    return;
                }
                // 0 means this touch already sent its key or no touch start was accepted.
                if (m_dTouchStartTime == 0)
                {
                    return;
                }
                m_nSkillKeyCode = 0;
                int dir = 0;
                // Up is tested before down and down before sideways; e.g. start (0.5,0.5) to
                // (0.7,0.6) rises 0.1 and falls -0.1, both under 0.15, but moves 0.2 sideways, so
                // 128 is chosen.
                if (pos.y - m_vDragStartPos.y > MiniScratchDis)
                {
                    m_nSkillKeyCode = 16;     //上 防御
                }
                else if (m_vDragStartPos.y - pos.y >= MiniScratchDis)
                {
                    m_nSkillKeyCode = 64;  //下
                }
                else if (Math.Abs(pos.x - m_vDragStartPos.x) >= MiniScratchDis)
                {
                    m_nSkillKeyCode = 128;	//左/右
                }
                else
                {
                    // Below the threshold in every direction nothing is sent, and the next swipe
                    // event tests again.
                    return;
                }

                // 计时重置
                m_dTouchStartTime = 0;

                if (m_listener == null)
                {
                    return;
                }
                if (m_nSkillKeyCode != 0)      //释放技能
                    m_listener.onKeyDownEvent(m_nSkillKeyCode, dir);
            }
        }
        
        /// <summary>
        /// Destroys the trail and releases the swipe key if one was sent, clearing the key and
        /// start time for the next touch.
        /// </summary>
        private void On_SwipeEnd(Gesture gesture)
        {
            if (m_eKillMode == KillMode.eTouchMode)
            {
                return;
            }
            if (trail != null)
            {
                UnityEngine.Object.Destroy(trail);
            }

            if (m_nSkillKeyCode != 0)
            {
                m_listener.onKeyUpEvent(m_nSkillKeyCode);
                m_nSkillKeyCode = 0;
                m_dTouchStartTime = 0;  // 重置技能释放。
            }
        }


        /// <summary>
        ///  屏幕点击时.
        /// </summary>
        private void On_TouchEnd(Gesture gesture)
        {
            // In normal mode a touch accepted on the right that fired no swipe key becomes a press
            // of 32, released by Update on a later frame.
            if (m_eKillMode == KillMode.eNormalMode)
            {
                if (m_listener == null)
                {
                    return;
                }
                if (m_nSkillKeyCode == 0 && m_dTouchStartTime > 0)
                {
                    m_dTouchStartTime = 0;  // 重置技能释放。
                    // Makes the first Update after this press skip the release.
                    m_bAttackKeySetFrame = true;
                    // 两帧.
                    m_nAttackKeyCode = 32;

                    m_listener.onKeyDownEvent(m_nAttackKeyCode, 0);
                }
            }
            else
            {
                // Touch mode releases the 1048576 key pressed in touchAttack; every mode other
                // than normal clears the start time.
                if (m_eKillMode == KillMode.eTouchMode)      //touch杀模式
                {
                    m_listener.onKeyUpEvent(1048576);
                }
                m_dTouchStartTime = 0;  // 重置技能释放。
            }
        }
        
        /// <summary>
        /// The first Update after a tap press only clears the flag; the next one sends key up and
        /// clears m_nAttackKeyCode.
        /// </summary>
        void Update()
        {
            if (m_bAttackKeySetFrame)
            {
                m_bAttackKeySetFrame = false;
            }
            else if (m_nAttackKeyCode != 0)
            {
                m_listener.onKeyUpEvent(m_nAttackKeyCode);
                m_nAttackKeyCode = 0;
            }
        }

        /// <summary>
        /// Sends key down only when the key's bit is not yet in m_nKeyCode; the bit is set even
        /// when no listener exists.
        /// </summary>
        private void CheckKeyCodeDown(int keycode)
        {
            if ((m_nKeyCode & keycode) == 0)
            {
                m_nKeyCode |= keycode;

                if (m_listener != null)
                {
                    m_listener.onKeyDownEvent(keycode, 0);
                }
            }
        }

        /// <summary>
        /// Sends key up only when the key's bit is set in m_nKeyCode and a listener exists.
        /// </summary>
        private void CheckKeyCodeUp(int keycode)
        {
            if ((m_nKeyCode & keycode) != 0)
            {
                if (m_listener != null)
                {
                    m_listener.onKeyUpEvent(keycode);
                }
            }
        }
        
        /// <summary>
        /// TouchAttack
        /// </summary>
        private void touchAttack(Vector2 pos)
        {
            // Presses 1048576, raycasts from the main camera through the touch point, and hands
            // every distinct hit object except this panel's own GameObject to onAttackFrame.
            if (m_listener != null)
            {
                m_listener.onKeyDownEvent(1048576, 0);
            }

            desters.Clear();
            Ray ray = Camera.main.ScreenPointToRay(pos);
            // RaycastAll returns every collider on the ray, not just the nearest; the Contains
            // check drops an object whose several colliders were all hit.
            RaycastHit[] infos = Physics.RaycastAll(ray);
            nInfoCount = infos.Length;
            for (int i = 0; i < nInfoCount; i++)
            {
                RaycastHit info = infos[i];
                if (gameObject != info.collider.gameObject && !desters.Contains(info.collider.gameObject))
                {
                    desters.Add(info.collider.gameObject);
                }
            }
            // The fighter is fetched and cast to SGamePlayer once; later calls reuse the cached
            // reference.
            if (myFighter == null)
            {
                myFighter = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter();
                myGamePlayer = (SGamePlayer)myFighter;
            }
            myGamePlayer.onAttackFrame(null, 1, desters);
        }
    }
}
