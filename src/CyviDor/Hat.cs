/*
 * Holds a hat's flower flag, slot position and a list of waypoints, and walks the waypoints in
 * order with iTween at a set speed. tweenBaseMove starts one linear move to paths[pathId] and
 * names itself as the completion callback, so each arrival starts the next leg from the current
 * pathId.
 */
using UnityEngine;
using System.Collections;
namespace CyviDor
{
    public class Hat : RectTween
    {
        public bool hasFlower = false;
        public int pos = 0;
        private int pathId;
        public Vector3[] paths;
        public float speed = 0; //user defined speed in all tween.

        public Hat()
        {
        }

        public void dropAnimationComplete()
        {
            gameObject.GetComponent("hat_drop");
        }

        public void setPos(int pos)
        {
            this.pos = pos;
        }

        public void setPathId(int pathId)
        {
            this.pathId = pathId;
        }

        public int getPathId()
        {
            return pathId;
        }

        public void tweenBaseMove()
        {
            // After the last waypoint, pathId returns to 0 and no new move starts.
            if (pathId >= paths.Length)
            {
                pathId = 0;
                return;
            }
            System.Collections.Hashtable args = new System.Collections.Hashtable();
            args.Add("easeType", iTween.EaseType.linear);
            args.Add("speed", speed);
            args.Add("delay", 0.0f);
            args.Add("loopType", "none");
            args.Add("position", paths[pathId]);
            if (DebugInfo.DEBUG)
            {
                DebugInfo.Log(string.Format("==={0}{1}",name,paths[pathId]));
            }
            // iTween calls this method on the hat when the move ends, chaining to the next
            // waypoint.
            args.Add("oncomplete", "tweenBaseMove");
            ++pathId;
            iTween.MoveTo(gameObject, args);
        }
    }
}
