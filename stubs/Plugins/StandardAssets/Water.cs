// Standard Assets stand-in (the engine's water, global namespace as the callers use them): WaterBase and PlanarReflection, told which tile a camera renders; they render nothing.
using UnityEngine;

public class WaterBase : MonoBehaviour
{
	public void WaterTileBeingRendered(Transform tr, Camera currentCam)
	{
	}
}

public class PlanarReflection : MonoBehaviour
{
	public void WaterTileBeingRendered(Transform tr, Camera currentCam)
	{
	}
}
