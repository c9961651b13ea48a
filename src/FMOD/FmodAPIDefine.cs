using System;
using System.Runtime.InteropServices;
using System.IO;


namespace FMOD
{
    /// <summary>
    /// Laid out to match FMOD's native async read structure. Native code reads and writes these
    /// fields in this order, so none may be moved, added or resized.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ASYNCREADINFO
    {
        /// <summary>
        /// handle, userdata and buffer are pointer-sized, so the layout shifts with the platform:
        /// 32 bytes on 32-bit, and 56 on 64-bit after padding before userdata and done.
        /// </summary>
        public IntPtr           handle;
        public UInt32           offset;
        public UInt32           sizebytes;
        public Int32            priority;
        public IntPtr           userdata;
        public IntPtr           buffer;
        /// <summary>
        /// The reader reports here how much of sizebytes it actually filled into buffer.
        /// </summary>
        public UInt32           bytesread;
        /// <summary>
        /// A delegate stored here is marshalled as a function pointer. The managed delegate must
        /// stay referenced while native code may call it, or the collector can reclaim it.
        /// </summary>
        public ASYNCREADINFO_DONE_CALLBACK      done;
    }

    /// <summary>
    /// info points at the native ASYNCREADINFO and must be read through that pointer.
    /// </summary>
    public delegate RESULT ASYNCREADINFO_DONE_CALLBACK(IntPtr info, RESULT result);
    // <summary>
    // 3D attributes, position, velocity and orientation.
    // </summary>
    //
    // <remarks>
    // Users can velocity or forwards to zero if they want to turn off doppler,
    // or be used simply as a 3D position structure.
    // forwards and up vectors can also be zero and unused if the user is using
    // FMOD_INIT_3D_RIGHTHANDED.
    // Position, velocity and orientation are in world space. World space is user
    // definable using FMOD's coordinate system functionality, by default
    // it is left-handed with units in meters.
    // <p>
    // forwards and up vectors must be unit length (magnitude of 1) and perpendicular to each other.
    // <p>
    // Vectors that are of the wrong scale, not perpendicular, or are zero length may cause the 3D
    // spatialization, doppler or other 3D effects to not function correctly! Such as reduced or
    // silent volume, bad panning, or strange reverb. To normalize a vector (scale it so that its
    // length is 1), call the VECTOR::normalize member function.
    // <p>
    // NOTE! Do not set pos, vel, forwards or up to uninitialized values! Set them to 0 if they are to be unused.
    // <p>
    // When using FMOD_INIT_3D_RIGHTHANDED as a System init flag, remember that sound in front of the user
    // is down the -Z axis, not +Z axis which is the FMOD default for FMOD_INIT_3D_LEFTHANDED.
    // <p>
    // <b>Platform Specific</b> <br>
    // XBOX, PS2, GameCube, PSP and WII. Only position and velocity are used (forwards and up are zero.
    // </remarks>
    //
    // <example>
    // <b>Stationary sound emitter</b>
    // <code>
    // attr.position.x = 0;
    // attr.position.y = 0;
    // attr.position.z = 0;
    // attr.velocity.x = 0;
    // attr.velocity.y = 0;
    // attr.velocity.z = 0;
    // attr.forwards.x = 0;
    // attr.forwards.y = 0;
    // attr.forwards.z = 1;
    // attr.up.x       = 0;
    // attr.up.y       = 1;
    // attr.up.z       = 0;
    // </code>
    //
    // <p>
    // <b>Stationary listener</b>
    // <code>
    // listenerattr.position.x = 0;
    // listenerattr.position.y = 0;
    // listenerattr.position.z = 0;
    // listenerattr.velocity.x = 0;
    // listenerattr.velocity.y = 0;
    // listenerattr.velocity.z = 0;
    // listenerattr.forwards.x = 0;
    // listenerattr.forwards.y = 0;
    // listenerattr.forwards.z = 1;
    // listenerattr.up.x       = 0;
    // listenerattr.up.y       = 1;
    // listenerattr.up.z       = 0;
    // </code>
    // </example>
    [StructLayout(LayoutKind.Sequential)]
    public struct ATTRIBUTES_3D
    {
        /// <summary>
        /// Four VECTORs in this order, each three floats, make 48 bytes that native code reads by
        /// position.
        /// </summary>
        public VECTOR       position;
        public VECTOR       velocity;
        public VECTOR       forward;
        public VECTOR       up;
    }
    /// <summary>
    /// Called from native code with the channel pointer and a distance. The returned float is the
    /// volume applied at that distance.
    /// </summary>
    public delegate float CB_3D_ROLLOFFCALLBACK(IntPtr channelraw, float distance);
    /// <summary>
    /// Members number from 0 in order and reach native code as ints, so END is 0 and MAX is 4.
    /// Reordering or inserting shifts every later value.
    /// </summary>
    public enum CHANNELCONTROL_CALLBACK_TYPE
    {
        END,                      /* Called when a sound ends. */
        VIRTUALVOICE,             /* Called when a voice is swapped out or swapped in. */
        SYNCPOINT,                /* Called when a syncpoint is encountered.  Can be from wav file markers. */
        OCCLUSION,                /* Called when the channel has its geometry occlusion value calculated.  Can be used to clamp or change the value. */

