/*
 * Wraps a UITexture on the same game object, adding one if absent, and routes the wrapper's size,
 * pivot, depth and alpha to it. Width and height read and write the texture directly.
 */
using UnityEngine;

public class UITextureWrapper : UIParamWrapper {

	private UITexture m_texture = null;

	protected override void onInit ()
	{
		base.onInit ();
		if (m_texture == null) {
			m_texture = gameObject.GetComponent<UITexture>();
		}
		if (m_texture == null) {
			m_texture = gameObject.AddComponent<UITexture>();
		}
		m_uiPivot = m_texture.pivot;
		if (width > 0) {
			m_texture.width = width;
		}
		if (height > 0) {
			m_texture.height = height;
		}
	}

	public UITexture uiTexture{
		get{
			return m_texture;
		}
	}

	/// <summary>
	/// The texture receives m_uiPivot, which is read after the base setter has run.
	/// </summary>
	public override UIWidget.Pivot pivot {
		get {
			return base.pivot;
		}
		set {
			base.pivot = value;
			m_texture.pivot = m_uiPivot;
		}
	}

	public override int width {
		get {
			return m_texture.width;
		}
		set {
			m_texture.width = value;
		}
	}

	public override int height {
		get {
			return m_texture.height;
		}
		set {
			m_texture.height = value;
		}
	}

	/// <summary>
	/// A non-null texture resizes the widget to the texture's pixel size, while null only clears
	/// the image. Depth is set to globalDepth on every call.
	/// </summary>
	public void setTexture( Texture texture ){
		m_texture.mainTexture = texture;
		if( texture != null ){
			if( m_texture.width != texture.width ){
				m_texture.width = texture.width;
			}
			if( m_texture.height != texture.height ){
				m_texture.height = texture.height;
			}
		}
		m_texture.depth = globalDepth;
	}

	public void clearTexture(){
		m_texture.mainTexture = null;
	}
	
	protected override void onAlphaChange (float value){
		base.onAlphaChange (value);
		m_texture.alpha = value;
	}
	
	protected override void onDepthChange (int value){
		base.onDepthChange (value);
		m_texture.depth = globalDepth;
	}

	/// <summary>
	/// After disposal m_texture is null, so the accessors here must not be called again.
	/// </summary>
	protected override void onDispose( bool destroy ){
		base.onDispose (destroy);
		m_texture = null;
	}
}
