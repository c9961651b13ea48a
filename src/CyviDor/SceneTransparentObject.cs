/*
 * Makes a scene object see-through while a player is inside its trigger, by swapping the target's
 * renderer to a transparent copy of its material and swapping back on exit. The copy and both
 * colors are prepared once at start.
 */
using UnityEngine;

namespace CyviDor
{
    public class SceneTransparentObject : SceneTriggerObject
    {
        protected Color32 m_originColor;
        protected Color32 m_color;
        protected Material m_originMaterial;
        protected Material m_material;

        public float alpha = 0.5f;

        /// <summary>
        /// Shared by all instances, so Shader.Find runs only for the first instance that
        /// initialises.
        /// </summary>
        static Shader m_transparentShader = null;

        protected override void onStartInner()
        {
            base.onStartInner();

            initMaterial();
        }

        protected override void onSceneTriggerEnterInner(IFightPlayer player)
        {
            base.onSceneTriggerEnterInner(player);

            // Depends on initMaterial having found a renderer; the color is set after the swap so
            // that the copy shows the reduced alpha.
            if (realTarget.renderer != null)
            {
                realTarget.renderer.material = m_material;
                realTarget.renderer.material.color = m_color;
            }
        }

        protected override void onSceneTriggerExitInner(IFightPlayer player)
        {
            base.onSceneTriggerExitInner(player);

            if (realTarget.renderer != null)
            {
                realTarget.renderer.material = m_originMaterial;
                realTarget.renderer.material.color = m_originColor;
            }
        }

        protected void initMaterial()
        {
            if (m_material != null)
            {
                return;
            }

            if (realTarget.renderer != null)
            {
                m_originMaterial = realTarget.renderer.material;
                m_material = new Material(m_originMaterial);
                if (m_transparentShader == null)
                {
                    m_transparentShader = Shader.Find("Transparent/Diffuse");
                }
                m_material.shader = m_transparentShader;

                m_originColor = m_material.color;
                // Keeps the original RGB and replaces alpha: alpha 0.5 gives 0.5 * 255 = 127.5,
                // truncated to 127.
                m_color = new Color32(m_originColor.r, m_originColor.g, m_originColor.b, (byte)(alpha * 255f));
            }
        }
    }
}