        /* --------------------------------------------------------------------------------------------------------------------------
           Useful information.
           For every callback type, the other parameters of the FMOD Channel::setCallback function are passed as arguments to the callback.
           Arg1 and arg2 are different for each different callback type.

           FMOD_CHANNELCONTROL_CALLBACK_END     : arg1 = (int)0,             arg2 = (int)0
           FMOD_CHANNELCONTROL_CALLBACK_VIRTUALVOICE : arg1 = (int)isVirtual,     arg2 = (int)0
           FMOD_CHANNELCONTROL_CALLBACK_SYNCPOINT    : arg1 = (int)syncpointindex,arg2 = (FMOD_SYNCPOINT*)syncpointhandle
           FMOD_CHANNELCONTROL_CALLBACK_OCCLUSION    : arg1 = (FMOD_VECTOR*)direct,    arg2 = (FMOD_VECTOR*)reverb
           -------------------------------------------------------------------------------------------------------------------------- */

        MAX,                      /* Maximum number of callback types supported. */
    }

    /*
    FMOD_CHANNELCONTROL_TYPE
    */
    public enum CHANNELCONTROL_TYPE
    {
        /// <summary>
        /// CHANNEL is 0 and CHANNELGROUP is 1; these are the values a callback's controltype
        /// carries.
        /// </summary>
        CHANNEL,                  /* Type representing a channel handle. */
        CHANNELGROUP,             /* Type representing a channel group handle. */
    }

    /*
    FMOD_CHANNELORDER
        */
    public enum CHANNELORDER
    {
        /// <summary>
        /// Numbered 0 to 6 in order. MAX counts the orderings and is not an ordering itself.
        /// </summary>
        DEFAULT,                  /* CHANNEL_ORDER_DEFAULT. L, R, C, LFE, LS, RS, RL, RR (as per FMOD defined 7.1 speaker layout). */
        WAVEFORMAT,               /* CHANNEL_ORDER_WAVEFORMAT.标准wave格式编码. */
        PROTOOLS,                 /* CHANNEL_ORDER_PROTOOLS. L, C, R, -, LS, RS, LFE. */
        ALLMONO,                  /* CHANNEL_ORDER_ALLMONO. Mono, Mono, Mono, Mono, Mono, Mono, Mono (each channel all the way up to 63 channels). */
        ALLSTEREO,                /* CHANNEL_ORDER_ALLSTEREO. L+R, L+R, L+R, L+R, L+R, L+R, L+R (each pair of channels all the way up to 63 channels). */
        ALSA,                     /* CHANNEL_ORDER_ALSA. L, R, LS, RS, C, LFE. */
        MAX,                      /* Maximum number of channel orderings supported. */
    }

    /// <summary>
    /// commanddata1 and commanddata2 mean different things per type, as listed on
    /// CHANNELCONTROL_CALLBACK_TYPE, so check type before casting them. Keep the delegate
    /// referenced while it is registered.
    /// </summary>
    public delegate RESULT CHANNEL_CALLBACK(IntPtr channelraw, CHANNELCONTROL_TYPE controltype, CHANNELCONTROL_CALLBACK_TYPE type, IntPtr commanddata1, IntPtr commanddata2);

