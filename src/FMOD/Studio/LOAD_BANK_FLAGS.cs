/*
 * Bank loading flags that combine bitwise; NORMAL is zero and sets no option.
 */
using System;

namespace FMOD.Studio
{
	[Flags]
	public enum LOAD_BANK_FLAGS : uint
	{
		NORMAL = 0,
		NONBLOCKING = 0x1,
		DECOMPRESS_SAMPLES = 0x2
	}
}
