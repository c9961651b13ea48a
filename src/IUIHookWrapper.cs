/*
 * Wrapper that takes hook atlas and sprite data and exposes its container and offset.
 */
using UnityEngine;

public interface IUIHookWrapper : IDispose, IUIWrapper
{
    void setHookData(string atlasName, string spriteName, int pet_rank = 1);

    GameObject getHookContainer();

    Vector3 getHookOffset();
}
