// NGUI stand-in (UI plug-in replacement): UIAtlas (a texture with its named sprites), UISpriteData (one sprite's rectangle, border and padding) and UIFont (a font asset, here the dynamic font it wraps).
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int x = 0;
    public int y = 0;
    public int width = 0;
    public int height = 0;

    public int borderLeft = 0;
    public int borderRight = 0;
    public int borderTop = 0;
    public int borderBottom = 0;

    public int paddingLeft = 0;
    public int paddingRight = 0;
    public int paddingTop = 0;
    public int paddingBottom = 0;

    public bool hasBorder { get { return (borderLeft | borderRight | borderTop | borderBottom) != 0; } }

    public void SetRect(int x, int y, int width, int height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

}

public class UIAtlas : MonoBehaviour
{
    /// <summary>How the atlas texture stores alpha: in the texture itself (RGBA) or in a separate alpha texture.</summary>
    public enum TextureType
    {
        RGBA,
        RGB_A,
    }

    [HideInInspector][SerializeField] Material material;
    [HideInInspector][SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
    [HideInInspector][SerializeField] float mPixelSize = 1f;
    [HideInInspector][SerializeField] UIAtlas mReplacement;
    [HideInInspector][SerializeField] Texture mAlphaTexture;
    [HideInInspector][SerializeField] TextureType mTextureType = TextureType.RGBA;

    Dictionary<string, int> mSpriteIndices = new Dictionary<string, int>();

    public Material spriteMaterial
    {
        get { return (mReplacement != null) ? mReplacement.spriteMaterial : material; }
        set
        {
            if (mReplacement != null) mReplacement.spriteMaterial = value;
            else material = value;
        }
    }

    /// <summary>
    /// Always false in this stub. NGUI works this out from the atlas material's shader, giving true
    /// for a premultiplied-alpha shader.
    /// </summary>
    public bool premultipliedAlpha { get { return false; } }

    public List<UISpriteData> spriteList
    {
        get { return (mReplacement != null) ? mReplacement.spriteList : mSprites; }
        set
        {
            if (mReplacement != null) mReplacement.spriteList = value;
            else
            {
                mSprites = value;
                MarkSpriteListAsChanged();
            }
        }
    }

    public Texture texture
    {
        get { return (mReplacement != null) ? mReplacement.texture : (material != null ? material.mainTexture : null); }
    }

    /// <summary>The separate alpha texture of an RGB_A atlas.</summary>
    public Texture alphaTexture
    {
        get { return (mReplacement != null) ? mReplacement.alphaTexture : mAlphaTexture; }
        set { mAlphaTexture = value; }
    }

    public TextureType textureType
    {
        get { return (mReplacement != null) ? mReplacement.textureType : mTextureType; }
        set { mTextureType = value; }
    }

    public float pixelSize
    {
        get { return (mReplacement != null) ? mReplacement.pixelSize : mPixelSize; }
        set
        {
            if (mReplacement != null) mReplacement.pixelSize = value;
            else mPixelSize = Mathf.Clamp(value, 0.25f, 4f);
        }
    }

    public UIAtlas replacement
    {
        get { return mReplacement; }
        set
        {
            UIAtlas rep = value;
            if (rep == this) rep = null;
            mReplacement = rep;
        }
    }

    public UISpriteData GetSprite(string name)
    {
        if (mReplacement != null) return mReplacement.GetSprite(name);
        if (string.IsNullOrEmpty(name)) return null;

        if (mSpriteIndices.Count == 0) MarkSpriteListAsChanged();

        int index;
        if (mSpriteIndices.TryGetValue(name, out index))
        {
            if (index > -1 && index < mSprites.Count && mSprites[index].name == name) return mSprites[index];
            MarkSpriteListAsChanged();
            return mSpriteIndices.TryGetValue(name, out index) ? mSprites[index] : null;
        }

        for (int i = 0, imax = mSprites.Count; i < imax; ++i)
        {
            UISpriteData s = mSprites[i];
            if (!string.IsNullOrEmpty(s.name) && name == s.name)
            {
                MarkSpriteListAsChanged();
                return s;
            }
        }
        return null;
    }

    public void MarkSpriteListAsChanged()
    {
        mSpriteIndices.Clear();
        for (int i = 0, imax = mSprites.Count; i < imax; ++i)
        {
            UISpriteData s = mSprites[i];
            if (s != null && s.name != null) mSpriteIndices[s.name] = i;
        }
    }

    public List<string> GetListOfSprites()
    {
        if (mReplacement != null) return mReplacement.GetListOfSprites();
        List<string> list = new List<string>();
        for (int i = 0, imax = mSprites.Count; i < imax; ++i)
        {
            UISpriteData s = mSprites[i];
            if (s != null && !string.IsNullOrEmpty(s.name)) list.Add(s.name);
        }
        return list;
    }

    /// <summary>
    /// Does nothing in this stub. NGUI's version refreshes the sprites and labels that use this
    /// atlas.
    /// </summary>
    public void MarkAsChanged() { }
}

public class UIFont : MonoBehaviour
{
    [HideInInspector][SerializeField] Material mMat;
    [HideInInspector][SerializeField] UIAtlas mAtlas;
    [HideInInspector][SerializeField] UIFont mReplacement;
    [HideInInspector][SerializeField] Font mDynamicFont;
    [HideInInspector][SerializeField] int mDynamicFontSize = 16;
    [HideInInspector][SerializeField] FontStyle mDynamicFontStyle = FontStyle.Normal;
    [HideInInspector][SerializeField] int mDefaultSize = 16;

