/*
 * A lazily created singleton that maps environment keys to registered SceneEnvironmentSettings. It
 * switches the scene's render data, dynamic render objects and water data between them. A switch
 * either applies values at once or prepares updaters that blend toward the new settings. While any
 * blend runs, the manager listens to GlobalTimer and advances each updater per tick, unsubscribing
 * when all report they are finished. Registering the "default" key applies it at once, and
 * deactivating the current environment falls back to default.
 */
using System;
using System.Collections.Generic;
using CyviDor;
using UnityEngine;

public class SceneEnvironmentManager : IGlobalTimerEventListener
{
	public const string DEFAULT_ENVIRONMENT_KEY = "default";
	
	private static SceneEnvironmentManager m_instance = null;
	public static SceneEnvironmentManager instance
	{
		get
		{
			if(m_instance == null)
				m_instance = new SceneEnvironmentManager();
			return m_instance;
		}
	}
	
	/// <summary>
	/// Empty means no environment is active. activeEnvironment(string) uses this to snap the first
	/// environment in instead of blending.
	/// </summary>
	private string m_currentEnvironmentKey = string.Empty;
	private string m_currentRenderKey = string.Empty;
	
	private RenderData m_defaultRenderData = new RenderData();
	private DynamicRenderData m_dynamicRenderData = new DynamicRenderData();
	private DynamicRenderDataUpdater m_dynamicRenderDataUpdater = new DynamicRenderDataUpdater();
	private List<DynamicRenderObject> m_dynamicRenderObjects = new List<DynamicRenderObject>();
	private List<DynamicRenderObjectUpdater> m_dynamicRenderObjectUpdaters = new List<DynamicRenderObjectUpdater>();
	/// <summary>
	/// Each flag stays true while its updater still has work; isRenderingNow ORs them with the
	/// water flag.
	/// </summary>
	private bool m_currentDataRendering = false;
	private bool m_currentObjectsRendering = false;
	
	private SmartWaterData m_defaultWaterData = new SmartWaterData();
	private DynamicSmartWaterData m_dynamicWaterData = new DynamicSmartWaterData();
	private DynamicSmartWaterDataUpdater m_dynamicWaterDataUpdater = new DynamicSmartWaterDataUpdater();
	private bool m_currentWaterRendering = false;
	
	/// <summary>
	/// Prevents subscribing to GlobalTimer twice.
	/// </summary>
	private bool m_listening = false;
	
    private Dictionary<string, SceneEnvironmentSettings> m_settingsMap = new Dictionary<string,SceneEnvironmentSettings>();
	
	public SceneEnvironmentManager()
	{
	}
	
    public void registerEnvironmentSettings(string vKey, SceneEnvironmentSettings vSettings)
    {
        if (string.IsNullOrEmpty (vKey))
            return;
        // The first registration for a key wins; later ones with the same key are ignored until it
        // is unregistered.
        if (!m_settingsMap.ContainsKey (vKey))
        {
            m_settingsMap.Add (vKey, vSettings);
            if (vKey.Equals(DEFAULT_ENVIRONMENT_KEY))
                applyDefaultEnvironment();
        }
    }
    
    public void unregisterEnvironmentSettings(string vKey)
    {
        if (string.IsNullOrEmpty (vKey))
            return;
        if(m_settingsMap.ContainsKey(vKey))
        {
            m_settingsMap.Remove(vKey);
        }
    }

    public SceneEnvironmentSettings getRegisteredEnvironmentSettings(string vKey)
    {
        if(m_settingsMap.ContainsKey(vKey))
        {
            return m_settingsMap [vKey];
        }
        return null;
    }

	public bool activeEnvironment(string vKey)
	{
        if (string.IsNullOrEmpty (vKey))
            return false;
        
		SceneEnvironmentSettings settings = getRegisteredEnvironmentSettings (vKey);
		if(settings == null)
			return false;
		
		// vUpdateAtOnce is true only when nothing is active yet, so the first environment is
		// applied instantly and later ones blend.
		activeEnvironment(vKey, settings.renderData, settings.dynamicObjects, settings.waterData, string.IsNullOrEmpty(m_currentEnvironmentKey));
		
		return true;
	}

