using UnityEngine;

/// <summary>
/// 物体风场系统
/// </summary>
public class SceneWind : MonoBehaviour 
{
	private float m_fTime;										// 风场当前计时
	private float m_fWind;										// 当前帧风场程度

	public float m_fWindowRange = 0.5f;							// 风场程度

	//初始化控制组件
	void Start () 
	{
	
	}

	//更新动画
	void Update () 
	{ 
		m_fTime += Time.deltaTime;						// 累计风场时间片

		m_fWind = m_fWindowRange * Mathf.Sin(m_fTime);	// 根据时间计算风场状态系数

		gameObject.renderer.material.SetFloat("_Wind", m_fWind);	// 向着色器 中传递状态参数 实现风场动画

		// 360 degrees in radians is 2π, about 6.28 s. This is one full sine period, so the reset
		// stays continuous.
		if(m_fTime >= 360 * Mathf.Deg2Rad )				// 计算到第六秒 时间归0重新开始
		{
			m_fTime = 0;
		}
	}
}
