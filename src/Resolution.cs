/*
 * Wraps the Win32 EnumDisplaySettings call so that one display mode's width and height can be read
 * into an object and shown as text. Fill takes a one-based index, turns it into Windows'
 * zero-based mode number, fills a marshalled DEVMODE and keeps only its pixel width and height.
 * Calling Fill with 1, 2, 3 and so on walks the modes until it returns false.
 */
using System.Runtime.InteropServices;

namespace DalnoVio
{
    /// <summary>
    /// One display mode, read from the display driver through EnumDisplaySettings.
    /// </summary>
    public class Resolution
    {
        /// <summary>
        /// Width and height stay 0 until a Fill succeeds, and a failed Fill leaves the previous
        /// mode's values in place.
        /// </summary>
        protected int _width;
        protected int _height;

        public int Width
        {
            get { return _width; }
        }

        public int Height
        {
            get { return _height; }
        }

        /// <summary>Reads the display mode with the given index (starting at 1); false past the last mode.</summary>
        public bool Fill(int index)
        {
            DEVMODE mode = new DEVMODE();
            // Windows reads dmSize to tell which DEVMODE layout it was given, so it must be set
            // before the call.
            mode.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));
            // Windows numbers the modes from 0.
            if (!EnumDisplaySettings(null, index - 1, ref mode))
                return false;
            // Bit depth and refresh rate are dropped, so modes that differ only in those give the
            // same Width and Height.
            _width = mode.dmPelsWidth;
            _height = mode.dmPelsHeight;
            return true;
        }

        /// <summary>"WxH", e.g. "1024x768".</summary>
        public override string ToString()
        {
            // For example, 1280 and 1024 give "1280x1024", and an object that was never filled
            // gives "0x0".
            return _width + "x" + _height;
        }

        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        protected static extern bool EnumDisplaySettings(string deviceName, int modeNum, ref DEVMODE devMode);

        /// <summary>
        /// With Sequential layout and Ansi, each ByValTStr field marshals as 32 single-byte
        /// characters, matching the ANSI structure that the Ansi import of EnumDisplaySettings
        /// expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        protected struct DEVMODE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmDeviceName;
            public short dmSpecVersion;
            public short dmDriverVersion;
            public short dmSize;
            public short dmDriverExtra;
            public int dmFields;
            public int dmPositionX;
            public int dmPositionY;
            public int dmDisplayOrientation;
            public int dmDisplayFixedOutput;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmFormName;
            public short dmLogPixels;
            public int dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;
            public int dmDisplayFlags;
            public int dmDisplayFrequency;
            public int dmICMMethod;
            public int dmICMIntent;
            public int dmMediaType;
            public int dmDitherType;
            public int dmReserved1;
            public int dmReserved2;
            public int dmPanningWidth;
            public int dmPanningHeight;
        }
    }
}
