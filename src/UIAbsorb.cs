/*
 * Plays a timed shader effect over a snapshot texture drawn by a UIDrawingShaderWrapper. Awake
 * finds or adds that wrapper, takes its material and disables the component so Update does not
 * run. print sets up the material and restarts the timer, and play enables updating and plays the
 * sound. Each Update then advances the shader's _Percent until the time is used up, and complete
 * disables the component again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAbsorb : MonoBehaviour, IUIAnimationAssist
{
	public string audioId			= string.Empty;

	public UIShaderWrapper backTexture;
	public UIDrawingShaderWrapper uiTexture;

	public Shader renderShader;
	public Texture snapshot;

	public float absorbTimeTotal	= 0f;
	public float absorbAngle		= 0f;

	private Material m_material;

	private float m_animationTimeTotal	= 0f;
	private float m_animationTimeCount	= 0f;
	private float m_animationPercent	= 0f;

	// flags
	private bool m_playing		= false;
	private bool m_reverse		= false;
	private bool m_init			= false;

	private void Awake ()
	{
		if (uiTexture == null) {
			uiTexture = this.gameObject.GetComponent<UIDrawingShaderWrapper> ();
		}

		if (uiTexture == null) {
			uiTexture = this.gameObject.AddComponent<UIDrawingShaderWrapper> ();
		}

		// The material is cached once here; prepareAbsorb and updateAbsorb later change its
		// texture, shader and properties.
		m_material = uiTexture.getMaterial ();

		enabled = false;
	}

	public void clearRender () {
	}

	public void setSnapshot (RenderTexture tex, int vw, int vh)
	{
		if (snapshot != tex) {
			snapshot = tex;
		}

		uiTexture.transform.localScale = new Vector3 (vw, vh, 1.0f);
	}

	public void playAudio ()
	{
		if (!string.IsNullOrEmpty (audioId)) {
			TrueUIAudioControllerCenter.instance.playUISound (audioId, SoundTrack.PlayStyle.Replace, false, false);
		}
	}

	public void print() 
	{
		m_init = false;

		prepareAbsorb ();
	}

	public float play (bool reverse = false, bool forced = false)
	{
		// A repeat call in the same direction while playing is ignored and returns 0 unless
		// forced. The time counter is not reset here, so print must run first for a fresh run.
		if (!forced && m_playing && m_reverse == reverse) {
			return 0f;
		}

		m_playing = true;
		m_reverse = reverse;

		enabled = true;

		// v2.0.6 add audio-effect
		playAudio ();

		// aniTime
		return m_animationTimeTotal;
	}

	public void complete ()
	{
		enabled = false;
		m_playing = false;
	}

	public void close ()
	{
		complete ();
	}

	#region render-api 

	// v2.0.6 opti-rename
	protected void prepareAbsorb ()
	{
		if (uiTexture == null) {
			return;
		}

		if (snapshot == null) {
			return;
		}

		m_animationPercent = 0.0f;
		m_animationTimeCount = 0.0f;
		m_animationTimeTotal = absorbTimeTotal;

		m_material.mainTexture = snapshot;
		m_material.shader = renderShader;

		m_material.SetVector ("_CenterRadius", new Vector4(0.5f, 0.5f, 1f, 1f));
		m_material.SetFloat ("_Angle", absorbAngle);

		// set handlers
		uiTexture.setDrawingDelegate (onDrawingTexture);
		uiTexture.setVerticesDrawingDelegate (null);

		// draw the texture
		uiTexture.drawDefaultTexture ();
	}

	protected bool onDrawingTexture (List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices)
	{
		if (!m_init) {
			m_init = true;
		}

		return false;
	}

	protected void updateAbsorb (float deltaTime)
	{
		if (uiTexture == null) {
			return;
		}

		if (snapshot == null) {
			return;
		}

		if (!m_playing) {
			return;
		}

		// update the time
		m_animationTimeCount += deltaTime;

		// v2.1.6 /0
		if (m_animationTimeTotal <= 0f) {
			m_animationPercent = 0f;
		} else {
			m_animationPercent = m_animationTimeCount / m_animationTimeTotal;
		}

		// v2.1.6 complete bug
		if (m_animationPercent > 1.0f) {
			m_animationPercent = 1.0f;
		}

		// update the shader-percent
		m_material.SetFloat("_Percent", m_animationPercent);

		// check complete
		if (m_animationTimeCount >= m_animationTimeTotal) {
			complete ();
		}
	}

	private void Update ()
	{
		updateAbsorb (Time.deltaTime);
	}

	#endregion
}
