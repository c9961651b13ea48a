// Standard Assets stand-in (the engine's image effects, global namespace as the callers use them): Blur, FastBloom and ScreenOverlay hold their settings and render nothing.
using UnityEngine;

public class Blur : MonoBehaviour
{
	public float blurSize = 3f;
	public int blurIterations = 2;
	public Shader blurShader;
}

public class ScreenOverlay : MonoBehaviour
{
}

public class FastBloom : MonoBehaviour
{
}
