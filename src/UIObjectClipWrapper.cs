/*
 * Treats a list of GameObjects as frames and shows one at a time by keeping only the object at the
 * current frame active. Added objects are parented under this wrapper with unit scale.
 * onObjectAdded makes each one active or inactive depending on whether its index is the current
 * frame. gotoAndStop turns the old frame's object off and the new one on.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("TrueUI/UI/UIObjectClipWrapper")]
public class UIObjectClipWrapper : UIWrapper
{
	[HideInInspector]
	[SerializeField]
	private List<GameObject> m_objectList = new List<GameObject>();
	
	private int m_currentFrameIndex = 0;
	
	/// <summary>
	/// Applies the one-visible rule to the serialized list; null slots are skipped.
	/// </summary>
	protected override void onInitWrapper()
	{
		base.onInitWrapper();
		
		if(m_objectList.Count > 0)
		{
			for(int i = 0; i < m_objectList.Count; i++)
			{
				if(m_objectList [i] != null)
				{
					onObjectAdded(i, m_objectList [i]);
				}
			}
		}
	}
	
	public int currentFrame{
		get{ return m_currentFrameIndex; }
	}
	
	public int totalFrames{
		get{ return m_objectList.Count;}
	}
	
	/// <summary>
	/// Frames out of range are ignored, so nextFrame at the last frame and previousFrame at 0 do
	/// nothing.
	/// </summary>
	public void gotoAndStop(int frame)
	{
		if(frame < 0 || frame >= m_objectList.Count)
		{
			return;
		}
		
		if(m_currentFrameIndex != frame)
		{
			if(m_objectList[m_currentFrameIndex] != null)
			{
				m_objectList[m_currentFrameIndex].SetActive(false);
			}
			
			m_currentFrameIndex = frame;
			
			if(m_objectList[m_currentFrameIndex] != null)
			{
				m_objectList[m_currentFrameIndex].SetActive(true);
			}
		}
	}
	
	public void nextFrame()
	{
		gotoAndStop(m_currentFrameIndex + 1);
	}
	
	public void previousFrame()
	{
		gotoAndStop(m_currentFrameIndex - 1);
	}
	
	public GameObject getObjectAt(int frame)
	{
		if(frame < 0 || frame >= m_objectList.Count)
		{
			return null;
		}
		return m_objectList [frame];
	}
	
	public void addObject(GameObject go)
	{
		m_objectList.Add(go);
		
		if(go != null)
		{
			go.transform.parent = m_transform;
			go.transform.localScale = Vector3.one;
			onObjectAdded(m_objectList.Count - 1, go);
		}
	}
	
	/// <summary>
	/// A frame at or past the end appends, a negative frame inserts at 0, and the objects after the
	/// insert point move up one index.
	/// </summary>
	public void addObjectAt(int frame, GameObject go)
	{
		if(frame >= m_objectList.Count)
		{
			addObject(go);
		}else{
			if(frame < 0)
			{
				frame = 0;
			}
			m_objectList.Insert(frame, go);
			
			if(go != null)
			{
				go.transform.parent = m_transform;
				go.transform.localScale = Vector3.one;
				onObjectAdded(frame, go);
			}
		}
	}
	
	/// <summary>
	/// An old object that differs from the new one is either destroyed or unparented and kept.
	/// </summary>
	public void setObjectAt(int frame, GameObject go, bool destroyOld)
	{
		if(frame < 0 || frame >= m_objectList.Count)
		{
			return;
		}
		
		if(m_objectList[frame] != null && m_objectList[frame] != go)
		{
			if(destroyOld)
			{
				UIWrapperHelper.instance.destroy(m_objectList[frame], true, true);
				m_objectList[frame] = null;
			}else{
				m_objectList[frame].transform.parent = null;
			}
		}
		
		m_objectList[frame] = go;
		
		if(go != null)
		{
			go.transform.parent = m_transform;
			go.transform.localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// Unparents the object and returns it without destroying it. If the current index now points
	/// past the end, it moves to the new last frame.
	/// </summary>
	public GameObject removeObjectAt(int frame)
	{
		if(frame < 0 || frame >= m_objectList.Count)
		{
			return null;
		}
		
		GameObject removedGo = m_objectList[frame];
		
		if(removedGo != null)
		{
			removedGo.transform.parent = null;
		}
		
		m_objectList.RemoveAt(frame);
		
		if(m_currentFrameIndex > 0 && m_currentFrameIndex >= m_objectList.Count)
		{
			m_currentFrameIndex = m_objectList.Count - 1;
		}
		
		return removedGo;
	}
	
	/// <summary>
	/// With destroy, all objects are disposed and the list becomes null. Otherwise the list is
	/// cleared and every child of this transform is detached.
	/// </summary>
	public void removeAllObjects(bool destroy)
	{
		if(destroy)
		{
			UIWrapperHelper.instance.dispose(m_objectList, false, destroy, true);
			m_objectList = null;
		}else{
			if(m_objectList != null)
			{
				m_objectList.Clear();
			}
			
			transform.DetachChildren();
		}
	}
	
	protected void onObjectAdded(int frame, GameObject go)
	{
		if(m_currentFrameIndex == frame)
		{
			go.SetActive(true);
		}else{
			go.SetActive(false);
		}
	}
	
	protected override void onDispose (bool destroy)
	{
		base.onDispose(destroy);
		
		UIWrapperHelper.instance.dispose(m_objectList, false, destroy, true);
		m_objectList = null;
	}
}
