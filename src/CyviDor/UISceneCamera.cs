/*
 * A camera type that adds nothing to HostCameraBase except an empty constructor.
 */
namespace CyviDor
{
    public class UISceneCamera : HostCameraBase
	{
		public UISceneCamera ()
		{
		}
	}
}
