/*
 * Base MonoBehaviour for campus mini-games. It holds the round state: lives, passes still needed,
 * loop id, countdown and a server-supplied random list. It reports countdown, progress and results
 * as ApplicationFacade notifications. Subclasses add game behaviour through the virtual *Inner
 * hooks, which initBase, setPlayStat, prepare4NewSet, endGame and playTimeUpAnswerAnimator call
 * after doing their shared work. initBase must run before doCountTime, because it sets m_countSecs
 * and m_sendCountSecs, which doCountTime divides and compares by. cacheTempLoopFlag and
 * stillSameLoop let a delayed time-up animation be dropped once the loop id has moved on.
 */
using System.Collections.Generic;
using UnityEngine;


namespace CyviDor
{
    public class BaseGameMediator : MonoBehaviour,IUITweenerWrapperQueuePlayerEventListener
    {
        #region singleton

        /// <summary>
        /// Number of slices the countdown is cut into. doCountTime reports at most about once per
        /// slice and maps the remaining time onto a 0..20 scale. It is a public, writable static,
        /// so changing it affects every game.
        /// </summary>
        public static float COUNT_TIME_PIECE_NUM = 20;
        /// <summary>
        /// Only the first instance to run Awake is stored. Later instances leave it unchanged but
        /// still reset their own win counter.
        /// </summary>
        private static BaseGameMediator m_instance;

        public static BaseGameMediator instance
        {
            get { return m_instance; }
        }

        private void Awake()
        {
            m_winSetCount = 0;
            if (m_instance == null)
            {
                // The loop id is reset only for the instance that becomes the singleton.
                m_curLoopId = 0;
                m_instance = this;
            }
        }

        private void OnEnable()
        {
            ApplicationFacade.instance.SendNotification("CAMPUS_SMALLGAME_INSTANCE_END");
        }

        #endregion

        #region common

        protected int m_lifeCount;
        protected bool m_forbitOp;
        protected int m_passCount; //需要通过场景的次数
        protected int m_curPassCount; //当前还剩的通过次数
        /// <summary>
        /// Reference supplied by setServerRandList. getServerRandom walks it cyclically using
        /// m_randomNo.
        /// </summary>
        protected List<int> m_svrRandList; //服务器的随机数 
        int m_randomNo; //服务器的随机数编号
        protected bool m_isPlay;
        protected int m_curLoopId;
        /// <summary>
        /// initBase sets this to 1 while m_curLoopId starts at 0. stillSameLoop is therefore false
        /// until cacheTempLoopFlag copies the current id or setCurLoopNo sets it to 1.
        /// </summary>
        protected int m_tempLoopId;
        /// <summary>
        /// 1 means a win and 0 a loss, both in tellServerResult and checkLastTime.
        /// </summary>
        protected int m_gameResult;
        /// <summary>
        /// The last time value sent by doCountTime. A new report needs the time to have dropped
        /// more than one slice below it.
        /// </summary>
        protected float m_beforeCountTime;
        protected float m_sendCountSecs;
        protected float m_countSecs;
        protected int m_gameId;
        protected int m_winSetCount;

        protected void winSetIncrese()
        {
            m_winSetCount++;
        }


        protected void showDoingState()
        {
            ApplicationFacade.getInstance().SendNotification("SHOW_SMALL_GAME_DOING_STATE");
        }

        protected void autoScaleBack()
        {
        }

        protected void initBase()
        {
            // Countdown length comes from config table 94, keyed by the current game id. For 30
            // seconds, m_sendCountSecs becomes 30 / 20 = 1.5.
            m_gameId = AppCC.instance.campusApplicationcontroller().getGameId();
            CampusGameTempleteConfigData tmpData =
                ConfigDataManagerCenter.getInstance().getData(94,
                                                              m_gameId) as CampusGameTempleteConfigData;
            m_forbitOp = false;
            m_tempLoopId = 1;
            m_lifeCount = 3;
            m_countSecs = tmpData.getCountSecs();
            m_beforeCountTime = m_countSecs;
            m_sendCountSecs = m_countSecs/COUNT_TIME_PIECE_NUM;
            initBaseInner();
        }

        protected virtual void initBaseInner()
        {
        }

        protected GameObject rayHitGameObject()
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Hits within 50 units along a ray from the main camera through the mouse position.
            RaycastHit[] hits = Physics.RaycastAll(ray, 50);

            

