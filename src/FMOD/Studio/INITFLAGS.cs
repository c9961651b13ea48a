/*
 * Studio system initialisation flags that combine bitwise; NORMAL requests none of them.
 */
using System;

namespace FMOD.Studio
{
	[Flags]
	public enum INITFLAGS : uint
	{
		NORMAL = 0,
		LIVEUPDATE = 0x1,
		ALLOW_MISSING_PLUGINS = 0x2,
		SYNCHRONOUS_UPDATE = 0x4,
		DEFERRED_CALLBACKS = 0x8
	}
}
