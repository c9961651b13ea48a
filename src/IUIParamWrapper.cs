/// <summary>
/// Wrapper carrying an arbitrary object parameter with typed bool, int, float and string readers.
/// </summary>
public interface IUIParamWrapper : IDispose, IUIWrapper
{
    void setParam(object value);
    object getParam();

    bool getParamBool();
    int getParamInt();
    float getParamFloat();
    string getParamString();
}