    // <summary>
    // Small structure to represent complex numbers for use with DSP inspection.
    // </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct COMPLEX
    {
        /// <summary>
        /// Eight bytes, real then imaginary; an array of 1024 such values spans 8192 bytes.
        /// </summary>
        public float           real;
        public float           imag;
    }

    // <summary>
    // Called by FMOD to pass text based error or warning messages back to the user.
    // </summary>
    //
    // <remarks>
    // With this callback you can capture the error output of FMOD and handle it in a custom way.
    // This can be useful if you do not have a debug console open, or need to log runtime issues to
    // file for bug reporting.
    // By default (if FMOD_DEBUG_MODE_CALLBACK is not specified), FMOD will print debug messages
    // to the console, which for windows is output via OutputDebugString unless a user
    // console is attached to the application. See FMOD_DEBUGMODE / Debug_Initialize for more information on debug logging.
    // <p>
    // The callback is also called for <b>every</b> memory allocation or free, with a flags type of
    // FMOD_DEBUG_MEMORY which is useful for debugging memory usage or for when tracking down
    // memory leaks.
    // </remarks>
    // <example>
    // tty.cpp
    // </example>
    //
    // <param name="flags">Type of message being sent from FMOD.</param>
    // <param name="file">File from which this function is called, represented as a null terminated string.</param>
    // <param name="line">Line number at which this function is called.</param>
    // <param name="func">Function from which this function is called, represented as a null terminated string.</param>
    // <param name="message">Message text, represented as a null terminated string.</param>
    public delegate RESULT DEBUG_CALLBACK(FMOD.DEBUG_FLAGS flags, string file, int line, string func, string message);

    // <summary>
    // Specify the destination of log output when using FMOD_DEBUG_LEVEL.
    // </summary>
    //
    // <remarks>
    // When a debug version of the FMOD library is being used, it is possible to change the
    // behaviour of where the logging information goes.<br>By default, a debug build of FMOD automatically opens a tty
    // output window which logging is sent to.  However this can be overridden to a text file, network host or custom callback.
    // </remarks>
    public enum DEBUG_MODE
    {
        /// <summary>
        /// TTY is 0, FILE is 1 and CALLBACK is 2. CALLBACK is the mode that routes output to a
        /// DEBUG_CALLBACK.
        /// </summary>
        TTY,              /* Default log location for each platform (i.e. Visual Studio output window, stderr, console...) */
        FILE,             /* Write log to specified file path. */
        CALLBACK,         /* Call specified callback with log information. */
    }

    /// <summary>
    /// These bit flags combine: a state of 3 means the device is both connected and the default.
    /// </summary>
    [Flags]
    public enum DRIVER_STATE : uint
    {
        CONNECTED           = 1,       /* Device is currently plugged in. */
        DEFAULT             = 2,       /* Device is the users preferred choice. */
    }
    // <summary>
    // Specifies what type a DSP unit input or output is.  The types of DSP connection.
    // </summary>
    public enum DSPCONNECTION_TYPE
    {
        /// <summary>
        /// Values run 0 to 3 in order. MAX, at 4, is a count and not a connection type.
        /// </summary>
        STANDARD,                    /* Default.  Standard connection from unit output to another unit input. */
        SIDECHAIN,                   /* Sidechain.  Special connection from unit output to sidechain unit input. */
        SEND,                        /* Send. */
        SEND_SIDECHAIN,              /* Sidechain. */
        MAX,                         /* Maximum number of DSP connection types supported. */
    }
    // <summary>
    // DSP buffer structure used to declare custom in/out buffers for DSP and DSPConnection::setMixMatrix.
    // </summary>
    //
    // <remarks>
    // Use within FMOD_DSP_STATE_DSP_READCALLBACK as well as with System::createDSP or DSPConnection::setMixMatrix
    // if using custom speaker configurations.
    // <p>
    // For DSPConnection::setMixMatrix it is only necessary to set the channel count member of this structure.
    // 'buffernumchannels' and 'bufferchannelmask' are ignored in this case.
    // </remarks>
    [StructLayout(LayoutKind.Sequential)]
    public struct DSP_BUFFER_ARRAY
    {
        /// <summary>
        /// numbuffers is the entry count for each of the three arrays below, one entry per buffer.
        /// </summary>
        public int                   numbuffers;
        public int[]                 buffernumchannels;
        public CHANNELMASK[]         bufferchannelmask;
        public IntPtr[]              buffers;
        public SPEAKERMODE           speakermode;
    }

