/*
 * Holds a GameObject's ordered list of tweener wrappers and registers itself with the
 * UITweenerWrapperManager singleton under the object's name on Awake, removing that entry on
 * destroy or dispose. Queue data refers to tweeners by their index in this list, so an id resolves
 * to tweeners[id]. An optional UIWindowWrapper on the same object receives title and help values
 * from updateLans.
 */
using System.Collections.Generic;
using UnityEngine;
using CyviDor;


public class UITweenerWrapperContainer: MonoBehaviour, IDispose
{
	public bool alwaysIgnoreUILock = false;
	public string key = string.Empty;
	public List<UITweenerWrapper> tweeners = new List<UITweenerWrapper>();
	public UIWindowWrapper windowWrapper = null;

	/// <summary>
	/// Starts true so updateLans looks the window wrapper up lazily; uninitWindowWrapper turns that
	/// lookup off.
	/// </summary>
	public bool hasWindowWrapper = true;

	private bool m_initialized = false;

	private bool m_disposed = false;

	void Awake() 
	{
		UITweenerWrapperManager.instance.registerUITweenerContainer(name, this);
	}

	
	void OnDestroy()
	{
		UITweenerWrapperManager.instance.unregisterUITweenerContainer(name, this);
		windowWrapper = null;
	}
	
	public void initWindowWrapper()
	{
		windowWrapper = gameObject.GetComponent<UIWindowWrapper>();
		hasWindowWrapper = (windowWrapper != null);
	}
	
	public void uninitWindowWrapper()
	{
		windowWrapper = null;
		hasWindowWrapper = false;
	}
	
	public void initTweeners()
	{
		// Tweeners are initialised only once, however often this is called.
		if(m_initialized)
		{
			return;
		}
		
		m_initialized = true;
		
		if(tweeners.Count > 0)
		{
			for(int i = 0, iMax = tweeners.Count; i < iMax; ++i)
			{
				if(tweeners[i] == null)
				{
					continue;
				}
				
				tweeners[i].init();
			}
		}
	}

	public void updateLans(int lanName,int lanHelp){
		if(!hasWindowWrapper){
			return;
		}
		if(windowWrapper == null){
			windowWrapper = gameObject.GetComponent<UIWindowWrapper>();
		}
		
		if(windowWrapper == null){
			return;
		}
		windowWrapper.setTitle(lanName);
		windowWrapper.setHelp(lanHelp);
	}
	
	public UITweenerWrapper getTweener(int id)
	{
		// An out-of-range id gives null instead of throwing.
		if(id < 0 || id >= tweeners.Count)
		{
			return null;
		}
		
		return tweeners[id];
	}
	
	public void hideAll()
	{
		for(int i = 0, iMax = tweeners.Count; i < iMax; ++i)
		{
			if(tweeners[i] == null)
			{
				continue;
			}
			
			tweeners[i].hide();
		}
	}
	
	#region IDispose
	public void dispose(bool destroy)
	{
		if (m_disposed)
			return;
		
		m_disposed = true;
		
		UITweenerWrapperManager.instance.unregisterUITweenerContainer(name, this);
		
		if(tweeners.Count > 0)
		{
			tweeners.Clear();
		}
	}
	#endregion
}
