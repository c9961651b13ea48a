namespace CyviDor
{
	/// <summary>
	/// Abstract class for initializer
	/// </summary>
	public class BaseInitializer : IInitializer
	{
		/// <summary>
		/// Listener
		/// </summary>
		protected IInitializerEventListener m_listener;

		/// <summary>
		/// Constructor
		/// </summary>
		public BaseInitializer() {}

		/// <summary>
		/// Register listener
		/// </summary>
		/// <param name="listener">Listener</param>
		public void setInitializerEventListener(IInitializerEventListener listener)
		{
			// Only one listener is held; passing null stops all notifications.
			m_listener = listener;
		}

		/// <summary>
		/// Notify success state
		/// </summary>
		protected void notifySuccess()
		{
			// With no listener set, each notify call does nothing, so a subclass can report
			// without checking.
			if (m_listener != null) {
				// The initializer passes itself as the sender, so one listener can tell several
				// initializers apart.
				m_listener.onInitializeCompleted(this);
			}
		}

		/// <summary>
		/// Notify progress state
		/// </summary>
		/// <param name="name"></param>
		protected void notifyProgress(string name)
		{
			// The name is passed on unchanged; null or empty is not checked.
			if (m_listener != null) {
				m_listener.onInitializeProgress(this, name);
			}
		}

		/// <summary>
		/// Notify error state
		/// </summary>
		/// <param name="error"></param>
		protected void notifyError(string error)
		{
			// Reporting an error does not stop the initializer. Nothing here blocks a later
			// notifySuccess call.
			if (m_listener != null) {
				m_listener.onInitializeError(this, error);
			}
		}
		
		/// <summary>
		/// Start
		/// </summary>
		public virtual void startup() {}
	}
}
