/*
 * Bit flags for FMOD Studio command capture; NORMAL is zero, with no bits set.
 */
using System;

namespace FMOD.Studio
{
	[Flags]
	public enum COMMANDCAPTURE_FLAGS : uint
	{
		NORMAL = 0,
		FILEFLUSH = 0x1,
		SKIP_INITIAL_STATE = 0x2
	}
}
