/*
 * Distance-based culling for nested scene groups. updateVisible measures this group's distance to
 * GameDistanceInfo.m_hostPos, activates or deactivates the group and its listed child objects, and
 * recurses into sub-groups only while the group is visible. A hidden group therefore leaves its
 * sub-groups in whatever state they already had.
 */
using UnityEngine;
using System.Collections.Generic;
using CyviDor;

/// <summary>
/// 场景逻辑层级组
/// </summary>
public class SceneElementGroup : MonoBehaviour
{
	public float m_fHideDistance = 150.0f;	//多少距离以外，不显示

	public List<SceneElementGroup> m_lElements;		//本情景中，其他子场景（SceneElementGroup)
	public List<GameObject> m_lChildren;				//本情景中，需启动隐藏显示的元素节点

	Transform m_cachedTransform;
	float disHost;
	int nChildrenCount = 0;

	private void Awake()
	{
		m_cachedTransform = transform;
	}

	private void Start()
	{
		if (null == m_cachedTransform)
		{
			m_cachedTransform = transform;
		}
	}

	/// <summary>
	/// 层级控制入口
	/// </summary>
	public void updateVisible()
	{
		if (false == updateMyVisible())
		{
			return;
		}

		//更改子场景
		int numElemntOld = m_lElements.Count;
		for (int i = 0; i < numElemntOld; ++i)
		{
			m_lElements[i].updateVisible();
		}
	}

	/// <summary>
	///  更改背景
	/// </summary>
	/// <returns>true=当前节点及其下游子节点可见；false=不可见，也即无须处理子节点不可见了</returns>
	protected bool updateMyVisible()
	{
		if (null == m_cachedTransform)
		{
			m_cachedTransform = transform;
		}

		disHost = Vector3.Distance(m_cachedTransform.position, GameDistanceInfo.m_hostPos);

		// Visible at exactly the hide distance: with the default 150, a group 150 units away is
		// shown and one 150.1 away is hidden.
		bool bVisible = !(disHost > m_fHideDistance);

		setVisible(bVisible);
		return bVisible;
	}

	/// <summary>
	/// 设置自身和其下子物体的隐藏显示
	/// </summary>
	/// <param name="bVisible">true=显示本节点及下游子节点；false=隐藏本节点及下游子节点</param>
	public void setVisible(bool bVisible)
	{
		// Children are synced only when the group's own state changes, so children toggled
		// elsewhere stay as they are while the group keeps its state.
		if (gameObject.activeSelf == bVisible)
		{
			return;
		}
		gameObject.SetActive(bVisible);

		nChildrenCount = m_lChildren.Count;
		for (int i = 0; i < nChildrenCount; ++i)
		{
			if (null != m_lChildren[i])
			{
				m_lChildren[i].SetActive(bVisible);
			}
		}
	}
}
