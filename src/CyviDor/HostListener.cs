/*
 * Each frame, moves the audio listener along with a host player. The target is the host's position
 * raised by the player's height. Without a host, the target is a point 15 units ahead of this
 * transform and 1.5 units higher.
 */
using UnityEngine;

namespace CyviDor
{
    public class HostListener : MonoBehaviour
    {
        protected IPlayer m_host = null;
        public void setHost(IPlayer host)
        {
            m_host = host;
        }

        void Update()
        {
            Vector3 pos = transform.position, targetPos = Vector3.zero;
            if (m_host != null)
            {
                targetPos = m_host.getPosition3();
				targetPos.y += m_host.getPlayerHeight();
            }
            else
            {
                targetPos = pos;
                targetPos += transform.forward * 15.0f;
				targetPos.y += 1.5f;
            }

            // Only z and y come from the target; x keeps this transform's own x, and y also gets
            // the configured listener distance added.
            pos.z = targetPos.z;
            pos.y = targetPos.y + ConfigDataManagerCenter.getAudioListenerDistance();

            ApplicationControllerCenter.getInstance().audioApplicationController().setListenerLocation(pos, transform.forward);
        }

        void OnDestroy()
        {
            m_host = null;
        }

    }
}
