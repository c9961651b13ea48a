/*
 * Describes a camera region by two corner transforms and a height. The corner properties read
 * world positions on each access, so moving a corner object moves the region with it.
 */
using UnityEngine;

namespace CyviDor
{
    public class CameraRegionData:MonoBehaviour
    {
        public Transform topLeft= null;
        public Transform bottomRight= null;
        public float height;

        /// <summary>
        /// Both corners must be assigned, or these properties throw when read.
        /// </summary>
        public Vector3 topLeftPoint
        {
            get
            {
                return topLeft.transform.position;
            }
        }

        public Vector3 bottomRightPoint
        {
            get
            {
                return bottomRight.transform.position;
            }
        }

        void Start()
        {
           
        }

        /// <summary>
        /// True only when y is strictly below the bottom-right corner's world y; a y equal to it
        /// counts as inside.
        /// </summary>
        public bool isBeyongCameraBottom(float y)
        {
            if(y < bottomRightPoint.y)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// The ground is taken as the bottom-right corner's height.
        /// </summary>
        public float getGround()
        {
             return bottomRightPoint.y;
        }
    }

}
