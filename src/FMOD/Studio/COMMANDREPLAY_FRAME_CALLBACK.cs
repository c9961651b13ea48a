/*
 * Command replay frame callback taking a command index, the current time and user data.
 */
using System;

namespace FMOD.Studio
{
	public delegate RESULT COMMANDREPLAY_FRAME_CALLBACK(IntPtr replay, int commandIndex, float currentTime, IntPtr userdata);
}
