/*
 * Playback states numbered in declaration order; PLAYING is zero and therefore the default.
 */
namespace FMOD.Studio
{
	public enum PLAYBACK_STATE
	{
		PLAYING,
		SUSTAINING,
		STOPPED,
		STARTING,
		STOPPING
	}
}
