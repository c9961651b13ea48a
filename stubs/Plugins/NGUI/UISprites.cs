// NGUI stand-in (UI plug-in replacement): UIBasicSprite, UISprite (a named sprite of a UIAtlas) and UITexture (a widget showing a Texture); they hold what is set, nothing is drawn.
using UnityEngine;

/// <summary>
/// Sprite settings are kept in serialized fields, and setters flag a change only when the value
/// differs. UISprite looks up its atlas entry by name when it is first needed and caches it until
/// the atlas or name changes. Its material, mainTexture and border setters ignore the value, so
/// these always come from the atlas.
/// </summary>
public abstract class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
        Advanced,
        Scroll,
        Puzzle,
        Label,
    }

    public enum FillDirection
    {
        Horizontal,
        Vertical,
        Radial90,
        Radial180,
        Radial360,
    }

    public enum Flip
    {
        Nothing,
        Horizontally,
        Vertically,
        Both,
    }

    [HideInInspector][SerializeField] protected Type mType = Type.Simple;
    [HideInInspector][SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
    [Range(0f, 1f)]
    [HideInInspector][SerializeField] protected float mFillAmount = 1.0f;
    [HideInInspector][SerializeField] protected bool mInvert = false;
    [HideInInspector][SerializeField] protected Flip mFlip = Flip.Nothing;
    [HideInInspector][SerializeField] protected Vector2 mScrollPercent = Vector2.zero;

    /// <summary>Gap in pixels between the tiles of a Tiled sprite.</summary>
    [HideInInspector] public float tileGap = 0f;

    /// <summary>Whether a sliced sprite keeps its borders' total as its minimum size (false lets it shrink below).</summary>
    [HideInInspector] public bool allowSlicedMinWidth = true;


    public virtual Type type
    {
        get { return mType; }
        set
        {
            if (mType != value)
            {
                mType = value;
                MarkAsChanged();
            }
        }
    }

    public Flip flip
    {
        get { return mFlip; }
        set
        {
            if (mFlip != value)
            {
                mFlip = value;
                MarkAsChanged();
            }
        }
    }

    public FillDirection fillDirection
    {
        get { return mFillDirection; }
        set
        {
            if (mFillDirection != value)
            {
                mFillDirection = value;
                mChanged = true;
            }
        }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mFillAmount != val)
            {
                mFillAmount = val;
                mChanged = true;
            }
        }
    }

    public bool invert
    {
        get { return mInvert; }
        set
        {
            if (mInvert != value)
            {
                mInvert = value;
                mChanged = true;
            }
        }
    }

    /// <summary>Offset of the texture inside a Scroll sprite, 0..1 on each axis.</summary>
    public Vector2 scrollPercent
    {
        get { return mScrollPercent; }
        set
        {
            if (mScrollPercent != value)
            {
                mScrollPercent = value;
                mChanged = true;
            }
        }
    }

    public bool hasBorder
    {
        get
        {
            Vector4 br = border;
            return (br.x != 0f || br.y != 0f || br.z != 0f || br.w != 0f);
        }
    }

    public virtual bool premultipliedAlpha { get { return false; } }

    public virtual float pixelSize { get { return 1f; } }

    public override int minWidth { get { return SlicedMinSize(base.minWidth, true); } }

    public override int minHeight { get { return SlicedMinSize(base.minHeight, false); } }

    /// <summary>A sliced sprite is at least its borders' total on the axis (made even), else the widget's own minimum.</summary>
    int SlicedMinSize(int widgetMin, bool horizontal)
    {
        if (allowSlicedMinWidth && (type == Type.Sliced || type == Type.Advanced))
        {
            Vector4 b = border * pixelSize;
            int min = Mathf.RoundToInt(horizontal ? b.x + b.z : b.y + b.w);
            return Mathf.Max(widgetMin, ((min & 1) == 1) ? min + 1 : min);
        }
        return widgetMin;
    }
}

public class UISprite : UIBasicSprite
{
    [HideInInspector][SerializeField] UIAtlas mAtlas;
    [HideInInspector][SerializeField] string mSpriteName;

    /// <summary>Extra padding (pixels) around each piece of a Puzzle sprite.</summary>
    [HideInInspector] public int halfPadding = 0;

    [System.NonSerialized] protected UISpriteData mSprite;
    [System.NonSerialized] bool mSpriteSet = false;

    public override Material material
    {
        get { return (mAtlas != null) ? mAtlas.spriteMaterial : null; }
        set { }
    }

