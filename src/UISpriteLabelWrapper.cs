/*
 * Draws a string as a row of atlas sprites, one per character, and looks each glyph up by the
 * prefix joined to that character. Setting text sizes the widget to one font-size cell per
 * character and stores the text as spriteName. OnFill then divides the drawing rectangle into
 * equal cells, and onFillChar emits one quad per cell.
 */
using UnityEngine;

public class UISpriteLabelWrapper : UISpriteWrapper {

	[HideInInspector][SerializeField] Vector2 m_fontSize = Vector2.zero;
	[HideInInspector][SerializeField] string m_prefix = string.Empty;
	[HideInInspector][SerializeField] string m_text = string.Empty;

	protected override void OnInit (){
		base.OnInit ();
		type = Type.Label;
	}

	public Vector2 fontSize {
		get{ return m_fontSize; }
		set{
			if( m_fontSize.Equals( value )){
				return;
			}
			m_fontSize = value;
			MarkAsChanged();
		}
	}

	public string prefix{
		get{ return m_prefix; }
		set{
			if( m_prefix.Equals( value )){
				return;
			}
			m_prefix = value;
			MarkAsChanged();
		}
	}

	public string text{
		get{ return m_text; }
		set{
			if( m_text.Equals( value )){
				return;
			}
			m_text = value;
			// Example: fontSize (20, 24) and text "123" give a widget of 60 by 24.
			width = m_text.Length * (int)m_fontSize.x;
			height = (int)m_fontSize.y;
			spriteName = m_text;
		}
	}

	public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		Texture tex = mainTexture;
		if( tex == null ){
			return;
		}

		if( string.IsNullOrEmpty( m_text ) || m_text.Length <= 0 ){
			return;
		}

		Vector4 v = drawingDimensions;
		Color32 c = drawingColor;

		float cellVX = (drawingDimensions.z - drawingDimensions.x) / m_text.Length;
		float cellVY = Mathf.Abs( drawingDimensions.y - drawingDimensions.w );

		// Four vertices, UVs and colours are reserved for each character before any of them is
		// added.
		int count = 4 * m_text.Length;
		verts.RequestMoreSpace (count);
		uvs.RequestMoreSpace (count);
		cols.RequestMoreSpace (count);

		for( int i = 0, imax = m_text.Length; i < imax; i ++ ){
			onFillChar( i, cellVX, cellVY, tex.width, tex.height, m_text[i].ToString(), drawingDimensions, drawingColor, verts, uvs, cols );
		}
	}

	/// <summary>
	/// v is a copy, so narrowing its x and z to this character's cell leaves the caller's rectangle
	/// unchanged for the next character.
	/// </summary>
	protected void onFillChar( int index, float cellVX, float cellVY, int texW, int texH, string ch, Vector4 v, Color32 c, BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols ){
		v.z = v.x + (index + 1) * cellVX;
		v.x = v.x + index * cellVX;

		UISpriteData sde = getCharSpriteData (ch);
		// A missing glyph still emits a full quad with zero UVs, so the vertex, UV and colour
		// lists stay the same length.
		if (sde == null) {
			verts.Add (new Vector3 (v.x, v.y));
			verts.Add (new Vector3 (v.x, v.w));
			verts.Add (new Vector3 (v.z, v.w));
			verts.Add (new Vector3 (v.z, v.y));
			uvs.Add (Vector2.zero);
			uvs.Add (Vector2.zero);
			uvs.Add (Vector2.zero);
			uvs.Add (Vector2.zero);
		} else {
			// A glyph narrower than the font size is centred by insetting each side by half the
			// gap, scaled to the cell; a wider glyph fills the cell. Example: fontSize.x 20, glyph
			// width 16 and cellVX 30 give dX = 4/20*0.5*30 = 3, so the quad covers 24 of the 30
			// units.
			float dX = m_fontSize.x - sde.width;
			if( dX < 0 ){
				dX = 0;
			}
			if( dX > 0 ){
				dX = dX / m_fontSize.x * 0.5f * cellVX;
			}
			float dY = m_fontSize.y - sde.height;
			if( dY < 0 ){
				dY = 0;
			}
			if( dY > 0 ){
				dY = dY / m_fontSize.y * 0.5f * cellVY;
			}

			verts.Add (new Vector3 (v.x + dX, v.y + dY));
			verts.Add (new Vector3 (v.x + dX, v.w - dY));
			verts.Add (new Vector3 (v.z - dX, v.w - dY));
			verts.Add (new Vector3 (v.z - dX, v.y + dY));

			Rect uv = new Rect( sde.x, sde.y, sde.width, sde.height );
			// The glyph's pixel rectangle in the atlas becomes normalised texture coordinates, and
			// the UVs are added in the same corner order as the vertices.
			uv = NGUIMath.ConvertToTexCoords( uv, texW, texH );
			Vector4 uvv = new Vector4(uv.xMin, uv.yMin, uv.xMax, uv.yMax);
			uvs.Add (new Vector2 (uvv.x, uvv.y));
			uvs.Add (new Vector2 (uvv.x, uvv.w));
			uvs.Add (new Vector2 (uvv.z, uvv.w));
			uvs.Add (new Vector2 (uvv.z, uvv.y));
		}

		cols.Add (c);
		cols.Add (c);
		cols.Add (c);
		cols.Add (c);
	}

	protected UISpriteData getCharSpriteData( string ch ){
		if (atlas == null) {
			return null;
		}

		string charName = StringUtils.combine (m_prefix, ch);
		UISpriteData sde = atlas.GetSprite (charName);

		return sde;
	}
}
