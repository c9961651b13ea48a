/*
 * Programmer sound data: a name wrapper, a native sound pointer and a subsound index.
 */
using System;

namespace FMOD.Studio
{
	public struct PROGRAMMER_SOUND_PROPERTIES
	{
		public StringWrapper name;

		public IntPtr sound;

		public int subsoundIndex;
	}
}
