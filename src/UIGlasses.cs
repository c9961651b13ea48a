// Project class (written from its callers FullScreenLoaderView/LoadMediator and its siblings UIWhirlpool, UIBlocks, UIAbsorb): the loading-screen transition of LoaderStyle.Glasses.
using UnityEngine;

/// <summary>
/// Shows the screen snapshot on its shader texture and fades it out over glassesTimeTotal (in
/// again when played in reverse). Like UIWhirlpool it stays disabled until play().
/// </summary>
public class UIGlasses : MonoBehaviour, IUIAnimationAssist
{
    public UIShaderWrapper uiTexture;
    public Texture snapshot;
    public float glassesTimeTotal = 0.5f;

    private Material m_material;
    private bool m_playing = false;
    private bool m_reverse = false;
    private float m_timeCount = 0f;

    void Awake()
    {
        if (uiTexture == null)
        {
            uiTexture = gameObject.GetComponent<UIShaderWrapper>();
        }
        if (uiTexture != null)
        {
            m_material = uiTexture.getMaterial();
        }
        enabled = false;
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
        }
    }

    /// <summary>
    /// Puts the snapshot on the material, fully shown, without playing.
    /// </summary>
    public void print()
    {
        if (m_material == null || snapshot == null)
        {
            return;
        }
        m_material.mainTexture = snapshot;
        setAlpha(1f);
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
        print();
        updateGlasses(0f);
        return glassesTimeTotal;
    }

    void Update()
    {
        updateGlasses(Time.deltaTime);
    }

    protected void updateGlasses(float deltaTime)
    {
        m_timeCount += deltaTime;
        float t = glassesTimeTotal > 0f ? Mathf.Clamp01(m_timeCount / glassesTimeTotal) : 1f;
        setAlpha(m_reverse ? t : 1f - t);
        if (t >= 1f)
        {
            complete();
        }
    }

    protected void setAlpha(float alpha)
    {
        if (m_material != null && m_material.HasProperty("_Color"))
        {
            Color color = m_material.GetColor("_Color");
            color.a = alpha;
            m_material.SetColor("_Color", color);
        }
    }

    public void complete()
    {
        enabled = false;
        m_playing = false;
    }

    public void close()
    {
        complete();
    }
}
