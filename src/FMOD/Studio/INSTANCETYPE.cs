/*
 * Tags for which kind of FMOD Studio handle a value refers to; NONE is zero.
 */
namespace FMOD.Studio
{
	public enum INSTANCETYPE
	{
		NONE,
		SYSTEM,
		EVENTDESCRIPTION,
		EVENTINSTANCE,
		PARAMETERINSTANCE,
		BUS,
		VCA,
		BANK,
		COMMANDREPLAY
	}
}