    public void activeEnvironment(string vKey, SerializedRenderData vRenderData, List<SerializedRenderObject> vDynamicObjects, SerializedSmartWaterData vWaterData, bool vUpdateAtOnce = false)
    {
		if(string.IsNullOrEmpty(vKey))
			return;
		// Activating the current key again does nothing, so a blend in progress is not restarted.
		if(m_currentEnvironmentKey.Equals (vKey))
			return;

		if(vUpdateAtOnce)
		{
			// The old environment is deactivated before the new key is recorded, then the values
			// are applied without blending. If no key is current, deactiveEnvironment returns at
			// once.
			deactiveEnvironment(m_currentEnvironmentKey);
			m_currentEnvironmentKey = vKey;
			applyEnvironment(vRenderData, vDynamicObjects, vWaterData);
			return;
		}

        m_currentEnvironmentKey = vKey;

		// A null vRenderData turns render-data blending off for this switch.
		m_currentDataRendering = vRenderData != null;
		if(m_currentDataRendering)
		{
			m_defaultRenderData.cacheFromDefaultRenderSettingsBy(vRenderData);
			m_dynamicRenderData.copyFrom(m_defaultRenderData, vRenderData);
			m_dynamicRenderDataUpdater.setData(m_dynamicRenderData);
			m_dynamicRenderDataUpdater.prepare();
		}

		m_dynamicRenderObjects.Clear();
		// Dynamic objects blend only when the list is non-empty.
		m_currentObjectsRendering = vDynamicObjects != null && vDynamicObjects.Count > 0;
		if(m_currentObjectsRendering)
		{
			int i = 0, c = vDynamicObjects.Count;
			for(i = 0;i < c;i++)
			{
				// Updaters are reused by index and created only when more are needed. Each is
				// bound to object i and reset.
				if(i >= m_dynamicRenderObjects.Count)
				{
					m_dynamicRenderObjects.Add(vDynamicObjects[i].toNoSerializedObject());
				}
				else
				{
					m_dynamicRenderObjects[i].copyFrom(vDynamicObjects[i]);
				}
				
				if(i >= m_dynamicRenderObjectUpdaters.Count)
				{
					m_dynamicRenderObjectUpdaters.Add(new DynamicRenderObjectUpdater());
				}
				m_dynamicRenderObjectUpdaters[i].setObject(m_dynamicRenderObjects[i]);
				m_dynamicRenderObjectUpdaters[i].reset();
			}
			// Extra entries are trimmed from the end so there is one updater per object. With 5
			// updaters and 3 objects, indexes 4 and 3 are removed.
			if(m_dynamicRenderObjects.Count > c)
			{
				for(i = m_dynamicRenderObjects.Count - 1; i >= c;i--)
				{
					m_dynamicRenderObjects.RemoveAt(i);
				}
			}
			if(m_dynamicRenderObjectUpdaters.Count > c)
			{
				for(i = m_dynamicRenderObjectUpdaters.Count - 1; i >= c;i--)
				{
					m_dynamicRenderObjectUpdaters.RemoveAt(i);
				}
			}
		}
	
		m_currentWaterRendering = vWaterData != null;
		if(m_currentWaterRendering)
		{
			// Water blending starts from the water updater's current data, not from scene
			// settings. The target's waterObject is copied onto that start data.
			m_defaultWaterData.cacheFromDefaultWaterSettingsBy(m_dynamicWaterDataUpdater.getCurrentData());
			m_defaultWaterData.waterObject = vWaterData.waterObject;
			m_dynamicWaterData.copyFrom(m_defaultWaterData, vWaterData);
			m_dynamicWaterDataUpdater.setData(m_dynamicWaterData);
			m_dynamicWaterDataUpdater.prepare();
		}
    
		// Subscribes only if some part actually blends.
		if(isRenderingNow())
			addGlobalListen();
	}