    public override Texture mainTexture
    {
        get
        {
            Material mat = material;
            return (mat != null) ? mat.mainTexture : (mAtlas != null ? mAtlas.texture : null);
        }
        set { }
    }

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set
        {
            if (mAtlas != value)
            {
                mAtlas = value;
                mSpriteSet = false;
                mSprite = null;

                if (string.IsNullOrEmpty(mSpriteName))
                {
                    if (mAtlas != null && mAtlas.spriteList.Count > 0)
                    {
                        SetAtlasSprite(mAtlas.spriteList[0]);
                        mSpriteName = mSprite.name;
                    }
                }

                if (!string.IsNullOrEmpty(mSpriteName))
                {
                    string sprite = mSpriteName;
                    mSpriteName = "";
                    spriteName = sprite;
                    MarkAsChanged();
                }
            }
        }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set
        {
            if (string.IsNullOrEmpty(value))
            {
                if (string.IsNullOrEmpty(mSpriteName)) return;
                mSpriteName = "";
                mSprite = null;
                mChanged = true;
                mSpriteSet = false;
            }
            else if (mSpriteName != value)
            {
                mSpriteName = value;
                mSprite = null;
                mChanged = true;
                mSpriteSet = false;
            }
        }
    }

    public bool isValid { get { return GetAtlasSprite() != null; } }

    public override Vector4 border
    {
        get
        {
            UISpriteData sp = GetAtlasSprite();
            if (sp == null) return base.border;
            return new Vector4(sp.borderLeft, sp.borderBottom, sp.borderRight, sp.borderTop);
        }
        set { }
    }

    public override float pixelSize { get { return mAtlas != null ? mAtlas.pixelSize : 1f; } }

    public override bool premultipliedAlpha { get { return (mAtlas != null) && mAtlas.premultipliedAlpha; } }

    /// <summary>The atlas entry named by spriteName (null if the atlas lacks it).</summary>
    public UISpriteData GetAtlasSprite()
    {
        if (!mSpriteSet) mSprite = null;

        if (mSprite == null && mAtlas != null)
        {
            if (!string.IsNullOrEmpty(mSpriteName))
            {
                UISpriteData sp = mAtlas.GetSprite(mSpriteName);
                if (sp == null) return null;
                SetAtlasSprite(sp);
            }
        }
        return mSprite;
    }

    protected void SetAtlasSprite(UISpriteData sp)
    {
        mChanged = true;
        mSpriteSet = true;

        if (sp != null)
        {
            mSprite = sp;
            mSpriteName = mSprite.name;
        }
        else
        {
            mSpriteName = (mSprite != null) ? mSprite.name : "";
            mSprite = sp;
        }
    }

    /// <summary>Sizes the widget to the sprite's own pixel size (Simple and Filled sprites).</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        UIBasicSprite.Type t = type;
        if (t == Type.Simple || t == Type.Filled || t == Type.Scroll || !hasBorder)
        {
            UISpriteData sp = GetAtlasSprite();
            if (sp != null)
            {
                int x = Mathf.RoundToInt(pixelSize * (sp.width + sp.paddingLeft + sp.paddingRight));
                int y = Mathf.RoundToInt(pixelSize * (sp.height + sp.paddingTop + sp.paddingBottom));
                if ((x & 1) == 1) ++x;
                if ((y & 1) == 1) ++y;
                width = x;
                height = y;
            }
        }
    }
}

public class UITexture : UIBasicSprite
{
    [HideInInspector][SerializeField] Texture mTexture;
    [HideInInspector][SerializeField] Material mMaterial;
    [HideInInspector][SerializeField] Shader mShaderField;
    [HideInInspector][SerializeField] Vector4 mBorder = Vector4.zero;

    public override Texture mainTexture
    {
        get
        {
            if (mTexture != null) return mTexture;
            if (mMaterial != null) return mMaterial.mainTexture;
            return null;
        }
        set
        {
            if (mTexture != value)
            {
                mTexture = value;
                MarkAsChanged();
            }
        }
    }

    public override Material material
    {
        get { return mMaterial; }
        set
        {
            if (mMaterial != value)
            {
                mMaterial = value;
                MarkAsChanged();
            }
        }
    }

    public override Shader shader
    {
        get
        {
            if (mMaterial != null) return mMaterial.shader;
            return mShaderField;
        }
        set
        {
            if (mShaderField != value)
            {
                mShaderField = value;
                MarkAsChanged();
            }
        }
    }

    public override Vector4 border
    {
        get { return mBorder; }
        set
        {
            if (mBorder != value)
            {
                mBorder = value;
                MarkAsChanged();
            }
        }
    }

    /// <summary>Sizes the widget to the texture's pixel size.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Texture tex = mainTexture;
        if (tex == null) return;
        if (type == Type.Simple || type == Type.Filled || !hasBorder)
        {
            int w = tex.width;
            int h = tex.height;
            if ((w & 1) == 1) ++w;
            if ((h & 1) == 1) ++h;
            width = w;
            height = h;
        }
    }
}
