/*
 * Keeps a world-space arrow just above a followed player and turns it about the vertical axis
 * toward a stored destination. Nothing moves until follow supplies a player; lookAt and
 * cancelLookAt change the target, and making it visible is left to show.
 */
namespace CyviDor {
    using UnityEngine;

    public class DynamicGuideArrow : MonoBehaviour {
        public float distanceOffset;
        public Vector3 rotationOffset = new Vector3(0, -90, 0);

        private IPlayer m_player;
        private int m_npcId = -1;
        private Vector3 m_destination = Vector3.zero;

        void Update() {
            if (m_player == null)
                return;
            updatePosition();
            updateRotation();
        }

        public void follow(IPlayer player) {
            m_player = player;
        }

        public void lookAt(int npcId, Vector3 pos) {
            m_npcId = npcId;
            m_destination = pos;
            updateRotation();
        }

        public void cancelLookAt(int npcId) {
            // An id of -1 cancels any target; any other id cancels only when it matches the
            // current npc, and a mismatch leaves the arrow alone.
            if (npcId != -1 && m_npcId != npcId)
                return;
            m_npcId = -1;
            hide();
        }

        protected void updatePosition() {
            if (m_player == null)
                return;
            Vector3 pos = m_player.getPosition3() + new Vector3(0, 0.1f, 0);
            this.transform.position = pos;
        }

        protected void updateRotation() {
            if (m_player == null)
                return;
            this.transform.LookAt(m_destination);
            // Pitch and roll are zeroed so only yaw remains, then rotationOffset is added: LookAt
            // giving (20, 30, 0) ends as (0, -60, 0) with the default offset.
            Vector3 r = this.transform.localEulerAngles;
            r.x = 0;
            r.z = 0;
            this.transform.localEulerAngles = r + rotationOffset;
        }

        public void show() {
            if (this.gameObject.activeSelf)
                return;
            this.gameObject.SetActive(true);
        }

        public void hide() {
            if (!this.gameObject.activeSelf)
                return;
            this.gameObject.SetActive(false);
        }
    }
}
