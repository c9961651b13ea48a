/*
 * Runtime tween handle contract: set a target, parameter and completion listener, play forward or
 * reversed with an optional skip, advance through update with elapsed time, then complete, stop,
 * kill or recycle it.
 */
using UnityEngine;

public interface IUITweenWrapper
{
    string debugName { get; set; }

    bool isPlaying { get; }

    void setTarget(GameObject go);

    GameObject getTarget();

    void setParam(object value);

    object getParam();

    bool getParamBool();
    int getParamInt();
    float getParamFloat();
    string getParamString();

    void setListener(IUITweenWrapperEventListener listener);
    IUITweenWrapperEventListener getListener();

    void clear();

    /// <summary>
    /// Reverse and skip both default to false, so a bare play call runs forward without skipping.
    /// </summary>
    void play(bool reverse = false, bool skip = false);
    void update(float deltaTime);
    bool isComplete();
    void complete();

    void stop();

    void kill();

    void setRecycleType(UITweenDefines.RecycleType value);
    void doRecycleDirectly();

    void preCreate();

    bool isDataAvailable();
}
