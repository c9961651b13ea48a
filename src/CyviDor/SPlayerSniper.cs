/*
 * Keeps a UI marker over a world point and scales it by distance. Each updateSniper call first
 * finds a UI wrapper on its own GameObject, then projects the world position into UI space. When
 * the projection succeeds the marker is placed and shown; otherwise it is hidden. The projected z
 * serves as the distance, which picks a scale from the two static ranges.
 */
using UnityEngine;
using CyviDor;

namespace CyviDor
{
public class SPlayerSniper : MonoBehaviour, IDispose
{
    private IUIWrapper m_wrapper;
    private IFightPlayer m_fightPlayer;
    /// <summary>
    /// Makes dispose run once. A second call returns without touching the wrapper again.
    /// </summary>
    private bool m_disposed = false;

    /// <summary>
    /// ScaleRange.y applies at or below DistanceRange.x, and ScaleRange.x applies at or beyond
    /// DistanceRange.y.
    /// </summary>
    public static Vector2 ScaleRange = new Vector2(0.5f, 1f);
    public static Vector2 DistanceRange = new Vector2(5f, 15f);

    public void dispose(bool destroy)
    {
        if (m_disposed)
        {
            return;
        }

        m_disposed = true;
        UIWrapperHelper.instance.dispose(m_wrapper, false, destroy, true);
        m_wrapper = null;
        m_fightPlayer = null;
    }

    public void show()
    {
        if (gameObject.activeSelf)
        {
            return;
        }
        gameObject.SetActive(true);
    }

    public void hide()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        gameObject.SetActive(false);
    }

    public void setFightPlayer(IFightPlayer fightPlayer)
    {
        m_fightPlayer = fightPlayer;
    }

    public IFightPlayer getFightPlayer()
    {
        return m_fightPlayer;
    }

    public void updateSniper(Vector3 pos)
    {
        updateWrapper();
        updatePosition(pos);
    }

    protected void updateWrapper()
    {
        // The lookup runs until it succeeds. It tries UIWrapper, then UISpriteWrapper, then
        // UILabelWrapper, and keeps the first one found.
        if (m_wrapper != null)
        {
            return;
        }

        if (m_wrapper == null)
        {
            m_wrapper = gameObject.GetComponent<UIWrapper>();
        }
        if (m_wrapper == null)
        {
            m_wrapper = gameObject.GetComponent<UISpriteWrapper>();
        }
        if (m_wrapper == null)
        {
            m_wrapper = gameObject.GetComponent<UILabelWrapper>();
        }
    }

    protected void updatePosition(Vector3 basePosition)
    {
        if (m_wrapper == null)
        {
            return;
        }

        Vector3 posV3 = Vector3.zero;
        if (UIUtility.worldToUIPosition(basePosition, ref posV3, false, false))
        {
            float Distance = posV3.z;

            // z carried only the distance, so it is zeroed before the marker is positioned.
            posV3.z = 0;
            m_wrapper.gameObject.transform.position = posV3;

            float s = 0f;
            if (Distance <= DistanceRange.x)
            {
                s = ScaleRange.y;
            }
            else if (Distance >= DistanceRange.y)
            {
                s = ScaleRange.x;
            }
            else
            {
                // Linear between the ranges. At distance 10, (10-5)/(15-5) = 0.5 gives Lerp(1,
                // 0.5, 0.5) = 0.75. Closer than 5 stays 1, and farther than 15 stays 0.5.
                s = Mathf.Lerp(ScaleRange.y, ScaleRange.x,(Distance - DistanceRange.x) / (DistanceRange.y - DistanceRange.x));
            }

            m_wrapper.gameObject.transform.localScale = new Vector3(s,s,s);
            show();
        }
        else
        {
            hide();
        }
    }

}
}
