/*
 * Camera keyframe whose distance, rotation, offset, position and FOV are each optional, with a has
 * method to check before calling the getter. Optional left and right handles can be set or
 * cleared, and applyTo takes a HostCameraBase.
 */
using UnityEngine;

public interface ISceneCameraPoint
{
    bool hasCameraDistance();
    bool hasCameraRotation();
    bool hasCameraOffset();
    bool hasCameraPosition();
    bool hasCameraFOV();

    float getCameraDistance();
    Vector3 getCameraRotation();
    Vector3 getCameraOffset();
    Vector3 getCameraPosition();
    float getCameraFOV();

    bool hasLeftHandle();
    Vector3 getLeftHandle();
    void setLeftHandle(Vector3 value);
    void clearLeftHandle();

    bool hasRightHandle();
    Vector3 getRightHandle();
    void setRightHandle(Vector3 value);
    void clearRightHandle();

    void applyTo(HostCameraBase hostCamera);
}
