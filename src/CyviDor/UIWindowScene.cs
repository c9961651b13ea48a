/*
 * MonoBehaviour that stores a snapshot of Unity's global RenderSettings (fog, ambient light, halo
 * and flare) for a UI window scene. applyFromCurrentRenderSettings copies the current global
 * values in and turns on replaceRenderSettings. applyRenderSettings writes them back, but only
 * while that flag is set. Awake and OnDestroy forward to overridable hooks, and OnDestroy calls
 * dispose(false).
 */
using UnityEngine;

namespace CyviDor
{
	public class UIWindowScene : MonoBehaviour, IDispose
	{
		/// <summary>
		/// Gate for applyRenderSettings; it defaults to false, so an untouched component leaves
		/// global settings alone.
		/// </summary>
		[HideInInspector]
		public bool replaceRenderSettings;

		/// <summary>
		/// These public fields stay serialized though hidden in the Inspector, so a snapshot taken
		/// in the editor is saved with the object.
		/// </summary>
		[HideInInspector]
		public bool fog;
		[HideInInspector]
		public Color fogColor;
		[HideInInspector]
		public FogMode fogMode;
		[HideInInspector]
		public float fogDensity;
		[HideInInspector]
		public float fogStartDistance;
		[HideInInspector]
		public float fogEndDistance;

		[HideInInspector]
		public Color ambientLight;

		[HideInInspector]
		public float haloStrength;

		[HideInInspector]
		public float flareStrength;

		[HideInInspector]
		public float flareFadeSpeed;

		public void applyRenderSettings()
		{
			if (!replaceRenderSettings) {
				return;
			}

			// RenderSettings is global, so this changes lighting and fog for everything rendered,
			// not just this window.
			RenderSettings.ambientLight = ambientLight;
			RenderSettings.flareFadeSpeed = flareFadeSpeed;
			RenderSettings.flareStrength = flareStrength;
			RenderSettings.fog = fog;
			RenderSettings.fogColor = fogColor;
			RenderSettings.fogDensity = fogDensity;
			RenderSettings.fogEndDistance = fogEndDistance;
			RenderSettings.fogMode = fogMode;
			RenderSettings.fogStartDistance = fogStartDistance;
			RenderSettings.haloStrength = haloStrength;
		}

		//默认添加当前模式的变量

		public void applyFromCurrentRenderSettings()
		{
			// Setting the flag here means a later applyRenderSettings will replay this snapshot.
			replaceRenderSettings = true;

			ambientLight = RenderSettings.ambientLight;
			flareFadeSpeed = RenderSettings.flareFadeSpeed;
			flareStrength = RenderSettings.flareStrength;
			fog = RenderSettings.fog;
			fogColor = RenderSettings.fogColor;
			fogDensity = RenderSettings.fogDensity;
			fogEndDistance = RenderSettings.fogEndDistance;
			fogMode = RenderSettings.fogMode;
			fogStartDistance = RenderSettings.fogStartDistance;
			haloStrength = RenderSettings.haloStrength;
		}

		// Awake is called when the script instance is being loaded.
		private void Awake()
		{
			onAwakeInner();
		}

		protected virtual void onAwakeInner()
		{
			
		}
		
		// This function is called when the object is being destroyed.
		private void OnDestroy()
		{
			dispose(false);
		}

		/// <summary>
		/// The base does nothing; subclasses override this to release their own resources.
		/// </summary>
		public virtual void dispose(bool destroy)
		{ }
	}
}
