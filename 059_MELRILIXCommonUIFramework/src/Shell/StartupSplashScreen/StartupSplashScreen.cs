/*
 * Shows a native Win32 popup window that holds a bitmap while the application starts, and animates
 * a "Loading" text on it until it is closed. `Open` picks a bitmap resource from configuration,
 * makes it the window class's background brush, then creates a popup sized to the bitmap and
 * centred on the screen. `Open` also starts a one-second timer whose `CheckTimer` callback draws
 * onto the window handle from a thread-pool thread, advancing `waitCounter` on each tick. `Close`
 * and `Dispose` dispose the timer and destroy the window. `Dispose` calls `Close` only while a
 * handle is still set, and the `disposed` flag makes later calls do nothing.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using System.Configuration;

#endregion

namespace MELRILIX.CommonUIFramework.Shell.StartupSplashScreen
{
    /// <summary>
    /// Control to show splash screen
    /// </summary>
    public partial class StartupSplashScreen : IDisposable
    {
        /// <summary>
        /// Static, so it is shared by every instance. It holds the text drawn up to the previous
        /// tick, and `CheckTimer` measures it to place the next dot.
        /// </summary>
        static string previousText = "";
        // ----------------------------
        //          Win32 API 
        //-----------------------------

        #region Win32 API

        // Useful constant.
        static readonly IntPtr IDC_ARROW = new IntPtr(32512);

        // Window procedure to handle messages posted to the window.
        static readonly WindowProc _splashWndProc = new WindowProc(
            NativeMethods.DefWindowProc);

        /// <summary>
        /// Indices for `GetSystemMetrics` that return the primary screen's width and height in
        /// pixels.
        /// </summary>
        private const int SM_CXSCREEN = 0;
        private const int SM_CYSCREEN = 1;
        /// <summary>
        /// Combined as the class style, these redraw the whole window when its width or height
        /// changes.
        /// </summary>
        private const int CS_HREDRAW = 1;
        private const int CS_VREDRAW = 2;
        private const uint WS_EX_PALETTEWINDOW = 384u;
        /// <summary>
        /// A popup has no border or caption, and the visible style shows the window as soon as it
        /// is created.
        /// </summary>
        private const uint WS_POPUP = 0x80000000;
        private const uint WS_VISIBLE = 0x10000000;

        /// <summary>
        /// Declared as a class so it is marshalled by reference to `RegisterClassEx`. `cbSize`
        /// starts at the marshalled size, which the native call expects in that field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        [SuppressMessage("Microsoft.Design", "CA1049:TypesThatOwnNativeResourcesShouldBeDisposable")]
        class WNDCLASSEX {
            public int cbSize = Marshal.SizeOf(typeof(WNDCLASSEX));
            public int style;

            /// <summary>
            /// Marshalled as a function pointer. The static readonly `_splashWndProc` field keeps
            /// the delegate reachable so it is not collected while the window exists.
            /// </summary>
            [MarshalAs(UnmanagedType.FunctionPtr)]
            public WindowProc lpfnWndProc;
            public int cbClsExtra;
            public int cbWndExtra;
            public IntPtr hInstance;
            public IntPtr hIcon;
            public IntPtr hCursor;
            public IntPtr hbrBackground;
            public string lpszMenuName;
            public string lpszClassName;
            public IntPtr hSmIcon;
        }

        /// <summary>
        /// Returns a class atom, or zero on failure. Registering a class name that already exists
        /// in the same module also fails, so a second `Open` in one process gets zero.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Unicode)]
        private static extern short RegisterClassEx(WNDCLASSEX lpWndClass);

        [DllImport("User32.dll")]
        private static extern bool DestroyWindow(IntPtr hWnd);

        /// <summary>
        /// Binds `GetObjectW` to a `BITMAP` buffer so the call fills in the bitmap's dimensions.
        /// </summary>
        [DllImport("Gdi32.dll", EntryPoint = "GetObjectW", CharSet = CharSet.Unicode)]
        private static extern int GetBitmapInformation(IntPtr hgdiobj, int cbBuffer, ref BITMAP lpvObject);

        delegate IntPtr WindowProc(
            IntPtr hWnd,
            int Msg,
            IntPtr wParam,
            IntPtr lParam);

        #endregion

        #region Splash screen resources

        /// <summary>
        /// `Open` loads 101 when `OPInstall` is not true. With `OPInstall` true it loads 102 for
        /// `en-CA` and 103 for `en-US` or any other culture.
        /// </summary>
        private const int BitmapResourceId = 101;
        private const int BitmapResourceIdforCandada = 102;
        private const int SplashScreenResourceId = 102;
        private const int BitmapResourceOPId = 103;
        private const string SplashScreenResourceType = "PNG";
        /// <summary>
        /// This name is used both to register the window class and to create the window, so both
        /// uses must stay the same.
        /// </summary>
        private const string SplashScreenClassName = "WpfSplashScreen";

        #endregion


        //-------------------------------------
        //        Splash screen methods
        //-------------------------------------
        
        #region SplashScreen methods
        /// <summary>
        /// Create the Win32 Window and setup the timer to poll on it.
        /// </summary>
        public void Open()
        {
            // Handle of the module that holds the bitmap resources and under which the window
            // class is registered.
            IntPtr hInstance = Marshal.GetHINSTANCE(typeof(StartupSplashScreen).Module);

            int horizontal;
            int vertical;
            IntPtr hBrush;
            IntPtr hBitmap;
            BITMAP bitmap = new BITMAP();

            // `TryParse` leaves `opInstall` false for a missing or unparsable value. For example,
            // "True" and "true" give true, while "yes" gives false.
            bool opInstall = false;
            if (ConfigurationManager.AppSettings["OPInstall"] != null)
            {
                bool.TryParse(ConfigurationManager.AppSettings["OPInstall"], out opInstall);
            }

            if (!opInstall)
            {
                hBitmap = NativeMethods.LoadBitmap(hInstance, new IntPtr(BitmapResourceId));
            }
            else
            {
                // Falls back to `en-US` when `ProductCultureName` is absent.
                string cultureName = ENGLISH_US;
                if (ConfigurationManager.AppSettings["ProductCultureName"] != null)
                {
                    cultureName = ConfigurationManager.AppSettings["ProductCultureName"].ToString();
                }

                if (cultureName.Equals(ENGLISH_US))
                {
                    hBitmap = NativeMethods.LoadBitmap(hInstance, new IntPtr(BitmapResourceOPId));
                }
                else if (cultureName.Equals(ENGLISH_CANADA))
                {
                    hBitmap = NativeMethods.LoadBitmap(hInstance, new IntPtr(BitmapResourceIdforCandada));
                }
                else
                {
                    hBitmap = NativeMethods.LoadBitmap(hInstance, new IntPtr(BitmapResourceOPId));
                }
            }


            // Create a paint brush based on the mage.
            hBrush = NativeMethods.CreatePatternBrush(hBitmap);

            // Lookup what the bitmap is toobtain the width/height
            GetBitmapInformation(hBitmap, Marshal.SizeOf(typeof(BITMAP)), ref bitmap);
            // The pattern brush does not depend on the bitmap after creation, so the bitmap is
            // deleted once its size has been read.
            NativeMethods.DeleteObject(hBitmap);

            // Get the Width and Height.
            horizontal = bitmap.bmWidth;
            // If `LoadBitmap` returned zero, `GetObjectW` fails and the zero-initialised struct
            // gives a width and height of 0.
            vertical = bitmap.bmHeight;

            // Setup WNDCLASSEX structure.
            WNDCLASSEX wndclass = new WNDCLASSEX();
            wndclass.style = CS_HREDRAW | CS_VREDRAW;
            wndclass.lpfnWndProc = _splashWndProc;
            wndclass.cbClsExtra = 0;
            wndclass.cbWndExtra = 0;
            wndclass.hInstance = hInstance;
            wndclass.hCursor = NativeMethods.LoadCursor(IntPtr.Zero, IDC_ARROW);
            wndclass.hbrBackground = hBrush;
            wndclass.lpszClassName = SplashScreenClassName;
            wndclass.lpszMenuName = string.Empty;

            // Register the Splash window class.
            short result = RegisterClassEx(wndclass);

            // When registration fails, no window or timer is created: `_splashScreenHwnd` stays
            // zero and `_splashTimer` stays null.
            if (result != 0)
            {
                // Create the splash window.

                int screenWidth = NativeMethods.GetSystemMetrics(SM_CXSCREEN);
                int screenHeight = NativeMethods.GetSystemMetrics(SM_CYSCREEN);
                // Centres the window on the screen. For example, a 1920×1080 screen and a 600×460
                // bitmap give left = 660 and top = 310. A bitmap larger than the screen gives
                // negative offsets.
                int left = (screenWidth - horizontal) / 2;
                int top = (screenHeight - vertical) / 2;

                // The window is exactly the bitmap's size, and `DefWindowProc` erases it with the
                // class pattern brush, which tiles from the origin, so the bitmap appears once.
                // After the window is created, the timer fires immediately and then every 1000 ms.
                _splashScreenHwnd = NativeMethods.CreateWindowEx(
                    3u,
                    SplashScreenClassName,
                    string.Empty,
                    WS_POPUP | WS_VISIBLE,
                    left,
                    top,
                    horizontal,
                    vertical,
                    IntPtr.Zero,
                    IntPtr.Zero,
                    hInstance,
                    IntPtr.Zero);

            //Start the timer
            _splashTimer = new Timer(new TimerCallback(CheckTimer), null, 0, 1000);
            }
        }

        /// <summary>Method to measure the with of any text string in on display device context.</summary>
        /// <param name="graphics">Device context instance.</param>
        /// <param name="text">Text item to get the display width of.</param>
        /// <param name="font">Font information.</param>
        /// <returns>Returns integer value of text width and characters that fit in this frame.</returns>
        public static int MeasureDisplayStringWidth(Graphics graphics, string text, Font font)
        {
            StringFormat format = null;


            // The 1000×1000 rectangle is only the layout bound for measuring, and it is then
            // reused to hold the measured bounds.
            System.Drawing.RectangleF rect = new RectangleF(0, 0, 1000, 1000);



            CharacterRange[] ranges;
            Region[] regions;

            using (format = new StringFormat())
            {

                // A single range covers the whole string, so `regions[0]` bounds all of it. A null
                // `text` throws at `text.Length`.
                ranges = new CharacterRange[1]
                {
                    new CharacterRange(0, text.Length),
                };
                regions = new Region[1];

                format.SetMeasurableCharacterRanges(ranges);

                regions = graphics.MeasureCharacterRanges(text, font, rect, format);
                rect = regions[0].GetBounds(graphics);

            }

            // Truncates the right edge plus one pixel. For example, a right edge of 57.4 returns
            // 58.
            return (int)(rect.Right + 1.0f);
        }

        /// <summary>
        /// Method to indicate visual feedback is in progress.
        /// </summary>
        /// <param name="stateInfo">Timer stateInfo</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppress any errors as the splash screen might not have beed shown")]
        public void CheckTimer(object stateInfo)
        {
            // Runs on a thread-pool thread for each timer tick. Any exception, such as drawing
            // after the window is gone, is caught and ignored, and that tick is lost.
            try
            {
                using (Graphics g = Graphics.FromHwnd(_splashScreenHwnd))
                {
                    // Trace: tick 0 draws "Loading" at x = 20. Tick 1 draws "." at 20 plus the
                    // width of "Loading". Each tick n draws one dot after the text measured on the
                    // previous tick, with at most 20 dots counted. From tick 21 onward,
                    // `previousText` no longer grows, so each new dot lands in the same place.
                    String baseText = "Loading";
                    int maxDots = 20;//The number of dots that may possibly be rendered

                    String text = ".";
                    using (Font fnt = new Font("Tahoma", 10.0f, FontStyle.Bold))
                    {
                        if (waitCounter == 0)
                            text = baseText;
                        for (int i = 0; i < waitCounter && i < maxDots; i++)
                            baseText += ".";
                        int horizOffset = 0;
                        if (waitCounter > 0)
                            //Get currently displayed text width + offset to append...
                            horizOffset = MeasureDisplayStringWidth(g, previousText, fnt);
                        // The y coordinate is fixed at 440 window pixels, so on a bitmap shorter
                        // than that the text falls outside the window.
                        g.DrawString(text, fnt, Brushes.Black, horizOffset + 20, 440.0f);
                        previousText = baseText;
                    }
                    // The counter is skipped when an exception is thrown earlier in the tick, so
                    // that tick's step is repeated.
                    waitCounter++;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Close the splash and dispose of the timer.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppress any errors as the splash screen might not have beed shown")]
        public void Close()
        {
            // The timer is disposed but not set to null. Calling `DestroyWindow` with a zero
            // handle just fails without throwing.
            try
            {
                if (_splashTimer != null)
                {
                    _splashTimer.Dispose();
                }
                DestroyWindow(_splashScreenHwnd);
                // Zeroing the handle makes `Dispose` skip calling `Close` again.
                _splashScreenHwnd = IntPtr.Zero;
            }
            catch
            {
            }
        }
        #endregion

//-------------------------------------
//        IDisposable methods
//-------------------------------------

        #region IDisposable Pattern
        /// <summary>
        /// IDisposable implementation
        /// </summary>
        public void Dispose() 
        {
            // Dispose of the splash screen.
            Dispose(true);

            // Cleanup has already run, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~StartupSplashScreen() 
        {
            // Takes the same path as `Dispose(true)`, because the body never reads the `disposing`
            // argument.
            Dispose(false);
        }

        /// <summary>
        /// Dispose method to cleanup
        /// </summary>
        /// <param name="disposing">Bool value to indicate dispose state</param>
        protected virtual void Dispose(bool disposing) 
        {
            // The flag makes repeated calls do nothing. The timer may be disposed here and again
            // inside `Close`, and `Timer.Dispose` accepts repeated calls.
            if (!disposed) 
            {
                // Get rid of the splash screen timer, if applicable.
                if (_splashTimer != null)
                {
                    _splashTimer.Dispose();
                }

                // Get rid of the splash screen window.
                if (_splashScreenHwnd != IntPtr.Zero) 
                {
                    // `Close` runs only while a window handle is still set, for example when
                    // `Close` was never called directly.
                    Close();
                }

                disposed = true;
            }
        }
        #endregion

//----------------------------
//        Private fields
//----------------------------

        #region Private Fields

        // Splash screen Win32 window handle.
        private IntPtr _splashScreenHwnd;

        // Splash screen poll timer.
        private Timer _splashTimer;

        /// <summary>
        /// Set once by `Dispose(bool)` so cleanup runs at most once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Counts completed ticks. It starts at 0, so the first tick draws "Loading" and later
        /// ticks draw dots.
        /// </summary>
        private int waitCounter;

        #endregion
    }
}
