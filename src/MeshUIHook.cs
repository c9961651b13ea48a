/*
 * Points a MeshUIWrapper at a sprite in an atlas that TrueUIControllerCenter loads asynchronously.
 * setHookData filters the URL and sprite name and starts a load. onUpdateAtlas then applies the
 * atlas, sprite, pivot and offset and sends startMotion to aniObject. destroy sends stopMotion and
 * drops both references.
 */
using UnityEngine;

public class MeshUIHook : MonoBehaviour
{
    public MeshUIWrapper wrapper;
    public MonoBehaviour aniObject;
    public UIWidget.Pivot wrapperPivot = UIWidget.Pivot.Center;
    public Vector3 wrapperOffset = Vector3.zero;
    private string m_prefabName = string.Empty;
    private string m_spriteName = string.Empty;
    private bool m_loading = false;

    protected void OnDestroy()
    {
        destroy();
    }

    public void destroy()
    {
        if (aniObject != null)
        {
            aniObject.gameObject.SendMessage("stopMotion", SendMessageOptions.DontRequireReceiver);
            aniObject = null;
        }
        wrapper = null;
        // The atlas is unloaded only while a load is still pending. Once onUpdateAtlas has run,
        // m_loading is false and nothing is unloaded here.
        if (m_loading && !string.IsNullOrEmpty(m_prefabName))
        {
            TrueUIControllerCenter.instance.unloadAtlas(m_prefabName);
        }
    }

    public void setHookData(string url, string spriteName, int pet_rank = 1)
    {
        url = TrueUIControllerCenter.instance.filterHookUrl(url, spriteName);
        spriteName = TrueUIControllerCenter.instance.filterHookSpriteName(url, spriteName, pet_rank);
        // The sprite name is filtered with the already filtered URL, and unchanged values return
        // without reloading.
        if (m_prefabName.Equals(url) && m_spriteName.Equals(spriteName))
        {
            return;
        }

        m_prefabName = url;
        m_spriteName = spriteName;
        m_loading = true;
        TrueUIControllerCenter.instance.loadAtlas(m_prefabName, onUpdateAtlas);
    }

    public void clearHookData(bool destroy = true)
    {
        // Emptying the stored names lets a later setHookData with the same values load again.
        m_prefabName = string.Empty;
        m_spriteName = string.Empty;
        this.wrapper.atlas = null;
        this.wrapper.spriteName = string.Empty;
    }

    protected void onUpdateAtlas(UIAtlas atlas)
    {
        m_loading = false;
        this.wrapper.atlas = atlas;
        this.wrapper.spriteName = m_spriteName;
        this.wrapper.pivot = wrapperPivot;
        this.wrapper.transform.localPosition = wrapperOffset;
        if (this.aniObject != null)
        {
            this.aniObject.gameObject.SendMessage("startMotion", SendMessageOptions.DontRequireReceiver);
        }
    }
}
