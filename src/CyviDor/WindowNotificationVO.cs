/*
 * Carries a window name together with an optional payload object, which defaults to null.
 */
namespace CyviDor
{
	public class WindowNotificationVO
	{
		public string windowName;
		public object data;
		
		public WindowNotificationVO ()
		{
		}
		
		public WindowNotificationVO(string windowName, object userdata = null)
		{
			this.windowName = windowName;
			data = userdata;
		}
	}
}
