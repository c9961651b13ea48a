/*
 * Raw native pointers to a plugin instance's name and its DSP object.
 */
using System;

namespace FMOD.Studio
{
	public struct PLUGIN_INSTANCE_PROPERTIES
	{
		public IntPtr name;

		public IntPtr dsp;
	}
}
