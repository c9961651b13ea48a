/*
 * Moves its GameObject to a target along a three-leg path. It goes vertically to a turning height
 * maxY above or below the start, then horizontally to the target's x at that height, then
 * vertically to the target's y. ParaUpMoveTo and ParaDownMoveTo start a move through moveTo, which
 * stores the geometry and a constant speed. Update then calls Run each frame while isMove is true,
 * and serialId records the active leg. isComplete becomes true when the last leg snaps to the
 * target, and any move requested while one is running is ignored.
 */
using UnityEngine;
using CyviDor;

namespace CyviDor
{
    public class RectTween : MonoBehaviour
    {
        /// <summary>
        /// +1 for a path that first rises and -1 for one that first falls; clear() resets it to +1.
        /// </summary>
        private int upOrDown = 1;
        private float maxY;
        private float curX ;
        private float curY ;
        private float acceleration ;
        private float midX;
        /// <summary>
        /// Active leg: 1 is vertical out, 2 horizontal, 3 vertical in; the downward path sets it to
        /// 0 on arrival.
        /// </summary>
        private int serialId;
        /// <summary>
        /// Speed in units per second along the whole path.
        /// </summary>
        private float v;
        private int rightOrLeft = 1;
        public bool isMove;
        public bool isComplete;
        private float distance ;
        private float startX ;
        private float startY;
        private float tox;
        private float toY;

        private Vector3 fromTop;
        private Vector3 toTop;
        /// <summary>
        /// A move started before Start runs is left running; otherwise the tween starts idle and
        /// complete.
        /// </summary>
        void Start()
        {
            if (isMove)
            {
                return;
            }
            isComplete = true;
            isMove = false;
        }
        void Update()
        {
            if (isMove) 
            {
                Run();
            }
        }
        public void ParaUpMoveTo(Vector3 from, Vector3 to, float maxY, float time)
        {
            this.moveTo(from,to,maxY,time,1);
        }
        public void ParaDownMoveTo(Vector3 from, Vector3 to, float maxY, float time)
        {
            this.moveTo(from,to,maxY,time,-1);
        }
        /// <summary>
        /// time should be positive, since the path length is divided by it to get the speed.
        /// </summary>
        private void moveTo(Vector3 from, Vector3 to, float maxY, float time,int upOrDown)
        {
            if(isMove)
            {
                return;
            }
            // clear() also sets isMove to false, so isMove turns true only after every field is
            // filled.
            clear();
            isComplete = false;
            startX = from.x;
            startY = from.y;
            tox = to.x;
            toY = to.y;

            //初始时，方块应该往左还是往右运动
            if(tox-startX>0)
            {
                rightOrLeft = 1;
            }
            else
            {
                // Equal x values choose -1; leg 2 then reaches toTop.x on its first frame and
                // simply snaps there.
                rightOrLeft = -1;
            }

            // Both turning points share one height, the start y plus maxY in the chosen direction;
            // e.g. start y 10 with maxY 50 gives y 60 going up and -40 going down.
            fromTop = new Vector3(from.x, startY + maxY * upOrDown, from.z);
            toTop = new Vector3(to.x, startY + maxY * upOrDown, to.z);

            // Path length sets a constant speed over the given time; e.g. dx 100, maxY 50 and a
            // turn point 50 from the target gives 200, so v is 200 / time.
            float a1 = Mathf.Abs(from.x - to.x);
            float b2 = Mathf.Abs(maxY);
            distance = a1 + b2 + Mathf.Abs(fromTop.y - to.y);

            v = distance / time;
            this.upOrDown = upOrDown;
            this.maxY = maxY;
            serialId = 1;
            isMove = true;
        }
        void Run()
        {
            // Leg 1 steps from the object's current position, not from the from point, and keeps
            // its x until the turning height is reached.
            if(serialId==1)
            {
                float s = v * Time.deltaTime*upOrDown;
                float x = gameObject.transform.position.x;
                float y = gameObject.transform.position.y + s;
                float z = gameObject.transform.position.z;
                if (upOrDown == -1)
                {
                    if (y <= fromTop.y)
                    {
                        // On reaching or passing the turning height the object snaps to fromTop,
                        // which also sets x to from.x.
                        gameObject.transform.position = fromTop;
                        serialId = 2;
                        return;
                    }
                    else
                    {
                        gameObject.transform.position = new Vector3(x, y, z);
                    }
                }
                else
                {
                    if (y >= fromTop.y)
                    {
                        gameObject.transform.position = fromTop;
                        serialId = 2;
                    }
                    else
                    {
                        gameObject.transform.position = new Vector3(x, y, z);
                    }
                }
                
            }
            else if(serialId==2)
            {
                // Leg 2 moves along x toward toTop.x and on arrival snaps to toTop's x and y,
                // keeping the current z.
                float s = v * Time.deltaTime * rightOrLeft;
                float x = gameObject.transform.position.x + s;
                float y = gameObject.transform.position.y;
                float z = gameObject.transform.position.z;

                if (rightOrLeft == -1)
                {
                    if (x <= toTop.x)
                    {
                        gameObject.transform.position = new Vector3(toTop.x, toTop.y, z);
                        serialId = 3;
                    }
                    else
                    {
                        gameObject.transform.position = new Vector3(x, y, z);
                    }
                }
                else
                {
                    if (x >= toTop.x)
                    {
                        gameObject.transform.position = new Vector3(toTop.x, toTop.y, z);
                        serialId = 3;
                    }
                    else
                    {
                        gameObject.transform.position = new Vector3(x, y, z);
                    }
                }
            }
            else if(serialId==3)
            {
                float s = v * Time.deltaTime*upOrDown ;
                float x = gameObject.transform.position.x;
                // Leg 3 moves opposite to leg 1, down after rising and up after falling, until it
                // reaches or passes toY.
                float y = gameObject.transform.position.y + s*-1;
                float z = gameObject.transform.position.z;

                if (upOrDown == -1)
                {
                    if (y >= toY)
                    {
                        // Only the downward path sets the sprite's localDepth to 4 on arrival.
                        serialId = 0;
                        gameObject.transform.position = new Vector3(tox, toY, z);
                        UISpriteWrapper sprite = gameObject.GetComponent<UISpriteWrapper>();
                        if(sprite!=null)
                        {
                            sprite.localDepth = 4;
                        }
                        isMove = false;
                        isComplete = true;
                        clear();
                    }
                    else
                    {
                        gameObject.transform.position = new Vector3(x, y, z);
                    }
                }
                else
                {
                    if (y <= toY)
                    {
                        gameObject.transform.position = new Vector3(tox, toY, z);
                        isMove = false;
                        isComplete = true;
                        clear();
                    }
                    else
                    {
                        gameObject.transform.position = new Vector3(x, y, z);
                    }
                }
            }
        }
        /// <summary>
        /// Resets the motion fields and stops the tween, leaving serialId and the turning points
        /// unchanged.
        /// </summary>
        void clear()
        {
            maxY = 0;
            curX = 0;
            acceleration = 0;
            midX = 0;
            v = 0;
            upOrDown =1;
            isMove = false;
            distance = 0;
            this.startX = 0;
            this.startY = 0;
            this.tox = 0;
            this.toY =0;
        }
    }
}
