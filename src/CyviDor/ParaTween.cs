/*
 * Moves its GameObject along a parabolic arc between two points, one frame at a time. ParaUpMoveTo
 * or ParaDownMoveTo fixes the arc and sets isMove. Update then calls Run each frame until the
 * horizontal distance is covered, at which point the object snaps to the target and isComplete
 * becomes true. A new request made while a move is running is ignored.
 */
using UnityEngine;

namespace CyviDor
{
    public class ParaTween : MonoBehaviour
    {
        private float   maxY        = 0;
        private float   curX        = 0;
        private float   a           = 0;
        private float   midX        = 0;
        private float   para        = 0;
        private float   v           = 0;
        private float   distance    = 0;

        private float   startX      = 0;
        private float   startY      = 0;
        private float   tox         = 0;
        private float   toY         = 0;
        /// <summary>
        /// upOrDown is -1 for ParaUpMoveTo and +1 for ParaDownMoveTo; rightOrLeft is the sign of
        /// the x travel.
        /// </summary>
        private int     upOrDown    = 1;
        private int     rightOrLeft = 1;

        /// <summary>
        /// Callers can poll these flags: isComplete is false from the start of a move until Run
        /// reaches the target.
        /// </summary>
        public bool     isMove = false;
        public bool     isComplete = false;

        // Use this for initialization
        void Start()
        {
            isComplete = true;
            isMove = false;
        }

        // Update is called once per frame
        void Update()
        {
            if (isMove)
            {
                Run();
            }
        }

        public void ParaUpMoveTo(Vector3 from, Vector3 to, float maxY, float time)
        {
            moveTo(from, to, maxY, time, -1);
        }

        public void ParaDownMoveTo(Vector3 from, Vector3 to, float maxY, float time)
        {
            moveTo(from, to, maxY, time, 1);
        }
        /// <summary>
        /// Worked case: from x 0 to 200 with maxY 50 over 2 s gives distance 200, midX 100, para
        /// 50/10000 = 0.005 and a speed of 100 units per second.
        /// </summary>
        private void moveTo(Vector3 from, Vector3 to, float maxY, float time, int upOrDown)
        {
            if (isMove)
            {
                return;
            }
            this.clear();
            this.isComplete = false;
            this.startX = from.x;
            this.startY = from.y;
            this.tox    = to.x;
            this.toY    = to.y;
            if (this.tox - this.startX > 0)
            {
                rightOrLeft = 1;
            }
            else
            {
                rightOrLeft = -1;
            }
            
            float dx = from.x - to.x;
            float dy = from.y - to.y;
            this.distance           = Mathf.Abs(dx);
            // midX is half the horizontal distance, so the apex sits midway along the x run.
            this.midX               = Mathf.Abs(dx) / 2;
            this.para               = maxY / (this.midX * this.midX);
            // Speed covers the horizontal distance in time seconds; a zero time or coincident
            // points make these divisions unbounded.
            this.v                  = this.midX * 2 / (time);
            this.upOrDown           = upOrDown;
            this.maxY               = maxY;
            this.isMove             = true;
        }
        void Run()
        {
            float deltaX = this.v * Time.deltaTime * rightOrLeft;
            // The end check runs before advancing, so the frame that snaps to the target is
            // followed by one more frame that completes the move.
            if (this.curX >= this.distance)
            {
                isMove = false;
                this.isComplete = true;
                this.clear();
                return;
            }
            this.curX += Mathf.Abs(deltaX);
            // The arc offset is zero at both ends, because (±midX)² × para equals maxY, and it is
            // -upOrDown × maxY at midX; an upward move at curX 100 in the worked case is therefore
            // lifted by 50. This offset is added to a straight line from startY to toY.
            float y = (this.curX - this.midX) * (this.curX - this.midX) * this.para * upOrDown + (-1) * upOrDown*this.maxY;

            // x advances from the transform's current world position rather than from startX, and
            // the last step snaps exactly to (tox, toY) with z forced to 0.
            float curX = this.gameObject.transform.position.x;
            float curY = this.gameObject.transform.position.y;
            if (this.curX >= distance)
            {
                this.gameObject.transform.position = new Vector3(this.tox, this.toY, 0);
            }
            else 
            {
                this.gameObject.transform.position = new Vector3(curX + deltaX, this.startY + y + (this.toY - this.startY) * this.curX / this.distance, 0);
            }
        }

        /// <summary>
        /// Resets the arc state so the next moveTo starts from curX 0.
        /// </summary>
        void clear()
        {
            maxY        = 0;
            curX        = 0;
            a           = 0;
            midX        = 0;
            para        = 0;
            v           = 0;
            upOrDown    = 1;
            isMove      = false;
            distance    = 0;
            startX      = 0;
            startY      = 0;
            tox         = 0;
            toY         = 0;
        }
    }
}
