/*
 * Game moments that can trigger a loader; None is zero and the default.
 */
namespace FMODUnity
{
	public enum LoaderGameEvent
	{
		None,
		LevelStart,
		LevelEnd,
		TriggerEnter,
		TriggerExit
	}
}
