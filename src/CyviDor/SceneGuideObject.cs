/*
 * Moves a copied guide material's _Percent between 0 and 1 and back, over five-second legs.
 */
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 场景的引导类 挂在场景引导地表特效上
	/// </summary>
	public class SceneGuideObject : MonoBehaviour
	{
		public const string SHADER_NAME = "Custom/Guide Transparent";
		public const float TOTAL_TIME = 5f;
		private Material m_material;
		private float m_timeCount;
		private float m_percent;
		private bool m_reverse;
		
		private void Start()
		{
			if(renderer != null)
			{
				initMaterial();
				renderer.material = m_material;
			}
		}

		private void Update()
		{
			if(m_material == null)
			{
				return;
			}
			// At 2.5 seconds into a leg the value is 0.5; reaching TOTAL_TIME resets the count and
			// flips direction.
			m_timeCount += Time.deltaTime;
			if(m_timeCount >= TOTAL_TIME)
			{
				m_timeCount = 0f;
				m_reverse = !m_reverse;
			}
			m_percent = Mathf.Min(1f, m_timeCount / TOTAL_TIME);
			if(m_reverse)
			{
				m_percent = 1f - m_percent;
			}
			m_material.SetFloat("_Percent", m_percent);
		}

		protected void initMaterial()
		{
			if(m_material != null)
			{
				return;
			}
			if(renderer != null)
			{
				m_material = new Material(renderer.material);
				m_material.shader = Shader.Find(SHADER_NAME);
			}
		}
	}
}
