/*
 * Event instance callback signature; type selects the kind, and parameters carries its data.
 */
using System;

namespace FMOD.Studio
{
	public delegate RESULT EVENT_CALLBACK(EVENT_CALLBACK_TYPE type, IntPtr eventInstance, IntPtr parameters);
}