            if (hits != null && hits.Length > 0)
            {
                string tmpString = string.Empty;
                int hitsLen = hits.Length;
                // Returns the first hit in array order whose layer matches this component's layer,
                // which is not necessarily the nearest. Returns null when there is no such hit.
                for (int i = 0; i < hitsLen; i++)
                {
                    if (hits[i].collider.gameObject.layer == gameObject.layer)
                    {
                        return hits[i].collider.gameObject;
                    }
                }
            }
            return null;
        }

        public void resetCountTime()
        {
            // Lets the next doCountTime report as soon as time falls one slice below the full
            // countdown.
            m_beforeCountTime = m_countSecs;
        }

        protected bool stillSameLoop()
        {
            return m_curLoopId == m_tempLoopId;
        }


        public void endGame()
        {
            endGameInner();
            m_isPlay = false;
            ApplicationFacade.getInstance().SendNotification("UPDATE_PLAYER_LIFE_STAT");
        }

        protected void hideDoingState()
        {
            ApplicationFacade.getInstance().SendNotification("HIDE_SMALL_GAME_DOING_STATE");
        }

        protected void tellServerResult(bool isTimeOut = false)
        {
            // A win is counted before the result is sent, so getWinSetCount already includes it.
            if (m_gameResult == 1)
            {
                winSetIncrese();
            }

            hideDoingState();
            EndCampusGameVO endCampusGameVO = new EndCampusGameVO();
            // The result travels as a key/value pair: key is the loop id, value is 1 or 0.
            endCampusGameVO.kv.nKey = m_curLoopId;
            endCampusGameVO.kv.nValue = m_gameResult;
            endCampusGameVO.isTimeOut = isTimeOut;
            if (DebugInfo.DEBUG)
            {
                Debug.Log(string.Format("m_loop_id: {0}\tm_gameResult: {1}", m_curLoopId, m_gameResult));
            }

            ApplicationFacade.getInstance().SendNotification("LOOP_END_CAMPUS_GAME_DO", endCampusGameVO);
        }

        protected virtual void endGameInner()
        {
        }

        /// <summary>
        /// time is the remaining seconds and is expected to decrease. With 30 s and slice 1.5, a
        /// last report at 30 and time 28.4 gives a drop of 1.6 &gt; 1.5. That sends nKey 28 and
        /// nValue (28.4/30)*20 = 18.93, truncated to 18. At time 29 nothing is sent unless bForce
        /// is true.
        /// </summary>
        public void doCountTime(float time, bool bForce = false)
        {
            if ((m_beforeCountTime - time) > m_sendCountSecs || bForce)
            {
                m_beforeCountTime = time;
                KeyValue kv = new KeyValue();
                kv.nKey = (int) time;
                kv.nValue = (int) ((time/m_countSecs)*COUNT_TIME_PIECE_NUM);
                ApplicationFacade.getInstance().SendNotification("CAMPUS_GAME_COUNT_TIME_DO", kv);
            }
        }

        public void resetRandom()
        {
            m_randomNo = 0;
        }

        /// <summary>
        /// Returns -1 when no list is set or it is empty. Otherwise it cycles: [5,9,2] yields 5, 9,
        /// 2, 5, … The modulo is applied before reading, so the index stays in range even if the
        /// list shrinks.
        /// </summary>
        protected int getServerRandom()
        {
            if (m_svrRandList == null || m_svrRandList.Count == 0)
            {
                return -1;
            }
            m_randomNo = m_randomNo%m_svrRandList.Count;
            int ret = m_svrRandList[m_randomNo];
            m_randomNo += 1; //随机扫描遍历
            return ret;
        }

        /// <summary>
        /// Blocks input before the subclass sets up the next set.
        /// </summary>
        public void prepare4NewSet()
        {
            m_forbitOp = true;
            prepare4NewSetInner();
        }

        public int getWinSetCount()
        {
            return m_winSetCount;
        }

        protected virtual void prepare4NewSetInner()
        {
        }

        /// <summary>
        /// Lives and passes are reloaded from the campus controller on every call, whatever the
        /// value of isPlay. Input is unblocked only when isPlay is true. The random index restarts
        /// at 0.
        /// </summary>
        public void setPlayStat(bool isPlay)
        {
            m_isPlay = isPlay;
            if (m_isPlay)
            {
                m_forbitOp = false;
            }
            m_curPassCount = AppCC.instance.campusApplicationcontroller().getPassCount();
            m_lifeCount = AppCC.instance.campusApplicationcontroller().getLifeCount();
            resetRandom();
            setPlayStatInner();
        }

