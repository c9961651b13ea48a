/*
 * Turns one sprite from a UI atlas into mesh data, either as a single quad or, when slicing is on,
 * as a nine-cell grid whose borders keep their pixel size while the centre stretches. Most
 * property setters store their value and call tryUpdateTexture. The drawing path runs through
 * drawTextureInner into drawSprite, which refreshes the pixel and world sizes and then fills the
 * vertex, uv, colour and index lists through drawSpriteInner or drawSliceSpriteInner. Pixels
 * convert to world units as pixels × SizePercent × m_scale, and getPixelWidth/Height reverse that.
 * updateVertices rewrites the cached four-vertex array for a pivot and can resize a box or sphere
 * collider to match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class MeshUIWrapper : MeshUIWrapperBase
{
	/// <summary>
	/// Pixel size of the drawn sprite. With slicing off, drawSprite overwrites it with the sprite's
	/// own size, so it only acts as a free setting when m_enableSlice is true.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	private UIAtlas m_atlas = null;
	[HideInInspector]
	[SerializeField]
	private int m_width = 0;
	[HideInInspector]
	[SerializeField]
	private int m_height = 0;
	/// <summary>
	/// World-unit size derived from the pixel size; every successful drawSprite call rewrites it.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	private float m_realWidth = 0;
	[HideInInspector]
	[SerializeField]
	private float m_realHeight = 0;
	[HideInInspector]
	[SerializeField]
	private bool m_enableSlice = false;
	/// <summary>
	/// Nine-slice border thicknesses in sprite pixels. For uvs they become fractions of the
	/// sprite's width or height, and for vertices they become world units.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	private int m_sliceLeft = 0;
	[HideInInspector]
	[SerializeField]
	private int m_sliceRight = 0;
	[HideInInspector]
	[SerializeField]
	private int m_sliceTop = 0;
	[HideInInspector]
	[SerializeField]
	private int m_sliceBottom = 0;
	[HideInInspector]
	[SerializeField]
	private string m_spriteName = string.Empty;
	//scale
	[SerializeField]
	[HideInInspector]
	private float m_scale = 1f;
	/// <summary>
	/// When true, updateVertices resizes an attached BoxCollider or SphereCollider to the drawn
	/// size.
	/// </summary>
	[SerializeField]
	[HideInInspector]
	private bool m_autoAdjustCollider = true;
	
	protected override void Awake()
	{
		base.Awake();
	}

	protected override string namePrefix
	{
		get
		{
			return "UIMesh";
		}
	}

	protected override void initMesh()
	{
		base.initMesh();
		// Unit quad centred on the origin, with corners in the order top-left, top-right,
		// bottom-right, bottom-left. The uvs and colours follow the same order, and updateVertices
		// later overwrites these four entries in place.
		m_vertArr = new Vector3[4];
		m_vertArr[0] = new Vector3(-0.5f, 0.5f, 0);
		m_vertArr[1] = new Vector3(0.5f, 0.5f, 0);
		m_vertArr[2] = new Vector3(0.5f, -0.5f, 0);
		m_vertArr[3] = new Vector3(-0.5f, -0.5f, 0);
		m_uvArr = new Vector2[4];
		m_uvArr[0] = new Vector2(0f, 1f);
		m_uvArr[1] = new Vector2(1f, 1f);
		m_uvArr[2] = new Vector2(1f, 0f);
		m_uvArr[3] = new Vector2(0f, 0f);
		// Two triangles share the diagonal from corner 0 to corner 2 and together cover the quad.
		m_indexArr = new int[] { 0, 1, 2, 0, 3, 2 };
		m_colArr = new Color[4];
		m_colArr[0] = Color.white;
		m_colArr[1] = Color.white;
		m_colArr[2] = Color.white;
		m_colArr[3] = Color.white;
		m_mesh.vertices = m_vertArr;
		m_mesh.uv = m_uvArr;
		m_mesh.triangles = m_indexArr;
		m_mesh.colors = m_colArr;
	}

	public UIAtlas atlas
	{
		get
		{
			return m_atlas;
		}

		set
		{
			// Assigning the same atlas again skips both the material refresh and the redraw.
			if (m_atlas == value)
			{
				return;
			}
			
			m_atlas = value;
			updateMainMaterial();
			tryUpdateTexture();
		}
	}

	public string spriteName
	{
		get
		{
			return m_spriteName;
		}

		set
		{
			if (m_spriteName == value)
			{
				return;
			}
			
			m_spriteName = value;
			tryUpdateTexture();
		}
	}

	public bool autoAdjustCollider
	{
		get
		{
			return m_autoAdjustCollider;
		}
		set
		{
			if (m_autoAdjustCollider == value)
			{
				return;
			}
			m_autoAdjustCollider = value;
		}
	}

	public int width
	{
		get
		{
			return m_width;
		}
		set
		{
			// This assignment is dropped while slicing is off, because an unsliced draw resets the
			// width to the sprite's size anyway. There is no equality check, so every accepted
			// assignment triggers a redraw.
			if (!m_enableSlice)
			{
				return;
			}
			m_width = value;
			tryUpdateTexture();
		}
	}

	public int height
	{
		get
		{
			return m_height;
		}
		set
		{
			if (!m_enableSlice)
			{
				return;
			}
			m_height = value;
			tryUpdateTexture();
		}
	}

	public float realWidth
	{
		get
		{
			return m_realWidth;
		}
		set
		{
			if (m_realWidth == value)
			{
				return;
			}
			m_realWidth = value;
			// The world size is converted to whole pixels through the width setter, and the int
			// cast truncates. With slicing off, m_realWidth changes but m_width does not, and the
			// next draw resets m_realWidth from the sprite.
			width = getPixelWidth(value);
		}
	}
	
	public float realHeight
	{
		get
		{
			return m_realHeight;
		}
		set
		{
			if (m_realHeight == value)
			{
				return;
			}
			m_realHeight = value;
			height = getPixelHeight(value);
		}
	}

	public float scale
	{
		get
		{
			return m_scale;
		}
		set
		{
			if (m_scale == value)
			{
				return;
			}
			m_scale = value;
			tryUpdateTexture();
		}
	}

	public bool enableSlice
	{
		get
		{
			return m_enableSlice;
		}
		set
		{
			if (m_enableSlice == value)
			{
				return;
			}
			m_enableSlice = value;
			tryUpdateTexture();
		}
	}

	public int sliceLeft
	{
		get
		{
			return m_sliceLeft;
		}
		set
		{
			if (m_sliceLeft == value)
			{
				return;
			}
			// The border is stored even while slicing is off, so it takes effect once enableSlice
			// becomes true. Only the redraw is skipped until then.
			m_sliceLeft = value;
			if (!m_enableSlice)
			{
				return;
			}
			tryUpdateTexture();
		}
	}

	public int sliceRight
	{
		get
		{
			return m_sliceRight;
		}
		set
		{
			if (m_sliceRight == value)
			{
				return;
			}
			m_sliceRight = value;
			if (!m_enableSlice)
			{
				return;
			}
			tryUpdateTexture();
		}
	}

	public int sliceTop
	{
		get
		{
			return m_sliceTop;
		}
		set
		{
			if (m_sliceTop == value)
			{
				return;
			}
			m_sliceTop = value;
			if (!m_enableSlice)
			{
				return;
			}
			tryUpdateTexture();
		}
	}

	public int sliceBottom
	{
		get
		{
			return m_sliceBottom;
		}
		set
		{
			if (m_sliceBottom == value)
			{
				return;
			}
			m_sliceBottom = value;
			if (!m_enableSlice)
			{
				return;
			}
			tryUpdateTexture();
		}
	}

	protected override bool isRenderAvailable() 
    {
		// Passes with any atlas and a non-empty name, even if the atlas has no sprite of that
		// name; drawSprite is where that lookup fails.
		return m_atlas != null && !string.IsNullOrEmpty(m_spriteName);
	}

	public override Texture getMainTexture()
	{
		// Each texture, type and material getter prefers the atlas and falls back to the base
		// class when no atlas is set.
		if (m_atlas != null)
		{
			return m_atlas.texture;
		}

		return base.getMainTexture();
	}

    public override Texture getAlphaTexture()
    {
		if (m_atlas != null)
		{
			return m_atlas.alphaTexture;
		}

		return base.getAlphaTexture();
    }

    public override UIAtlas.TextureType getTextureType()
    {
		if (m_atlas != null)
		{
			return m_atlas.textureType;
		}
		
		return base.getTextureType();
	}
	public override Material getOriginalMaterial()
	{
		if (m_atlas != null)
		{
			return m_atlas.spriteMaterial;
		}

		return base.getOriginalMaterial();
	}

	/// <summary>
	/// Unlike the spriteName setter, this always assigns the name and lets the caller choose
	/// between updateTextureAtOnce and updateTexture. Without an atlas or a name it calls
	/// clearTexture instead.
	/// </summary>
	public void updateTextureWith(string sprite, bool immediately)
	{
		if (isDisposed())
		{
			return;
		}

		// With no mesh yet, the method returns before storing the name, so the old sprite name is
		// kept.
		if (m_mesh == null)
		{
			return;
		}

		// The new sprite name is stored first, so the check uses it rather than the old one.
		m_spriteName = sprite;
		if (isRenderAvailable())
		{
			if (immediately)
			{
				updateTextureAtOnce();
			}
			else
			{
				updateTexture();
			}
		}
		else
		{
			clearTexture();
		}
	}

	protected override bool drawTextureInner(List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices)
	{
		return drawSprite(verts, uvs, cols, indices);
	}

	/// <summary>
	/// Returns false without touching the lists when the atlas, its texture, the sprite name,
	/// visibility, a non-zero scale or the atlas entry is missing.
	/// </summary>
	protected bool drawSprite(List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices)
	{
		if (m_atlas == null)
		{
			return false;
		}

		var mainTex = m_atlas.texture;
		if (mainTex == null)
		{
			return false;
		}

		if (String.IsNullOrEmpty(spriteName))
		{
			return false;
		}

		if (visible == false)
		{
			return false;
		}

		if (scale == 0.0f)
		{
			return false;
		}

		var sptData = m_atlas.GetSprite(spriteName);
		if (sptData == null)
		{
			return false;
		}

		// Unsliced: the sprite's own pixel size wins, replacing any width or height set earlier.
		if (m_enableSlice == false)
		{
			//no slice
			m_width = sptData.width;
			m_height = sptData.height;
			m_realWidth = getVerticesWidth(sptData);
			m_realHeight = getVerticesHeight(sptData);
			drawSpriteInner(m_atlas, sptData, verts, uvs, cols, indices);
		}
		else
		{
			//slice 
			if (m_width <= 0)
			{
				m_width = sptData.width;
			}
			if (m_height <= 0)
			{
				m_height = sptData.height;
			}
			m_realWidth = getVerticesWidth(m_width);
			m_realHeight = getVerticesHeight(m_height);
			drawSliceSpriteInner(m_atlas, sptData, verts, uvs, cols, indices);
		}
		return true;
	}

	protected virtual void drawSliceSpriteInner(UIAtlas atlas, UISpriteData sptData, List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices)
	{
		// Atlas y counts down from the top row of pixels, while uv v counts up. The top v is
		// therefore 1 - y/ah and the bottom v is (ah - y - height)/ah. Example: an atlas 256 high
		// with a sprite at y 32, height 64 gives top 0.875 and bottom 0.625.
		float aw = atlas.texture.width;
		float ah = atlas.texture.height;
		Vector2 pos_tl = Vector2.zero;
		Vector2 pos_tr = Vector2.zero;
		Vector2 pos_bl = Vector2.zero;
		Vector2 pos_br = Vector2.zero;
		pos_tl.x = sptData.x / aw;
		pos_tl.y = 1f - sptData.y / ah;

		pos_tr.x = pos_tl.x + sptData.width / aw;
		pos_tr.y = pos_tl.y;

		pos_br.x = pos_tr.x;
		pos_br.y = (ah - sptData.y - sptData.height) / ah;

		pos_bl.x = pos_tl.x;
		pos_bl.y = pos_br.y;

		// offx and offy stay zero, so the outer rectangle is placed by the pivot offset alone.
		var offx = 0f;
		var offy = 0f;

		var vw = m_realWidth;
		var vh = m_realHeight;

		// m_realWidth already includes m_scale through getVerticesWidth, so it is not scaled
		// again here. The unsliced path passes a unit scale to drawSpriteVertices.

		var pivot_offset = getSpritePivotOffset(pivot, vw, vh);
		var v_tl = Vector3.zero;
		var v_tr = Vector3.zero;
		var v_br = Vector3.zero;
		var v_bl = Vector3.zero;

		// Outer rectangle: its bottom-left corner sits at pivot_offset and it spans vw by vh.
		v_tl.x = 0f + pivot_offset.x;
		v_tl.y = 1f * vh + pivot_offset.y;
		v_tl.z = 0f;

		v_tr.x = 1f * vw + pivot_offset.x;
		v_tr.y = 1f * vh + pivot_offset.y;
		v_tr.z = 0f;

		v_br.x = 1f * vw + pivot_offset.x;
		v_br.y = 0f + pivot_offset.y;
		v_br.z = 0f;

		v_bl.x = 0f + pivot_offset.x;
		v_bl.y = 0f + pivot_offset.y;
		v_bl.z = 0f;

		v_tl.x = v_tl.x + offx;
		v_tr.x = v_tr.x + offx;
		v_br.x = v_br.x + offx;
		v_bl.x = v_bl.x + offx;

		v_tl.y = v_tl.y - offy;
		v_tr.y = v_tr.y - offy;
		v_br.y = v_br.y - offy;
		v_bl.y = v_bl.y - offy;

		// Uv borders scale with the sprite's uv rectangle, while vertex borders come straight from
		// border pixels. Example: a 32-pixel sprite with left border 8 takes a quarter of the
		// sprite's uv width, but its vertex width is 8·SizePercent·m_scale whatever m_width is.
		// Only the centre column and row stretch.
		float sliceLeft = (float)m_sliceLeft / (float)sptData.width;
		float sliceRight = (float)m_sliceRight / (float)sptData.width;
		float sliceTop = (float)m_sliceTop / (float)sptData.height;
		float sliceBottom = (float)m_sliceBottom / (float)sptData.height;

		var vw_left = getVerticesWidth(m_sliceLeft);
		var vw_right = getVerticesWidth(m_sliceRight);
		var vh_top = getVerticesHeight(m_sliceTop);
		var vh_bottom = getVerticesHeight(m_sliceBottom);

		var uw_left = sliceLeft * (pos_tr.x - pos_tl.x);
		var uw_right = sliceRight * (pos_tr.x - pos_tl.x);
		var uh_top = sliceTop * (pos_tl.y - pos_bl.y);
		var uh_bottom = sliceBottom * (pos_tl.y - pos_bl.y);
		
		Vector2 vert_x = Vector2.zero;
		Vector2 vert_y = Vector2.zero;
		Vector2 uv_x = Vector2.zero;
		Vector2 uv_y = Vector2.zero;
		var index = 0;
		// Cells are numbered row by row from the top-left: 0–2 top, 3–5 middle, 6–8 bottom. Cells
		// 0, 3 and 6 are the left border, cells 2, 5 and 8 the right border, and cells 1, 4 and 7
		// the stretched centre column.
		for (int i = 0; i < 9; ++i)
		{
			switch (i)
			{
				case 0:
				case 3:
				case 6:
					vert_x.x = v_tl.x;
					vert_x.y = v_tl.x + vw_left;
					uv_x.x = pos_tl.x;
					uv_x.y = pos_tl.x + uw_left;
					break;
				case 2:
				case 5:
				case 8:
					vert_x.x = v_tr.x - vw_right;
					vert_x.y = v_tr.x;
					uv_x.x = pos_tr.x - uw_right;
					uv_x.y = pos_tr.x;
					break;
				default:
					vert_x.x = v_tl.x + vw_left;
					vert_x.y = v_tr.x - vw_right;
					uv_x.x = pos_tl.x + uw_left;
					uv_x.y = pos_tr.x - uw_right;
					break;
			}

			if (i == 0 || i == 1 || i == 2)
			{
				// For each row, vert_y.x and uv_y.x hold the lower edge and vert_y.y and uv_y.y
				// the upper edge.
				vert_y.x = v_tl.y - vh_top;
				vert_y.y = v_tl.y;
				uv_y.x = pos_tl.y - uh_top;
				uv_y.y = pos_tl.y;
			}
			else if (i == 6 || i == 7 || i == 8)
			{
				vert_y.x = v_br.y;
				vert_y.y = v_br.y + vh_bottom;
				uv_y.x = pos_bl.y;
				uv_y.y = pos_bl.y + uh_bottom;

			}
			else
			{
				vert_y.x = v_tl.y - vh_top;
				vert_y.y = v_br.y + vh_bottom;
				uv_y.x = pos_tl.y - uh_top;
				uv_y.y = pos_bl.y + uh_bottom;
			}
			//v

			verts.Add(new Vector3(vert_x.x, vert_y.y, 0));
			verts.Add(new Vector3(vert_x.y, vert_y.y, 0));
			verts.Add(new Vector3(vert_x.y, vert_y.x, 0));
			verts.Add(new Vector3(vert_x.x, vert_y.x, 0));

			//uv
			uvs.Add((Vector2)new Vector3(uv_x.x, uv_y.y, 0));
			uvs.Add((Vector2)new Vector3(uv_x.y, uv_y.y, 0));
			uvs.Add((Vector2)new Vector3(uv_x.y, uv_y.x, 0));
		    uvs.Add((Vector2)new Vector3(uv_x.x, uv_y.x, 0));
			
			//颜色
			if (alpha >= 1f)
			{
                cols.Add(color);
                cols.Add(color);
                cols.Add(color);
                cols.Add(color);
			}
			else
			{
				var col = color;
				col.a = alpha;
				cols.Add(col);
				cols.Add(col);
				cols.Add(col);
				cols.Add(col);
			}

			//索引
			indices.Add(index);
			indices.Add(index + 1);
			indices.Add(index + 2);
			indices.Add(index + 2);
			indices.Add(index + 3);
			indices.Add(index);
			index += 4;
		}
	}

	protected virtual void drawSpriteInner(UIAtlas atlas, UISpriteData sptData, List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices)
	{
		// Same uv rectangle as the sliced path, applied to a single quad.
		float aw = atlas.texture.width;
		float ah = atlas.texture.height;
		Vector2 pos_tl = Vector2.zero;
		Vector2 pos_tr = Vector2.zero;
		Vector2 pos_bl = Vector2.zero;
		Vector2 pos_br = Vector2.zero;
		pos_tl.x = sptData.x / aw;
		pos_tl.y = 1f - sptData.y / ah;

		pos_tr.x = pos_tl.x + sptData.width / aw;
		pos_tr.y = pos_tl.y;

		pos_br.x = pos_tr.x;
		pos_br.y = (ah - sptData.y - sptData.height) / ah;

		pos_bl.x = pos_tl.x;
		pos_bl.y = pos_br.y;

		// m_realWidth and m_realHeight already include m_scale, so a unit scale vector is passed
		// to avoid scaling twice.
		drawSpriteVertices(pivot, 0f, 0f, m_realWidth, m_realHeight, Vector3.one, verts);

		//color
		if (alpha >= 1f)
		{
			cols.Add(color);
			cols.Add(color);
			cols.Add(color);
			cols.Add(color);
		}
		else
		{
			var col = color;
			col.a = alpha;
			cols.Add(col);
			cols.Add(col);
			cols.Add(col);
			cols.Add(col);
		}

		//uv
		uvs.Add(pos_tl);
		uvs.Add(pos_tr);
		uvs.Add(pos_br);
		uvs.Add(pos_bl);

		//indices
		indices.Add(0);
		indices.Add(1);
		indices.Add(2);
		indices.Add(2);
		indices.Add(3);
		indices.Add(0);
	}

	/// <summary>
	/// Scales the size, offsets the rectangle so the pivot lands on the origin, then shifts it by
	/// vx to the right and vy downward, since vy is subtracted.
	/// </summary>
	protected void drawSpriteVertices(UIWidget.Pivot pivot, float vx, float vy, float vw, float vh, Vector3 scale, List<Vector3> verts)
	{
		vw *= scale.x;
		vh *= scale.y;
		var pivot_offset = getSpritePivotOffset(pivot, vw, vh);
		var v_tl = Vector3.zero;
		var v_tr = Vector3.zero;
		var v_br = Vector3.zero;
		var v_bl = Vector3.zero;

		v_tl.x = 0f + pivot_offset.x;
		v_tl.y = 1f * vh + pivot_offset.y;
		v_tl.z = 0f;

		v_tr.x = 1f * vw + pivot_offset.x;
		v_tr.y = 1f * vh + pivot_offset.y;
		v_tr.z = 0f;

		v_br.x = 1f * vw + pivot_offset.x;
		v_br.y = 0f + pivot_offset.y;
		v_br.z = 0f;

		v_bl.x = 0f + pivot_offset.x;
		v_bl.y = 0f + pivot_offset.y;
		v_bl.z = 0f;

		v_tl.x = v_tl.x + vx;
		v_tr.x = v_tr.x + vx;
		v_br.x = v_br.x + vx;
		v_bl.x = v_bl.x + vx;

		v_tl.y = v_tl.y - vy;
		v_tr.y = v_tr.y - vy;
		v_br.y = v_br.y - vy;
		v_bl.y = v_bl.y - vy;

		verts.Add(v_tl);
		verts.Add(v_tr);
		verts.Add(v_br);
		verts.Add(v_bl);
	}

	/// <summary>
	/// Returns the bottom-left corner that puts the chosen pivot at the origin. For example, Center
	/// with size 2×1 gives (-1, -0.5), so the corners span x -1..1 and y -0.5..0.5. A pivot value
	/// not listed leaves (0, 0), the same as BottomLeft.
	/// </summary>
	protected Vector2 getSpritePivotOffset(UIWidget.Pivot pivot, float vw, float vh)
	{
		Vector2 vec = Vector2.zero;

		switch (pivot)
		{
			case UIWidget.Pivot.TopLeft:
				vec.x = 0;
				vec.y = -vh;
				break;
			case UIWidget.Pivot.Top:
				vec.x = -vw * 0.5f;
				vec.y = -vh;
				break;
			case UIWidget.Pivot.TopRight:
				vec.x = -vw;
				vec.y = -vh;
				break;
			case UIWidget.Pivot.Left:
				vec.x = 0;
				vec.y = -vh * 0.5f;
				break;
			case UIWidget.Pivot.Center:
				vec.x = -vw * 0.5f;
				vec.y = -vh * 0.5f;
				break;
			case UIWidget.Pivot.Right:
				vec.x = -vw;
				vec.y = -vh * 0.5f;
				break;
			case UIWidget.Pivot.BottomLeft:
				vec.x = 0f;
				vec.y = 0f;
				break;
			case UIWidget.Pivot.Bottom:
				vec.x = -vw * 0.5f;
				vec.y = 0;
				break;
			case UIWidget.Pivot.BottomRight:
				vec.x = -vw;
				vec.y = 0f;
				break;
		}

		return vec;
	}

	/// <summary>
	/// Pixels to world units; getPixelWidth below divides by the same factors and truncates to an
	/// int.
	/// </summary>
	protected float getVerticesWidth(int vw)
	{
		return vw * SizePercent * m_scale;
	}

	protected float getVerticesHeight(int vh)
	{
		return vh * SizePercent * m_scale;
	}

	protected int getPixelWidth(float vw)
	{
		return (int)(vw / m_scale / SizePercent);
	}

	protected int getPixelHeight(float vh)
	{
		return (int)(vh / m_scale / SizePercent);
	}

	protected float getVerticesWidth(UISpriteData sptData)
	{
		return (float)sptData.width * SizePercent * m_scale;
	}

	protected float getVerticesHeight(UISpriteData sptData)
	{
		return (float)sptData.height * SizePercent * m_scale;
	}

	protected void updateVertices()
	{
		updateVertices(pivot);
	}

	/// <summary>
	/// Takes the size from the atlas entry, overwriting m_realWidth and m_realHeight. It returns
	/// without changes when there is no atlas or no sprite of that name.
	/// </summary>
	protected void updateVertices(UIWidget.Pivot pivot)
	{
		if (m_atlas == null)
		{
			return;
		}

		var sptData = m_atlas.GetSprite(m_spriteName);
		if (sptData != null)
		{
			m_realWidth = getVerticesWidth(sptData);
			m_realHeight = getVerticesHeight(sptData);
			updateVertices(pivot, m_realWidth, m_realHeight);
		}
	}

	/// <summary>
	/// The vx and vy offsets equal getSpritePivotOffset's. cx and cy give the rectangle's centre
	/// relative to the pivot, as fractions of its size. For example, TopLeft gives (0.5, -0.5): the
	/// centre is half a width to the right and half a height down.
	/// </summary>
	protected void updateVertices(UIWidget.Pivot pivot, float vw, float vh)
	{
		float vx = 0f;
		float vy = 0f;
		float cx = 0f;
		float cy = 0f;
		switch (pivot)
		{
			case UIWidget.Pivot.TopLeft:
				vx = 0f;
				vy = -vh;
				cx = 0.5f;
				cy = -0.5f;
				break;
			case UIWidget.Pivot.Top:
				vx = -vw * 0.5f;
				vy = -vh;
				cx = 0f;
				cy = -0.5f;
				break;
			case UIWidget.Pivot.TopRight:
				vx = -vw;
				vy = -vh;
				cx = -0.5f;
				cy = -0.5f;
				break;
			case UIWidget.Pivot.Left:
				vx = 0f;
				vy = -vh * 0.5f;
				cx = 0.5f;
				cy = 0f;
				break;
			case UIWidget.Pivot.Center:
				vx = -vw * 0.5f;
				vy = -vh * 0.5f;
				cx = 0f;
				cy = 0f;
				break;
			case UIWidget.Pivot.Right:
				vx = -vw;
				vy = -vh * 0.5f;
				cx = -0.5f;
				cy = 0f;
				break;
			case UIWidget.Pivot.BottomLeft:
				vx = 0f;
				vy = 0f;
				cx = 0.5f;
				cy = 0.5f;
				break;
			case UIWidget.Pivot.Bottom:
				vx = -vw * 0.5f;
				vy = 0f;
				cx = 0f;
				cy = 0.5f;
				break;
			case UIWidget.Pivot.BottomRight:
				vx = -vw;
				vy = 0f;
				cx = -0.5f;
				cy = 0.5f;
				break;
		}

		m_vertArr[0].x = 0f + vx;
		m_vertArr[0].y = 1f * vh + vy;
		m_vertArr[0].z = 0f;

		m_vertArr[1].x = 1f * vw + vx;
		m_vertArr[1].y = 1f * vh + vy;
		m_vertArr[1].z = 0f;

		m_vertArr[2].x = 1f * vw + vx;
		m_vertArr[2].y = 0f + vy;
		m_vertArr[2].z = 0f;

		m_vertArr[3].x = 0f + vx;
		m_vertArr[3].y = 0f + vy;
		m_vertArr[3].z = 0f;

		// Writes into the four-entry array created in initMesh, then assigns it back so the mesh
		// picks up the new positions.
		m_mesh.vertices = m_vertArr;

		if (m_autoAdjustCollider && collider != null)
		{
			if (collider is BoxCollider)
			{
				var bc = collider as BoxCollider;
				// The box uses m_realWidth and m_realHeight rather than the vw and vh arguments.
				// Its centre is the fractional offset times that size.
				bc.size = new Vector3(m_realWidth, m_realHeight, 0);
				bc.center = new Vector3(cx * m_realWidth, cy * m_realHeight, 0);
			}
			else if (collider is SphereCollider)
			{
				var sc = collider as SphereCollider;
				// The radius is half the larger side. On each axis where the pivot is off-centre,
				// the sphere centre moves by a full radius in that direction; otherwise it stays
				// at zero.
				sc.radius = Mathf.Max(m_realWidth, m_realHeight) * 0.5f;
				if (cx > 0)
				{
					cx = sc.radius;
				}
				else if (cx < 0)
				{
					cx = -sc.radius;
				}
				if (cy > 0)
				{
					cy = sc.radius;
				}
				else if (cy < 0)
				{
					cy = -sc.radius;
				}
				sc.center = new Vector3(cx, cy, 0);
			}
		}
	}

    protected override void onPivotChange(UIWidget.Pivot value)
    {
        base.onPivotChange(value);
		// A pivot change only repositions the cached quad and the collider, whereas colour and
		// alpha changes request a redraw.
		updateVertices(value);
    }

    protected override void onColorChange(Color value)
    {
        base.onColorChange(value);
		tryUpdateTexture();
    }

    protected override void onAlphaChange(float value)
    {
        base.onAlphaChange(value);
		tryUpdateTexture();
    }

    protected override void onDestroyTextureInner()
    {
        base.onDestroyTextureInner();
		// With the atlas and name cleared, isRenderAvailable returns false until both are set
		// again.
		m_atlas = null;
		m_spriteName = string.Empty;
    }
}
