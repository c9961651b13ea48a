/*
 * Base contract for every UI wrapper: depth and alpha each come as settable basic and local values
 * plus a read-only global value, alongside pivot, position, size and visibility. Wrappers form a
 * tree through addChild and removeChild, and report initialization to a listener.
 */
using UnityEngine;

public interface IUIWrapper : IDispose
{
    int basicDepth { get; set; }

    int localDepth { get; set; }

    int globalDepth { get; }

    UIWidget.Pivot pivot { get; set; }

    bool visible { get; }

    float x { get; set; }

    float y { get; set; }

    int width { get; set; }

    int height { get; set; }

    float basicAlpha { get; set; }

    float localAlpha { get; set; }

    float globalAlpha { get; }

    void show();

    void hide();

    //这个调用addChild之后要调用resize系列函数才有效果
    bool addChild(IUIWrapper wrapper, bool init = true);

    bool removeChild(IUIWrapper wrapper);

    void initChildrenForced();

    GameObject gameObject { get; }
    bool isInitialized();
    /// <summary>
    /// The setter takes a single listener rather than adding to a list.
    /// </summary>
    void setInitializeEventListener(IUIWrapperInitializeEventListener listener);

    void resize();
}

//这个事件触发的时候，wrapper的各种信息已经确定，wrapper的层级关系并不确定
//basicInitialized在wrapper添加到父级容器之后再执行调用
//totalInitialized在更高一级的wrapper添加到父级容器之后再执行调用，所以一般需要父节点先被初始化，然后再对子节点初始化
public interface IUIWrapperInitializeEventListener
{
    void onUIWrapperBasicInitialized(IUIWrapper wrapper);
    void onUIWrapperTotalInitialized(IUIWrapper wrapper);
}
