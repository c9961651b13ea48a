// Project class (written from its callers FullScreenLoaderView/LoadMediator and its siblings UIWhirlpool, UIBlocks, UIAbsorb): the cloud transition of LoaderStyle.Cloud.
using UnityEngine;

/// <summary>
/// A timed transition: play() starts it and calls the start callback, it runs cloudsTimeTotal
/// seconds and then calls the complete callback. The snapshot is shown on its shader texture.
/// Like UIWhirlpool it stays disabled until play().
/// </summary>
public class UIClouds : MonoBehaviour, IUIAnimationAssist
{
    public delegate void CloudsCallback();

    public UIShaderWrapper uiTexture;
    public Texture snapshot;
    public float cloudsTimeTotal = 1f;

    private CloudsCallback m_startCallback = null;
    private CloudsCallback m_completeCallback = null;
    private bool m_playing = false;
    private bool m_reverse = false;
    private float m_timeCount = 0f;

    void Awake()
    {
        enabled = false;
    }

    public void setCloudsStartCallback(CloudsCallback callback)
    {
        m_startCallback = callback;
    }

    public void setCloudsCompleteCallback(CloudsCallback callback)
    {
        m_completeCallback = callback;
    }

    public void setSnapshot(RenderTexture tex, int vw, int vh)
    {
        if (snapshot != tex)
        {
            snapshot = tex;
        }
        if (uiTexture != null)
        {
            uiTexture.transform.localScale = new Vector3(vw, vh, 1f);
            Material material = uiTexture.getMaterial();
            if (material != null && snapshot != null)
            {
                material.mainTexture = snapshot;
            }
        }
    }

    /// <summary>
    /// Returns 0 when the same direction is already playing and forced is false, otherwise the
    /// time the caller should wait.
    /// </summary>
    public float play(bool reverse = false, bool forced = false)
    {
        if (!forced && m_playing && m_reverse == reverse)
        {
            return 0f;
        }
        m_playing = true;
        m_reverse = reverse;
        m_timeCount = 0f;
        enabled = true;
        if (m_startCallback != null)
        {
            m_startCallback();
        }
        return cloudsTimeTotal;
    }

    void Update()
    {
        m_timeCount += Time.deltaTime;
        if (m_timeCount >= cloudsTimeTotal)
        {
            complete();
        }
    }

    public void complete()
    {
        bool wasPlaying = m_playing;
        enabled = false;
        m_playing = false;
        if (wasPlaying && m_completeCallback != null)
        {
            m_completeCallback();
        }
    }

    public void close()
    {
        complete();
    }
}
