/*
 * A scene component holding one named environment: render data, dynamic render objects and water
 * data. In the editor it creates renderData and waterData child objects if they are missing. In
 * game it registers itself with SceneEnvironmentManager under environmentName on awake and
 * unregisters on destroy.
 */
using System.Collections.Generic;
using CyviDor;
using UnityEngine;

public class SceneEnvironmentSettings : ExecutableMonoBehaviour
{
	public string environmentName = string.Empty;
	
	public SerializedRenderData renderData;
    public List<SerializedRenderObject> dynamicObjects = new List<SerializedRenderObject>();
	
	public SerializedSmartWaterData waterData;
	
	public SceneEnvironmentSettings()
	{
	}
	
	protected override void onAwakeInEditor ()
	{
		base.onAwakeInEditor ();
		if(renderData == null)
		{
			renderData = NGUITools.AddChild<SerializedRenderData>(gameObject);
			renderData.name = "renderData";
		}
		if(waterData == null)
		{
			waterData = NGUITools.AddChild<SerializedSmartWaterData>(gameObject);
			waterData.name = "waterData";
		}
	}

    protected override void onAwakeInGame ()
    {
        base.onAwakeInGame ();
        // An empty environmentName is ignored by the manager, and the name "default" is applied at
        // once.
        SceneEnvironmentManager.instance.registerEnvironmentSettings (environmentName, this);
    }
    
    protected override void onDestroyInGame ()
    {
        base.onDestroyInGame ();
        SceneEnvironmentManager.instance.unregisterEnvironmentSettings (environmentName);
    }
}
