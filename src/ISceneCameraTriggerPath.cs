/// <summary>
/// Ordered camera path: points and times are read by index up to getPathCount, and each index has
/// its own tween methods for position, rotation, offset and FOV. A smoothing time, smoothing
/// methods and a reset time apply to the path as a whole.
/// </summary>
public interface ISceneCameraTriggerPath
{
    float getTime(int index);
    ISceneCameraPoint getPathPoint(int index);

    float getSmoothTime();
    UITweener.Method getSmoothPositionMethod();
    UITweener.Method getSmoothRotationMethod();
    UITweener.Method getSmoothOffsetMethod();
    UITweener.Method getSmoothFOVMethod();

    float getResetTime();

    int getPathCount();

    void setPositionMethod(int index, UITweener.Method method);
    void setRotationMethod(int index, UITweener.Method method);
    void setOffsetMethod(int index, UITweener.Method method);
    void setFOVMethod(int index, UITweener.Method method);

    UITweener.Method getPositionMethod(int index);
    UITweener.Method getRotationMethod(int index);
    UITweener.Method getOffsetMethod(int index);
    UITweener.Method getFOVMethod(int index);
}
