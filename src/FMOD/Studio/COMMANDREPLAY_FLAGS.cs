/*
 * Command replay flags that combine bitwise; NORMAL is zero and sets no option.
 */
using System;

namespace FMOD.Studio
{
	[Flags]
	public enum COMMANDREPLAY_FLAGS : uint
	{
		NORMAL = 0,
		SKIP_CLEANUP = 0x1
	}
}
