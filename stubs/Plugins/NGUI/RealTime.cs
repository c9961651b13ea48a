// NGUI stand-in (UI plug-in replacement): RealTime, the clock that ignores the time scale.
using UnityEngine;

public class RealTime : MonoBehaviour
{
    /// <summary>Seconds since start, not scaled.</summary>
    static public float time { get { return Time.realtimeSinceStartup; } }

    /// <summary>Unscaled length of the last frame.</summary>
    static public float deltaTime { get { return Time.unscaledDeltaTime; } }
}