    // <summary>
    // DSP Channel Mix unit channel matrix preset values.
    // </summary>
    //
    // <remarks>
    // These output matrixes are useful for passing to DSP.SetChannelFormat for setting up custom speaker configurations without having to
    // manually create a matrix of weightings, or for setting the DSP Channel Mix unit into a mode that doesn't require a matrix to be specified.<br>
    // Using one of these will force the Channel Mix effect to use a matrix.
    // </remarks>
    public enum DSP_CHANNELMIX_OUTPUT
    {
        /// <summary>
        /// DEFAULT is 0 and the ALL values follow from 1 in order, so ALLLFE is 6.
        /// </summary>
        DEFAULT,                            /* Default output channel assignments based on output speaker mode. */
        /*
            The following values are NOT matrixes as they don't require one. They will only work on Channel Mix and will behave as if the channelcount
            data in the matrix is not set.  This means passing it as DSP.SetChannelFormat will make it 'not set the values', and it will reconfigure as normal.
        */
        ALLMONO,                            /* All channels are mixed to a single mono channel. */
        ALLSTEREO,                          /* All source channels are summed and then mixed to stereo. */
        ALLQUAD,                            /* All source channels are mixed to quad. */
        ALL5POINT1,                         /* All source channels are mixed to 5.1. */
        ALL7POINT1,                         /* All source channels are mixed to 7.1. */
        ALLLFE,                             /* All source channels are mixed to LFE. */
    }

    public enum DSP_CHORUS
    {
        /// <summary>
        /// Each member is a parameter index for the chorus unit: MIX 0, RATE 1, DEPTH 2. The ranges
        /// apply to the float written at that index.
        /// </summary>
        MIX,                    /* 0 to 100. Mix value. */
        RATE,                   /* 0 to 20. modulation rate in hz. */
        DEPTH                    /* 0 to 100. Chorus depth. */
    }

    public enum DSP_COMPRESSOR
    {
        /// <summary>
        /// Parameter indices run from THRESHOLD at 0 to LINKED at 6. Moving a member would send
        /// values to the wrong parameter.
        /// </summary>
        THRESHOLD,
        RATIO,                  /* 1 to 50. Ratio against the amount the signal is scaled. Default: 10.0f. */
        ATTACK,                 /* 0.1 to 500. Time to ease into the compression in ms. Default: 50.0f. */
        RELEASE,                /* 10 to 5000. Time to end the compression in ms. Default: 50.0f. */
        GAINMAKEUP,            /* 0 to 100. Make up gain applied after limiting in dB. Default: 0.0f. */
        USESIDECHAIN,         /* 0 = off, 1 = on. (and additionally requires the sidechain to be fed data. See Channel::addDSP and the DSP architecture guide. Default: 0 (off). */
        LINKED,      /* 0 = process channels independently, 1 = link channels. */
    }

    public enum DSP_CONVOLUTION_REVERB
    {
        /// <summary>
        /// IR is index 0, WET is 1 and DRY is 2.
        /// </summary>
        IR,
        WET,        /* -80 to 10. Default = 0. Wet signal in dB of FMOD's internal reverberator. */
        DRY,        /* -80 to 10. Default = 0. Dry signal level in dB. */
    }

    // <summary>
    // DSP state structure passed into read and create callbacks for DSP.
    // </summary>
    //
    // <remarks>
    // Pointer to this structure is a parameter of DSP_READ_CALLBACK and DSP_CREATE_CALLBACK. <br>
    // See FMOD_DSP_STATE_DSPINSTANCE_TYPE for instructions on how to translate this to Common or Effect implementation.
    // </remarks>
    public delegate RESULT DSP_CREATECALLBACK(ref DSP_STATE dsp_state);

    // <summary>
    // Real to complex convertor for DFT callback.
    // </summary>
    //
    // <remarks>
    // Callback implementing a real to complex DFT.
    // <p>
    // <b>Note</b> Input data is expected to be windowed.
    // </remarks>
    public delegate RESULT DSP_DFT_FFTREAL(ref DSP_STATE dsp_state, int size, IntPtr signal, IntPtr dft, IntPtr window, int signalhop);

