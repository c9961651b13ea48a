/*
 * Advances the shared MouseState once per frame through this component's Update.
 */
using UnityEngine;

public class MouseStateUpdater : MonoBehaviour
{
    void Update()
    {
        MouseState.instance.update();
    }
}
