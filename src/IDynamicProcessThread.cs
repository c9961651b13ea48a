/// <summary>
/// 动态过程线程。实现了该接口的类不要使用构造函数初始化任何数据，须初始化状态时，使用起始函数。
/// </summary>
public interface IDynamicProcessThread
{
    void active();
    void deactive();
    /// <summary>
    /// Priority is a plain int, and this interface sets no range for it.
    /// </summary>
    int getPriority();
    bool update(float deltaTime);
}