    public UIAtlas atlas
    {
        get { return (mReplacement != null) ? mReplacement.atlas : mAtlas; }
        set { if (mReplacement != null) mReplacement.atlas = value; else mAtlas = value; }
    }

    public Material material
    {
        get
        {
            if (mReplacement != null) return mReplacement.material;
            if (mAtlas != null) return mAtlas.spriteMaterial;
            if (mMat != null) return mMat;
            if (mDynamicFont != null) return mDynamicFont.material;
            return null;
        }
        set { if (mReplacement != null) mReplacement.material = value; else mMat = value; }
    }

    public Texture texture
    {
        get
        {
            Material mat = material;
            return (mat != null) ? mat.mainTexture : null;
        }
    }

    public UIFont replacement
    {
        get { return mReplacement; }
        set
        {
            UIFont rep = value;
            if (rep == this) rep = null;
            mReplacement = rep;
        }
    }

    public bool isDynamic { get { return (mReplacement != null) ? mReplacement.isDynamic : (mDynamicFont != null); } }

    public Font dynamicFont
    {
        get { return (mReplacement != null) ? mReplacement.dynamicFont : mDynamicFont; }
        set { if (mReplacement != null) mReplacement.dynamicFont = value; else mDynamicFont = value; }
    }

    public FontStyle dynamicFontStyle
    {
        get { return (mReplacement != null) ? mReplacement.dynamicFontStyle : mDynamicFontStyle; }
        set { if (mReplacement != null) mReplacement.dynamicFontStyle = value; else mDynamicFontStyle = value; }
    }

    public int defaultSize
    {
        get
        {
            if (mReplacement != null) return mReplacement.defaultSize;
            if (isDynamic) return mDynamicFontSize;
            return mDefaultSize;
        }
        set { if (mReplacement != null) mReplacement.defaultSize = value; else mDefaultSize = value; }
    }

    public int dynamicFontSize
    {
        get { return (mReplacement != null) ? mReplacement.dynamicFontSize : mDynamicFontSize; }
        set { if (mReplacement != null) mReplacement.dynamicFontSize = value; else mDynamicFontSize = value; }
    }

    /// <summary>
    /// Does nothing in this stub. NGUI's version refreshes the labels that use this font.
    /// </summary>
    public void MarkAsChanged() { }
}
