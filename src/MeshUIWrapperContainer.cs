/*
 * Groups MeshUIWrapperBase objects so they share transparency, camera facing and disposal. Its own
 * basic and local alpha multiply into globalAlpha, which onLocalAlphaChange writes into each
 * listed child's basicAlpha. dispose disposes every listed child and then empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 基于mesh实现的ui元素容器
**/ 
public class MeshUIWrapperContainer : MonoBehaviour, IDispose,IMeshUIWrapper
{
	/*基本UI透明度, 可以给组立统一设置透明度
	* 如果直接修改alpha, 是无法保持动态设置总的透明度的
	* 比如, 先设置了alpha = 1, 再设置了alpha = 0.5其实是覆盖了之前的
	* advance: 先设置alpha = 1再设置basicAlpha = 0.5
	* pseudo代码:
	*  alpha = basicAlpha * localAlpha
	**/
	[SerializeField][HideInInspector]
	private float m_basicAlpha = 1.0f;

	[SerializeField][HideInInspector]
	private float m_localAlpha = 1.0f;

	[HideInInspector][SerializeField]
	private bool m_keepLookAtCamera = false;

	private LookAtCamera m_lookComp = null;

	/// <summary>
	/// Not filled by this class; only entries in this list receive alpha and disposal.
	/// </summary>
	public List<MeshUIWrapperBase> m_meshUIs = new List<MeshUIWrapperBase>();
	
	/// <summary>
	/// The stored camera-facing flag takes effect once the object starts.
	/// </summary>
	void Start(){
		initKeepLook();
	}

	#region IMeshUIWrapper implementation

	public bool keepLookAtCamera{
		get{
			return m_keepLookAtCamera;
		}
		set{
			if(m_keepLookAtCamera == value)
				return ;

			m_keepLookAtCamera = value;

			initKeepLook();
		}
	}

	protected void initKeepLook(){
		if (m_keepLookAtCamera) {
			if(m_lookComp == null){
				m_lookComp = gameObject.GetComponent<LookAtCamera>();
			}
			
			if(m_lookComp == null){
				m_lookComp = gameObject.AddComponent<LookAtCamera>();
			}
			
			
		}
		else{
			if(m_lookComp != null){
				UIWrapperHelper.instance.destroy(m_lookComp,false,true);
			}
			m_lookComp = null;
		}
	}

	/**
	 * 设置基础透明度
	**/
	public float basicAlpha{
		get{
			return m_basicAlpha;
		}
		set{
			if(m_basicAlpha == value){
				return;
			}
			m_basicAlpha = value;

			onLocalAlphaChange(globalAlpha);
		}
	}
	
	/**
	 * 局部透明度
	**/
	public float localAlpha{
		get{
			return m_localAlpha;
		}
		set{
			if(m_localAlpha == value){
				return;
			}
			m_localAlpha = value;

			onLocalAlphaChange(globalAlpha);

		}
	}
	
	/**全局透明度*/
	public float globalAlpha{
		get{
			return m_basicAlpha * m_localAlpha;
		}
	}

	public void dispose(bool destroy){
		// Clearing afterwards makes a second dispose do nothing.
		if (m_meshUIs.Count > 0) {
			for (int cnt = m_meshUIs.Count,i = 0; i < cnt; i++) {
				m_meshUIs[i].dispose(destroy);
			}

			m_meshUIs.Clear();
		}
	}

	protected virtual void onLocalAlphaChange(float value){
		/*将该数值传递给子项UI*/
		if (m_meshUIs.Count > 0) {
			for (int cnt = m_meshUIs.Count,i = 0; i < cnt; i++) {
				// Container basic 0.5 and local 0.5 give each child a basicAlpha of 0.25; a child
				// with localAlpha 0.8 then shows 0.2.
				m_meshUIs[i].basicAlpha = value;
			}
		}
	}

	#endregion
}
