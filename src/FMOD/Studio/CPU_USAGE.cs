/*
 * Plain struct of FMOD Studio CPU usage figures, one float per subsystem.
 */
namespace FMOD.Studio
{
	public struct CPU_USAGE
	{
		public float dspUsage;

		public float streamUsage;

		public float geometryUsage;

		public float updateUsage;

		public float studioUsage;
	}
}
