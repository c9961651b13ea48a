/*
 * Sizes a box trigger on the role, adding the BoxCollider on first use.
 */
using UnityEngine;

public class RoleSpriteClickAgent : MonoBehaviour
{
    public RoleSpriteConfig config;

    private BoxCollider m_box;

    public void setSize(Vector2 size, Vector2 offset, float height)
    {
        if (m_box == null) {
            m_box = gameObject.GetComponent<BoxCollider>();
        }
        if (m_box == null) {
            m_box = gameObject.AddComponent<BoxCollider>();
        }
        m_box.size = new Vector3(size.x, height, size.y);
        // size spans the ground plane and height the vertical axis; raising the centre by half the
        // height puts the box bottom at local y 0.
        m_box.center = new Vector3(offset.x, height * 0.5f, offset.y);
        m_box.isTrigger = true;
    }

    public void dispose()
    {
        config = null;
    }

    void OnDestroy()
    {
        config = null;
    }
}
