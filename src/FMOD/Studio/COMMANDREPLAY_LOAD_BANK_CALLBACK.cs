/*
 * Command replay callback that takes a GUID or bank filename and returns the bank through out.
 */
using System;

namespace FMOD.Studio
{
	public delegate RESULT COMMANDREPLAY_LOAD_BANK_CALLBACK(IntPtr replay, IntPtr guid, StringWrapper bankFilename, LOAD_BANK_FLAGS flags, out IntPtr bank, IntPtr userdata);
}