        protected bool canBeOp()
        {
            // Based on the cached m_lifeCount, which is refreshed in setPlayStat.
            return m_lifeCount > 0;
        }

        protected virtual void setPlayStatInner()
        {
        }

        public void setCurLoopNo(int loopNum)
        {
            m_curLoopId = loopNum;
        }

        public void setServerRandList(List<int> randomList)
        {
            // Stores the list reference without resetting the read index.
            m_svrRandList = randomList;
        }

        #endregion

        #region animator

        protected void FadeTo(GameObject obj, float alpha)
        {
            // Sprites fade through their wrapper's alpha. Anything else has the alpha of its first
            // material's _Color changed.
            UISpriteWrapper uiSprite = obj.GetComponent<UISpriteWrapper>();
            if (uiSprite != null)
            {
                uiSprite.alpha = alpha;
            }
            else
            {
                Color color = obj.renderer.materials[0].color;
                color.a = alpha;
                obj.renderer.materials[0].SetColor("_Color", color);
            }
        }

        protected void playAnimator(UIEffectHookWrapper animator, string stateName, float nomalizeTime)
        {
            animator.playAtTime(nomalizeTime, stateName);
        }

        protected void playAndStopAnimator(UIEffectHookWrapper animator, string stateName, float nomalizeTime)
        {
            animator.playAndStopEnd(nomalizeTime,stateName);
        }

        protected void playAnimator(Animator animator, string stateName, float nomalizeTime)
        {
        }

        protected void checkAndstopAnimator(Animator animator, float completeNormalizedTime = 0.9f)
        {
        }

        /// <summary>
        /// Stops the effect immediately.
        /// </summary>
        protected void checkAndstopAnimator(UIEffectHookWrapper animator, float completeNormalizedTime =0.9f)
        {
			animator.stop();
        }

        public void playTimeUpAnswerAnimator()
        {
            // Skips the animation if the loop changed since cacheTempLoopFlag.
            if (stillSameLoop())
            {
                playTimeUpAnswerInner();
            }
        }

        public void cacheTempLoopFlag()
        {
            m_tempLoopId = m_curLoopId;
        }

        protected virtual void playTimeUpAnswerInner()
        {
        }

        protected virtual void callPlayTimeOverAnimator()
        {
            // Reads lives from the application controller rather than m_lifeCount. A loss is
            // reported only while lives remain, and the time-over notification is sent in every
            // case.
            if (ApplicationControllerCenter.getInstance().campusApplicationcontroller().getLifeCount() > 0)
            {
                m_gameResult = 0;
                tellServerResult(false);
            }
            
            ApplicationFacade.getInstance().SendNotification("CAMPUS_COUNT_TIME_OVER_DO");
        }

        protected bool checkLastTime()
        {
            // True when this result uses the last life (a loss with at most 1 life) or the last
            // required pass (a win with at most 1 pass left). Example: m_lifeCount 1 with
            // m_gameResult 0 returns true.
            if( (m_lifeCount<=1 && m_gameResult==0) ||
                ( m_curPassCount<=1 && m_gameResult==1)
                )
            {
                return true  ;
            }
            return false;
        }

        protected Vector3 ui2WorldPos(Vector3 uiPos, GameObject tmpObj = null)
        {
            // With a helper object, the UI point is set as its local position and its world
            // position is read back, so the helper is moved as a side effect.
            if (tmpObj != null)
            {
                tmpObj.transform.localPosition = uiPos;
                return tmpObj.transform.position;
            }
            Vector3 ret = Vector3.zero;
            UIUtility.uiToWorldPosition(uiPos, ref ret,true);
            return ret;
        }
        
        protected Vector3 world2UiPos(Vector3 worldPos, GameObject tmpObj = null)
        {
            // Reverse of ui2WorldPos. A given helper object ends up placed at worldPos.
            if (tmpObj != null)
            {
                tmpObj.transform.position = worldPos;
                return tmpObj.transform.localPosition  ;
            }
            Vector3 ret = Vector3.zero;
            UIUtility.worldToUIPosition(worldPos, ref ret,true,true);
            return ret;
        }

        #endregion  

        /// <summary>
        /// Empty; subclasses override it to react when a tween queue finishes.
        /// </summary>
        virtual public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
        }
    }
}