    // <summary>
    // Complex to real convertor for DFT callback.
    // </summary>
    //
    // <remarks>
    // Callback implementing a complex to real DFT.
    // <p>
    // <b>Note</b> Output data is expected to be windowed.
    // </remarks>
    public delegate RESULT DSP_DFT_IFFTREAL(ref DSP_STATE dsp_state, int size, IntPtr dft, IntPtr signal, IntPtr window, int signalhop);

    /// <summary>
    /// LEVEL is the only parameter, at index 0.
    /// </summary>
    public enum DSP_DISTORTION
    {
        /*
        0 to 1. Default = 0.5. Distortion value.
          */
        LEVEL,
    }

    public enum DSP_ECHO
    {
        /// <summary>
        /// Indices run 0 to 3 from DELAY to WETLEVEL. DELAY at its default of 500 ms repeats twice
        /// per second.
        /// </summary>
        DELAY, /* Echo delay in ms. 10 to 5000. Default = 500. */
        FEEDBACK, /* Echo decay per delay. 0 to 100. 100.0 = No decay, 0.0 = total decay (ie simple 1 line delay). Default = 50.0. */
        DRYLEVEL, /* Original sound volume in dB. -80.0 to 10.0. Default = 0.0. */
        WETLEVEL, /* Volume of echo signal to pass to output.  -80.0 to 10.0. Default = 0.0. */
    }

    public enum DSP_ENVELOPEFOLLOWER
    {
        /// <summary>
        /// Indices run 0 to 3 in declared order.
        /// </summary>
        ATTACK, /* Time to react to an increase in signal level. */
        RELEASE, /* Time to react to a decrease in signal level. */
        ENVELOPE, /* Last/current envelope value. */
        USESIDECHAIN, /* 0 = off, 1 = on. (and additionally requires the sidechain to be fed data. See Channel::addDSP and the DSP architecture guide. */
    }

    public enum DSP_FFT
    {
        /// <summary>
        /// Indices run 0 to 3 in order. At a 48000 Hz rate, the default 2048 window spans about
        /// 42.7 ms and gives bins about 23.4 Hz apart.
        /// </summary>
        WINDOWSIZE, /* Window size of 'short time' FFT.  128, 256, 512, 1024, 2048, 4096. Default = 2048. */
        WINDOWTYPE, /* Window type of 'short time' FFT.  Filter shape which controls trade off between abrupt cutoff smearing vs.pre-post ringing. */
        SPECTRUMDATA, /* Pointer to float * that receives the spectrum.  Alloc and free by user. */
        DOMINANT_FREQ, /* Float representing the dominant frequency. */
    }

    public enum DSP_FFT_WINDOW
    {
        /// <summary>
        /// These values, 0 to 5, are what WINDOWTYPE takes. In the formulas, n runs over a window
        /// of N samples.
        /// </summary>
        RECT,       /* w[n] = 1.0 */
        TRIANGLE,   /* w[n] = TRI(2n/N) */
        HAMMING,    /* w[n] = 0.54 - (0.46 * COS(n/N) ) */
        HANNING,    /* w[n] = 0.5 *  (1.0 - COS(n/N) ) */
        BLACKMAN,   /* w[n] = 0.42 - (0.5 * COS(n/N) ) + (0.08 * COS(2.0 * n/N) ) */
        BLACKMANHARRIS, /* w[n] = 0.35875 - (0.48829 * COS(1.0 * n/N)) + (0.14128 * COS(2.0 * n/N)) - (0.01168 * COS(3.0 * n/N)) */
    }

    public enum DSP_FLANGE
    {
        /// <summary>
        /// MIX is 0, DEPTH 1 and RATE 2. This order differs from DSP_CHORUS, where RATE is 1.
        /// </summary>
        MIX,                  /* 0 to 100. Volume of echo signal to pass to output.  Default = 50.0. */
        DEPTH,                /* 0.01 to 1. Flange depth. Anything above 0.02 probably unpleasant.  Default = 1.0. */
        RATE,                 /* 0 to 20. Flange speed in hz. */
    }

    /// <summary>
    /// Native code calls this with a parameter index. The callback writes the result through value
    /// and may put text into the buffer that valuestr points to.
    /// </summary>
    public delegate RESULT DSP_GETPARAM_BOOL_CALLBACK(ref DSP_STATE dsp_state, int index, ref bool value, IntPtr valuestr);
}
