/*
 * Relays a named notification with an attached object to every registered listener, in the order
 * the listener manager returns them. Initialization always reports success and reset does nothing,
 * so the listener list is the only state it keeps.
 */
namespace CyviDor
{
    using System.Collections.Generic;
    /// <summary>
    /// 通知消息行为模块
    /// </summary>
    public class NotifationApplicationController : IApplicationController, INotifationApplicationController
    {
        #region 成员变量

        /// <summary>
        /// 监听器管理器
        /// </summary>
        private ListenersManager<INotifationApplicationControllerEventListener> m_listeners;

        #endregion

        #region 成员函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public NotifationApplicationController()
        {
            m_listeners = new ListenersManager<INotifationApplicationControllerEventListener>(false);
        }

        /// <summary>
        /// 增加监听器
        /// </summary>
        /// <param name="listener">监听器</param>
        public void addApplicationControllerEventListener(INotifationApplicationControllerEventListener listener)
        {
            m_listeners.addListenerObject(listener, 0);
        }

        /// <summary>
        /// 删除监听器
        /// </summary>
        /// <param name="listener">监听器</param>
        public void removeApplicationControllerEventListener(INotifationApplicationControllerEventListener listener)
        {
            m_listeners.removeListenerObject(listener);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public bool doInitialize()
        {
            // Nothing to set up; returns true so callers treat it as initialized.
            return true;
        }

        /// <summary>
        /// 清理控制器中的信息，用以释放内存
        /// </summary>
        /// <remarks>不是Dispose，因为该控制器还会使用！</remarks>
        public void doResetController()
        {
        }

        /// <summary>
        /// 通知收到协议
        /// </summary>
        public void notifyReceiveNotification(string notifacation, object obj)
        {
            // getListenersList(true) is paired with unlockListeners after the loop; the count is
            // read once and null entries are skipped. The string and object are forwarded
            // unchanged, so each listener decides whether the name concerns it.
            List<INotifationApplicationControllerEventListener> listeners = m_listeners.getListenersList(true);
            for (int i = 0, imax = listeners.Count; i < imax; ++i)
            {
                if (listeners[i] != null)
                {
                    listeners[i].onHandleNotification(notifacation, obj);
                }
            }
            m_listeners.unlockListeners();
        }
        #endregion
    }
}