	public void deactiveEnvironment(string vKey)
	{
        if (string.IsNullOrEmpty (m_currentEnvironmentKey))
            return;
        // Only the currently active key can be deactivated; any other key is ignored.
        if (!m_currentEnvironmentKey.Equals (vKey))
            return;

		// Falls back to the default environment. If none is registered, the render and object
		// flags are cleared and the listener is removed.
		if(!activeEnvironment(DEFAULT_ENVIRONMENT_KEY))
		{
			m_currentDataRendering = false;
			m_currentObjectsRendering = false;
            removeGlobalListen();
        }
	}
	
	public void clearEnvironment()
	{
		if(string.IsNullOrEmpty (m_currentEnvironmentKey))
			return;
		
		m_currentDataRendering = false;
		m_currentObjectsRendering = false;
		m_currentEnvironmentKey = string.Empty;
        removeGlobalListen();
	}

	protected bool isRenderingNow()
	{
		return m_currentDataRendering || m_currentObjectsRendering || m_currentWaterRendering;
	}
	
	public void applyDefaultEnvironment()
	{
		SceneEnvironmentSettings settings = getRegisteredEnvironmentSettings (DEFAULT_ENVIRONMENT_KEY);
		if(settings != null)
		{
			m_currentEnvironmentKey = DEFAULT_ENVIRONMENT_KEY;
			applyEnvironment(settings.renderData, settings.dynamicObjects, settings.waterData);
		}
	}

	public void applyEnvironment(SerializedRenderData vRenderData, List<SerializedRenderObject> vDynamicObjects, SerializedSmartWaterData vWaterData)
	{
		// Writes straight to the scene settings without blending.
		m_dynamicRenderData.copyFrom(vRenderData);
		m_dynamicRenderData.applyToDefaultRenderSettings();
		
		if(vDynamicObjects.Count > 0)
		{
			for(int i = 0, c = vDynamicObjects.Count;i < c;i++)
			{
				// Each serialized object pushes its own stored values onto its object.
				vDynamicObjects[i].applyValueToObject();
			}
		}
		
		m_dynamicWaterData.copyFrom(vWaterData);
		m_dynamicWaterData.applyToDefaultSettingsToObject();
		m_dynamicWaterDataUpdater.copyCurrentDataFrom(vWaterData);
	}

	protected void addGlobalListen()
	{
		if(m_listening)
			return;
		m_listening = true;
		GlobalTimer.getInstance().addGlobalTimerEventListener(this);
	}
	
	protected void removeGlobalListen()
	{
		if(!m_listening)
			return;
		m_listening = false;
		GlobalTimer.getInstance().removeGlobalTimerEventListener(this);
	}

	#region IGlobalTimerEventListener implementation
	public bool onGlobalTimerEvent(GlobalTimerParam param)
	{
		if(m_currentDataRendering)
		{
			// An updater returns false when it has finished, which clears its flag.
			if(!m_dynamicRenderDataUpdater.update(param.deltaTime))
			{
				m_currentDataRendering = false;
			}
		}
		if(m_currentObjectsRendering)
		{
			// Objects stop only when every updater returns false. With 3 updaters, one still
			// returning true keeps the flag on.
			bool stop = true;
			for(int i = 0, c = m_dynamicRenderObjectUpdaters.Count; i < c;i++)
			{
				if(m_dynamicRenderObjectUpdaters[i].update(param.deltaTime))
				{
					stop = false;
				}
			}
			if(stop)
			{
				m_currentObjectsRendering = false;
			}
		}
		
		if(m_currentWaterRendering)
		{
			if(!m_dynamicWaterDataUpdater.update(param.deltaTime))
			{
				m_currentWaterRendering = false;
			}
		}
		
		// Unsubscribes once render data, objects and water are all finished.
		if(!isRenderingNow())
			removeGlobalListen();
		
		return false;
	}
	#endregion
}
