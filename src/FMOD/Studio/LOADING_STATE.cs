/*
 * Loading states numbered from zero in declaration order, with UNLOADING first.
 */
namespace FMOD.Studio
{
	public enum LOADING_STATE
	{
		UNLOADING,
		UNLOADED,
		LOADING,
		LOADED,
		ERROR
	}
}
