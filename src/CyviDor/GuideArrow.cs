/*
 * Guide arrow that glides beside a target rectangle. setDisplay reads a direction code from param,
 * picks a point on the rectangle and a z rotation, and moveTo tweens position and rotation there;
 * text, title and click audio do nothing.
 */
using UnityEngine;

namespace CyviDor {
    public class GuideArrow : MonoBehaviour, IGuideDisplay {
        public UISpriteWrapper arrowSprite;
        private TweenPosition m_tp;
        private TweenRotation m_tr;

        #region IGuideDisplay
        public void show() {
            this.gameObject.SetActive(true);
        }
        public void hide() {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returning false reports that no show or hide tween is used; tweenId is left as passed.
        /// </summary>
        public bool getShowTweenId(ref int tweenId) {
            return false;
        }
        public bool getHideTweenId(ref int tweenId) {
            return false;
        }

        public void setDisplay(Vector3 position, Vector2 size, string param) {
            // int.Parse throws on a null or non-numeric param. Offsets go right by size.x and down
            // by size.y from position: with position (100, 50), size (40, 20) and "1", the arrow
            // goes to (120, 30) with z 0. Code 4 and unknown codes keep position and use z 0.
            int npcId = int.Parse(param);

            Vector3 target = transform.localEulerAngles;

            if (npcId == 0) {
                target.z = 45f;
                position.x += size.x;
                position.y -= size.y;
            } else if (npcId == 1) {
                target.z = 0f;
                position.x += size.x * 0.5f;
                position.y -= size.y;
            } else if (npcId == 2) {
                target.z = -45f;
                position.y -= size.y;
            } else if (npcId == 3) {
                target.z = 90f;
                position.x += size.x;
                position.y -= size.y * 0.5f;
            } else if (npcId == 5) {
                target.z = -90f;
                position.y -= size.y * 0.5f;
            } else if (npcId == 6) {
                target.z = 135f;
                position.x += size.x;
            } else if (npcId == 7) {
                target.z = 180f;
                position.x += size.x * 0.5f;
            } else if (npcId == 8) {
                target.z = -135f;
            } else {
                target.z = 0f;
            }

            moveTo(position, target);
        }

        public void setDisplayText(string txt) {

        }

        public void setTitle(string txt) {

        }
        #endregion

        protected void moveTo(Vector3 position, Vector3 rotation) {
            // An existing tween component is reused; one added here gets 0.3 s ease-out and
            // ignores time scale, so it still runs when Time.timeScale is 0.
            if (m_tp == null) {
                m_tp = gameObject.GetComponent<TweenPosition>();
            }
            if (m_tp == null) {
                m_tp = gameObject.AddComponent<TweenPosition>();
                m_tp.ignoreTimeScale = true;
                m_tp.duration = 0.3f;
                m_tp.method = UITweener.Method.EaseOut;
            }

            m_tp.from = transform.localPosition;
            m_tp.to = position;
            // ResetToBeginning before PlayForward restarts from the arrow's current pose, even if
            // the previous move has not finished.
            m_tp.ResetToBeginning();
            m_tp.PlayForward();

            if (m_tr == null) {
                m_tr = gameObject.GetComponent<TweenRotation>();
            }
            if (m_tr == null) {
                m_tr = gameObject.AddComponent<TweenRotation>();
                m_tr.ignoreTimeScale = true;
                m_tr.duration = 0.3f;
                m_tr.method = UITweener.Method.EaseOut;
            }

            m_tr.from = transform.localEulerAngles;
            m_tr.to = rotation;
            m_tr.ResetToBeginning();
            m_tr.PlayForward();
        }

        public void playClickAudio() {

        }
    }
}
