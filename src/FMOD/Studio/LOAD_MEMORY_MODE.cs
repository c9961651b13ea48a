/*
 * Internal choice between two memory loading modes; LOAD_MEMORY is zero and the default.
 */
namespace FMOD.Studio
{
	internal enum LOAD_MEMORY_MODE
	{
		LOAD_MEMORY,
		LOAD_MEMORY_POINT
	}
}
