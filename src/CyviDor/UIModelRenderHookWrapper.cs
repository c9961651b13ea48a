/*
 * Drives one GameObject shown inside a UI render hook: setModel attaches the object, strips its
 * scene-only components, places it and reapplies the material and animation state. Position,
 * rotation and scale set before any model exists are held in cache fields, and the next setModel
 * applies each of them once. Material swapping keeps parallel lists of skinned renderers and their
 * original materials, captured when the model changes, so the inherited replaceMat can be applied
 * and undone. Animation runs either by clip name through an Animation component or, when
 * behaviorScript is set, through a SceneObject component; while a script is set, clip playback
 * does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class UIModelRenderHookWrapper : UIRenderHookWrapper
	{
		/// <summary>
		/// When non-empty, the model is animated by a SceneObject running this script, and
		/// playBehavior and isBehaviorPlaying do nothing.
		/// </summary>
		[HideInInspector]
		public string behaviorScript = string.Empty;
		
		/// <summary>
		/// Added to a cached position in setModel and to every setPosition value once a model is
		/// attached.
		/// </summary>
		public Vector3 modelOffset = Vector3.zero;
		
		public Vector3 modelScale = Vector3.one;
		
		/// <summary>
		/// Y euler angle that setModel applies only when no rotation was cached; the model's x and
		/// z angles are kept.
		/// </summary>
		public float rotationY;
		
		/// <summary>
		/// Each flag marks that its cached value was set while no model existed; setModel applies
		/// that value once and clears the flag.
		/// </summary>
		private bool m_hasPositionCache;
		
		private bool m_hasRotationCache;
		
		private bool m_hasScaleCache;
		
		private Vector3 m_cachedPosition = Vector3.zero;
		
		private Vector3 m_cachedRotation = Vector3.zero;
		
		private Vector3 m_cachedScale = Vector3.zero;
		
		private GameObject m_model;
		
		/// <summary>
		/// 0 means default materials and 1 means replaceMat. The choice is kept even without a
		/// model so setModel can reapply it.
		/// </summary>
		private int m_currentMaterialType;
		
		/// <summary>
		/// Parallel to m_meshRenderers: entry i is the material that renderer i had when cached,
		/// and changeToDefaultMaterial relies on both lists having the same length.
		/// </summary>
		private List<Material> m_defaultMaterials = new List<Material>();
		
		private List<SkinnedMeshRenderer> m_meshRenderers = new List<SkinnedMeshRenderer>();
		
		public UIModelRenderHookWrapper()
    {
    }
		
		public override void reset()
		{
			base.reset();
			// Restores the original materials before the model is dropped, so the object does not
			// keep replaceMat after leaving this hook.
			if (m_model != null && replaceMat != null)
			{
				this.changeToDefaultMaterial();
			}
			this.m_model = null;
		}
		
		public override bool hasHookData()
		{
			return this.m_model != null;
		}
		
		public void setModel(GameObject model, bool bRestart)
		{
			// Materials are recached only when the model changes. The old model is restored first
			// because once the cache is cleared its originals could no longer be put back.
			if (m_model != model)
			{
				if (m_model != null && replaceMat != null)
				{
					this.changeToDefaultMaterial();
				}
				doCacheDefaultMaterials(model);
			}

			m_model = model;

            // The animation setup below must run before RoleSpriteConfig is destroyed, because it
            // reads and extends that component.
            RoleSpriteConfig roleSprite = model.GetComponent<RoleSpriteConfig>();
            int careeId = this.userIntData;
            // Only userIntData values from 600000 to 700000 inclusive get the extra UI animation
            // clips.
            if (careeId >= 600000 && careeId <= 700000)
            {
                InitShengLingUiAnimation(roleSprite, careeId);
            }

            // A model that carries RoleSpriteConfig also loses the Projector in its children and
            // its CharacterController.
            if (roleSprite != null)
            {                
                UIWrapperHelper.instance.destroy(roleSprite, false, true);
                roleSprite = null;

                Projector projector = model.GetComponentInChildren<Projector>();
                if (projector != null)
                {
                    UIWrapperHelper.instance.destroy(projector, true, true);
                    projector = null;
                }
                CharacterController charComponent = model.GetComponent<CharacterController>();
                if (charComponent != null)
                {
                    UIWrapperHelper.instance.destroy(charComponent, false, true);
                    charComponent = null;
                }
            }

            if (m_model != null)
            {
                // A cached position still gets modelOffset added: cached (1,0,0) with offset
                // (0,2,0) gives localPosition (1,2,0).
                if (this.m_hasPositionCache)
                {
                    this.m_hasPositionCache = false;
                    m_model.transform.localPosition = this.m_cachedPosition + modelOffset;
                }
                else
                {
                    m_model.transform.localPosition = this.modelOffset;
                }
                // A cached rotation replaces the whole euler vector and ignores rotationY.
                if (this.m_hasRotationCache)
                {
                    this.m_hasRotationCache = false;
                    m_model.transform.localEulerAngles = this.m_cachedRotation;
                }
                else
                {
                    m_model.transform.localEulerAngles = new Vector3(m_model.transform.localEulerAngles.x, this.rotationY, m_model.transform.localEulerAngles.z);
                }
                if (this.m_hasScaleCache)
                {
                    this.m_hasScaleCache = false;
                    m_model.transform.localScale = this.m_cachedScale;
                }
                else
                {
                    m_model.transform.localScale = this.modelScale;
                }
            }

			// Reapplies the remembered material choice to the freshly cached renderers.
			if (this.replaceMat != null)
			{
				if (m_currentMaterialType == 1)
				{
					this.changeToReplaceMaterial();
				}
				else
				{
					this.changeToDefaultMaterial();
				}
			}
			
			this.playOrStopBehaviorScript(bRestart);
		}

        /// <summary>
        ///修正动画对象上下文 
        /// </summary>
        /// <param name="roleSprite"></param>
        /// <param name="career"></param>
        private void InitShengLingUiAnimation(RoleSpriteConfig roleSprite, int career)
        {
            if (null == roleSprite)
            {
                return;
            }
            CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.Max;

            // Names containing "ui_" are copied out first so they survive the clear on first
            // initialisation.
            List<string> renderAnimationNames = new List<string>();
            string aniName;
            int count = roleSprite.m_animationNames.Count;
            for (int index = 0; index < count; index++)
            {
                aniName = roleSprite.m_animationNames[index];
                if (!string.IsNullOrEmpty(aniName) && aniName.Contains("ui_"))
                {
                    renderAnimationNames.Add(aniName);
                }
            }

            // The flag limits the clear to the first call, so later calls keep whatever the list
            // holds by then.
            if (roleSprite.m_bAnimationFirstInit)
            {
                roleSprite.m_animationNames.Clear();
                roleSprite.m_bAnimationFirstInit = false;
            }
            count = renderAnimationNames.Count;
            for (int index = 0; index < count; index++)
            {
                aniName = renderAnimationNames[index];
                // Only clips the sprite lacks are fetched for this career at cache level Max; a
                // null clip is skipped.
                if (!roleSprite.hasAnimation(aniName))
                {
                    AnimationClip animationClip = ApplicationControllerCenter.getInstance().playerApplicationController().getPlayerAnimationClip(career, -1, aniName, cacheLevel);
                    if (animationClip != null)
                    {
                        roleSprite.addAnimation(animationClip);
                    }
                }
            }
        }

		protected void doCacheDefaultMaterials(GameObject model)
		{
			if (replaceMat == null)
			{
				return;
			}
			this.m_meshRenderers.Clear();
			this.m_defaultMaterials.Clear();
			if (model == null)
			{
				return;
			}
			// The true argument includes inactive children. Renderers whose material is null are
			// skipped for both lists together, so the lists stay index-aligned.
			SkinnedMeshRenderer[] renderers = model.GetComponentsInChildren<SkinnedMeshRenderer>(true);
			int index = 0;
			int count = renderers.Length;
			while (index < count)
			{
				if (renderers[index].material != null)
				{
					this.m_meshRenderers.Add(renderers[index]);
					this.m_defaultMaterials.Add(renderers[index].material);
				}
				index++;
			}
		}
		
		/// <summary>
		/// Without a model the value waits in the cache for setModel; with one it is applied at
		/// once. modelOffset is added in both cases.
		/// </summary>
		public void setPosition(Vector3 value)
		{
			if (m_model == null)
			{
				this.m_hasPositionCache = true;
				this.m_cachedPosition = value;
			}
			else
			{
				m_model.transform.localPosition = value + this.modelOffset;
			}
		}
		
		/// <summary>
		/// Unlike setPosition, rotation and scale are applied exactly as given, without rotationY
		/// or modelScale.
		/// </summary>
		public void setRotation(Vector3 value)
		{
			if (m_model == null)
			{
				this.m_hasRotationCache = true;
				this.m_cachedRotation = value;
			}
			else
			{
				m_model.transform.localEulerAngles = value;
			}
		}
		
		public void setScale(Vector3 value)
		{
			if (m_model == null)
			{
				this.m_hasScaleCache = true;
				this.m_cachedScale = value;
			}
			else
			{
				m_model.transform.localScale = value;
			}
		}
		
		public void playBehavior(string behavior)
		{
			if (m_model == null)
			{
				return;
			}
			if (string.IsNullOrEmpty(behavior))
			{
				return;
			}
			// Clips are refused while a behavior script is set, so they do not compete with the
			// SceneObject's motion.
			if (!string.IsNullOrEmpty(this.behaviorScript))
			{
				return;
			}
			// The root is checked first, then its children.
			Animation animation = m_model.GetComponent<Animation>();
			if (animation == null)
			{
				animation = m_model.GetComponentInChildren<Animation>();
			}
			if (animation != null)
			{
				animation.Play(behavior);
			}
		}
		
		public bool isBehaviorPlaying(string behavior)
		{
			if (m_model == null)
			{
				return false;
			}
			if (string.IsNullOrEmpty(behavior))
			{
				return false;
			}
			if (!string.IsNullOrEmpty(this.behaviorScript))
			{
				return false;
			}
			Animation animation = m_model.GetComponent<Animation>();
			if (animation == null)
			{
				animation = m_model.GetComponentInChildren<Animation>();
			}
			return !(animation == null) && animation.IsPlaying(behavior);
		}
		
		public void playBehaviorScript()
		{
			if (string.IsNullOrEmpty(this.behaviorScript))
			{
				return;
			}
			// Any running motion is stopped before the restart. The script is reloaded only when
			// it differs from behaviorScript.
			SceneObject sceneObject = m_model.GetComponent<SceneObject>();
			if (sceneObject != null)
			{
				sceneObject.stopMotion();
			}
			if (sceneObject == null)
			{
				sceneObject = m_model.AddComponent<SceneObject>();
			}
			if (string.IsNullOrEmpty(sceneObject.animationScript) || !sceneObject.animationScript.Equals(this.behaviorScript))
			{
				sceneObject.setAnimationScript(this.behaviorScript);
			}
			sceneObject.startMotion();
		}
		
		/// <summary>
		/// An empty behaviorScript clears and stops an existing SceneObject. With bRestart,
		/// playBehaviorScript runs and may add the component; otherwise only an existing
		/// SceneObject is given the script and started, and none is added.
		/// </summary>
		public void playOrStopBehaviorScript(bool bRestart)
		{
			if (string.IsNullOrEmpty(this.behaviorScript))
			{
				SceneObject sceneObject = m_model.GetComponent<SceneObject>();
				if (sceneObject != null)
				{
					sceneObject.setAnimationScript(this.behaviorScript);
					sceneObject.stopMotion();
				}
			}
			else if (bRestart)
			{
				this.playBehaviorScript();
			}
			else
			{
				SceneObject sceneObject2 = m_model.GetComponent<SceneObject>();
				if (sceneObject2 != null)
				{
					sceneObject2.setAnimationScript(this.behaviorScript);
					sceneObject2.startMotion();
				}
			}
		}
		
		protected override void onRotate(Vector3 offset)
		{
			// Adds the drag offset to the current angles: a y of 30 with offset (0,10,0) becomes
			// 40.
			base.onRotate(offset);
			if (m_model != null)
			{
				m_model.transform.localEulerAngles += offset;
			}
		}
		
		public override void applyDefaultMaterial()
		{
			if (m_currentMaterialType == 0)
			{
				return;
			}
			// Without a model only the choice is stored, and setModel applies it later.
			this.m_currentMaterialType = 0;
			if (m_model != null)
			{
				this.changeToDefaultMaterial();
				return;
			}
		}
		
		public override void applyReplaceMaterial()
		{
			if (m_currentMaterialType == 1)
			{
				return;
			}
			this.m_currentMaterialType = 1;
			if (m_model != null)
			{
				this.changeToReplaceMaterial();
				return;
			}
		}
		
		protected void changeToReplaceMaterial()
		{
			// Nothing happens when no renderers were cached, which is also the case when
			// replaceMat was null at caching time.
			if (this.m_meshRenderers.Count <= 0)
			{
				return;
			}
			int index = 0;
			int count = this.m_meshRenderers.Count;
			while (index < count)
			{
				this.m_meshRenderers[index].material = replaceMat;
				index++;
			}
		}
		
		protected void changeToDefaultMaterial()
		{
			if (this.m_meshRenderers.Count <= 0)
			{
				return;
			}
			int index = 0;
			int count = this.m_meshRenderers.Count;
			while (index < count)
			{
				this.m_meshRenderers[index].material = this.m_defaultMaterials[index];
				index++;
			}
		}
	}
}
