/*
 * A single update method, called from outside to advance the object.
 */
using UnityEngine;

namespace CyviDor
{
    public interface IGuideSniper
    {
        void update();
    }
}
