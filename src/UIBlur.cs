/*
 * Produces a blurred copy of a snapshot RenderTexture and shows it through a UITexture.
 * setSnapshot binds the source and allocates renderResult at the matching size. doRenderTexture
 * then shrinks the image by 2^downsample with material pass 0. Next it runs blurIterations pairs
 * of vertical and horizontal passes, passing temporaries back and forth. Finally it copies the
 * result into renderResult and displays it. The box methods add or remove a collider on the same
 * object.
 */
using UnityEngine;

public class UIBlur : MonoBehaviour {
    public enum BlurType {
        StandardGauss,
        SgxGauss
    }

    public UITexture uiTexture;

    public Material renderMaterial;
    public RenderTexture snapshot;
    public RenderTexture renderResult;
    public BlurType blurType;

    /// <summary>
    /// Each step halves the working resolution (1 gives half size, 2 a quarter) and scales the
    /// spread sent to the shader by the same factor.
    /// </summary>
    public int downsample = 1;
    [RangeAttribute(0.0f, 10.0f)]
    public float blurSize = 3.0f;
    [RangeAttribute(1, 4)]
    public int blurIterations = 2;

    private float m_tmpWidthMod;
    private Vector4 m_tmpBlurParameter = Vector4.zero;
    private RenderTexture m_tmpRender;
    private RenderTexture m_tmpIteraterRender;
    private int m_tmpRenderWidth;
    private int m_tmpRenderHeight;
    private int m_tmpPassOffs;
    private float m_tmpIterationOffs;

    /// <summary>
    /// Toggled only by activeRender and deactiveRender; doRenderTexture does not consult it.
    /// </summary>
    private bool m_rendering = false;

    void Awake() {
        if(uiTexture == null) {
            uiTexture = gameObject.GetComponent<UITexture>();
        }

        if(uiTexture == null) {
            uiTexture = gameObject.AddComponent<UITexture>();
        }
    }

    public void activeRender() {
        if(m_rendering) {
            return;
        }

        m_rendering = true;
    }

    public void deactiveRender() {
        if(!m_rendering) {
            return;
        }

        m_rendering = false;

        clearRender();
    }

    public bool renderActivated() {
        return m_rendering;
    }

    public void clearRender() {
    }

    /// <summary>
    /// Adds a unit-sized BoxCollider if one is missing and hands its sizing to the UITexture's
    /// autoResizeBoxCollider.
    /// </summary>
    public void activeBox() {
        BoxCollider tmpCol = gameObject.GetComponent<BoxCollider>();
        if(tmpCol == null) {
            tmpCol = gameObject.AddComponent<BoxCollider>();
        }

        tmpCol.size = Vector3.one;
        uiTexture.autoResizeBoxCollider = true;
    }

    public void deactiveBox() {
        BoxCollider tmpCol = gameObject.GetComponent<BoxCollider>();
        if(tmpCol != null) {
            UIWrapperHelper.instance.destroy(tmpCol, false, true);
            tmpCol = null;
        }
    }

    public void setRenderMaterial(Material mat) {
        renderMaterial = mat;

        uiTexture.shader = renderMaterial.shader;
    }

    /// <summary>
    /// Passing the same texture again returns early, so new vw/vh values apply only with a
    /// different texture. renderResult is reallocated only when its size differs from the new
    /// source. A vw or vh of 0 or less falls back to the snapshot size.
    /// </summary>
    public void setSnapshot(RenderTexture tex, int vw = 0, int vh = 0) {
        if(snapshot == tex) {
            return;
        }

        if(renderResult != null) {
            if(renderResult.width != tex.width || renderResult.height != tex.height) {
                RenderTexture.ReleaseTemporary(renderResult);
                renderResult = RenderTexture.GetTemporary(tex.width, tex.height, 0, tex.format);
            }
        } else {
            renderResult = RenderTexture.GetTemporary(tex.width, tex.height, 0, tex.format);
        }

        snapshot = tex;
        uiTexture.mainTexture = snapshot;
        uiTexture.width = vw <= 0 ? snapshot.width : vw;
        uiTexture.height = vh <= 0 ? snapshot.height : vh;
    }

    public void doRenderTexture() {
        if(uiTexture == null) {
            return;
        }

        if(snapshot == null) {
            return;
        }

        // The factor is 1 / 2^downsample; with downsample 1 and blurSize 3 the parameter is (1.5,
        // -1.5).
        m_tmpWidthMod = 1f / (1f * (1 << downsample));

        m_tmpBlurParameter.Set(blurSize * m_tmpWidthMod, -blurSize * m_tmpWidthMod, 0f, 0f);
        renderMaterial.SetVector("_Parameter", m_tmpBlurParameter);
        snapshot.filterMode = FilterMode.Bilinear;

        // Downsample
        m_tmpRenderWidth = uiTexture.width >> downsample;
        m_tmpRenderHeight = uiTexture.height >> downsample;

        // Working buffers use the displayed size shifted right by downsample, e.g. 1280 x 720 at
        // downsample 1 gives 640 x 360; pass 0 fills the first one from the snapshot.
        m_tmpRender = RenderTexture.GetTemporary(m_tmpRenderWidth, m_tmpRenderHeight, 0, snapshot.format);
        snapshot.filterMode = FilterMode.Bilinear;
        
        Graphics.Blit(snapshot, m_tmpRender, renderMaterial, 0);

        // StandardGauss uses passes 1 and 2 of renderMaterial, SgxGauss passes 3 and 4.
        m_tmpPassOffs = (blurType == BlurType.StandardGauss ? 0 : 2);
        m_tmpIterationOffs = 0f;

        for(int i = 0; i < blurIterations; i++) {
            // Each iteration widens the spread by its index: from a base of (1.5, -1.5), iteration
            // 1 sends (2.5, -2.5).
            m_tmpIterationOffs = (i * 1);
            m_tmpBlurParameter.Set(blurSize * m_tmpWidthMod + m_tmpIterationOffs, -blurSize * m_tmpWidthMod - m_tmpIterationOffs, 0f, 0f);
            renderMaterial.SetVector("_Parameter", m_tmpBlurParameter);

            // Vertical blur
            m_tmpIteraterRender = RenderTexture.GetTemporary(m_tmpRenderWidth, m_tmpRenderHeight, 0, snapshot.format);
            m_tmpIteraterRender.filterMode = FilterMode.Bilinear;
            Graphics.Blit(m_tmpRender, m_tmpIteraterRender, renderMaterial, 1 + m_tmpPassOffs);
            // Each blit writes into a fresh temporary and releases its source, so only one
            // temporary is held between steps.
            RenderTexture.ReleaseTemporary(m_tmpRender);
            m_tmpRender = m_tmpIteraterRender;
            m_tmpIteraterRender = RenderTexture.GetTemporary(m_tmpRenderWidth, m_tmpRenderHeight, 0, snapshot.format);
            m_tmpIteraterRender.filterMode = FilterMode.Bilinear;

            // Horizontal blur
            Graphics.Blit(m_tmpRender, m_tmpIteraterRender, renderMaterial, 2 + m_tmpPassOffs);
            RenderTexture.ReleaseTemporary(m_tmpRender);
            m_tmpRender = m_tmpIteraterRender;
        }

        // Copies the last temporary into the persistent renderResult, releases it and shows the
        // blurred image in place of the raw snapshot. renderResult has to exist, which setSnapshot
        // ensures.
        renderResult.DiscardContents();
        Graphics.Blit(m_tmpRender, renderResult);
        RenderTexture.ReleaseTemporary(m_tmpRender);

        uiTexture.mainTexture = renderResult;
    }
}
