// Part of the engine stand-in (UnityEngine): Screen, SystemInfo and Handheld with fixed plain values of a desktop window.
namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
        Landscape = 3
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public sealed class Screen
    {
        private static int s_Width = 1280;
        private static int s_Height = 720;

        internal static void Reset()
        {
            s_Width = 1280;
            s_Height = 720;
            sleepTimeout = SleepTimeout.SystemSetting;
            orientation = ScreenOrientation.LandscapeLeft;
            fullScreen = false;
        }

        public static int width
        {
            get { return s_Width; }
        }

        public static int height
        {
            get { return s_Height; }
        }

        public static float dpi
        {
            get { return 96f; }
        }

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

        public static bool fullScreen { get; set; }

        /// <summary>
        /// The size is stored at once, so width and height change on the next read; Unity applies a
        /// new resolution only at the end of the frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
            fullScreen = fullscreen;
        }

        /// <summary>
        /// preferredRefreshRate is ignored here; Unity uses it when it sets the display mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            SetResolution(width, height, fullscreen);
        }
    }

    public sealed class SystemInfo
    {
        /// <summary>
        /// Every SystemInfo value except operatingSystem and processorCount is a fixed literal
        /// here, whereas Unity reads them from the actual machine and graphics device.
        /// </summary>
        public static int systemMemorySize
        {
            get { return 4096; }
        }

        public static int graphicsMemorySize
        {
            get { return 1024; }
        }

        public static int graphicsShaderLevel
        {
            get { return 30; }
        }

        public static int graphicsPixelFillrate
        {
            get { return -1; }
        }

        public static string graphicsDeviceVersion
        {
            get { return "OpenGL 2.0 (stand-in)"; }
        }

        public static int graphicsDeviceVendorID
        {
            get { return 0; }
        }

        public static string graphicsDeviceVendor
        {
            get { return "stand-in"; }
        }

        public static string graphicsDeviceName
        {
            get { return "stand-in renderer"; }
        }

        public static int graphicsDeviceID
        {
            get { return 0; }
        }

        public static string operatingSystem
        {
            get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; }
        }

        public static string deviceUniqueIdentifier
        {
            get { return "00000000000000000000000000000000"; }
        }

        public static string deviceModel
        {
            get { return "PC"; }
        }

        public static string deviceName
        {
            get { return "PC"; }
        }

        public static int processorCount
        {
            get { return System.Environment.ProcessorCount; }
        }
    }

    public enum FullScreenMovieControlMode
    {
        Full = 0,
        Minimal = 1,
        CancelOnInput = 2,
        Hidden = 3
    }

    public enum FullScreenMovieScalingMode
    {
        None = 0,
        AspectFit = 1,
        AspectFill = 2,
        Fill = 3
    }

    /// <summary>The device side: there is no movie player here, so no movie is played.</summary>
    public sealed class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            return false;
        }

        public static void Vibrate()
        {
        }
    }
}
