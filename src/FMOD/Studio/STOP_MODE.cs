/*
 * Stop modes; ALLOWFADEOUT is zero, so an unset value allows fadeout.
 */
namespace FMOD.Studio
{
	public enum STOP_MODE
	{
		ALLOWFADEOUT,
		IMMEDIATE
	}
}
