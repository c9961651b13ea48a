// FMOD stand-in (audio device that plays nothing): the core FMOD types the project's FMOD files name but do not hold (RESULT, VECTOR, DSP_STATE, StringWrapper, SPEAKERMODE, CHANNELMASK, DEBUG_FLAGS).
using System;
using System.Runtime.InteropServices;

namespace FMOD
{
	/// <summary>
	/// The stand-in answers OK to every call it serves; the error values are those it can report.
	/// </summary>
	public enum RESULT : int
	{
		OK,
		ERR_EVENT_NOTFOUND,
		ERR_INVALID_HANDLE,
		ERR_INVALID_PARAM,
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct VECTOR
	{
		public float x;
		public float y;
		public float z;
	}

	[Flags]
	public enum DEBUG_FLAGS : uint
	{
		NONE = 0x0,
		ERROR = 0x1,
		WARNING = 0x2,
		LOG = 0x4,
	}

	public enum SPEAKERMODE : int
	{
		DEFAULT,
		RAW,
		MONO,
		STEREO,
		QUAD,
		SURROUND,
		_5POINT1,
		_7POINT1,
		MAX,
	}

	[Flags]
	public enum CHANNELMASK : uint
	{
		FRONT_LEFT = 0x1,
		FRONT_RIGHT = 0x2,
		FRONT_CENTER = 0x4,
		LOW_FREQUENCY = 0x8,
		SURROUND_LEFT = 0x10,
		SURROUND_RIGHT = 0x20,
		BACK_LEFT = 0x40,
		BACK_RIGHT = 0x80,
		BACK_CENTER = 0x100,
	}

	/// <summary>
	/// The state a DSP callback is handed; the stand-in runs no DSP, so nothing fills it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct DSP_STATE
	{
		public IntPtr instance;
		public IntPtr plugindata;
		public uint channelmask;
		public int source_speakermode;
		public IntPtr sidechaindata;
		public int sidechainchannels;
		public IntPtr functions;
		public int systemobject;
	}

	/// <summary>
	/// A pointer to a native UTF-8 string, read as a C# string.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct StringWrapper
	{
		private IntPtr nativeUtf8Ptr;

		public static implicit operator string(StringWrapper fstring)
		{
			return fstring.nativeUtf8Ptr == IntPtr.Zero ? null : Marshal.PtrToStringUTF8(fstring.nativeUtf8Ptr);
		}
	}
}
