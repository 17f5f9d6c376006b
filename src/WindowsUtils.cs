/*
 * Gathers Win32 P/Invoke declarations (theme, shell autocomplete, window, GDI drawing, keyboard
 * and file calls) together with a few managed helpers built on them or on Environment.
 * IsKeyPressed reads key state through GetAsyncKeyState, and ColorToInt and IntToColor convert
 * between Color and the 0x00BBGGRR integers that the GDI colour parameters take. W32ErrorMessage
 * turns numeric Win32 and Winsock error codes into text. The class holds no state, so its members
 * can be called in any order. GDI handles obtained here must be returned through the matching
 * ReleaseDC, DeleteDC or DeleteObject declaration.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace Ut3FilesTool
{
    class WindowsUtils
    {
        #region global_dll_imports
        /// <summary>
        /// OpenThemeData returns IntPtr.Zero when no theme data exists for the class list, and a
        /// non-zero handle must later be passed to CloseThemeData. SetLastError = true lets
        /// Marshal.GetLastWin32Error report the failure reason.
        /// </summary>
        [DllImport("uxtheme.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr OpenThemeData(IntPtr hwnd, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]string pszClassList);

        [DllImport("uxtheme.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CloseThemeData(IntPtr hTheme);

        [DllImport("uxtheme.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool IsThemeActive();

        /// <summary>
        /// The result is an HRESULT carried as an int, so zero means success and negative values
        /// mean failure.
        /// </summary>
        [DllImport("shlwapi.dll", SetLastError = true, ExactSpelling = false)]
        public static extern int SHAutoComplete(IntPtr hWnd, uint flags);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWND, int message, int WParam, int LParam);
        [DllImport("User32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// GetAsyncKeyState sets bit 15 while the key is down, and masking then shifting turns the
        /// result into 0 or 1. For example, 0x8001 becomes 0x8000 &gt;&gt; 15 = 1 (pressed), while
        /// 0x0001 becomes 0 (not pressed, only the low bit set).
        /// </summary>
        public static bool IsKeyPressed(Keys k)
        {
            // The ushort result widens to int without sign extension, so the shift on the next
            // line cannot produce a negative value.
            int keyVal = GetAsyncKeyState((int)k);
            keyVal = (keyVal & 0x8000) >> 15;
            return keyVal == 1;
        }

        /// <summary>
        /// nIndex chooses which window value is replaced, and the return value is the value that
        /// was there before.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        #endregion

        /// <summary>
        /// A private constructor means outside code cannot create an instance, so every member is
        /// reached through the class name.
        /// </summary>
        private WindowsUtils()
        {
        }

        #region gdi
        /// <summary>
        /// The GDI colour arguments declared as int are COLORREF values in 0x00BBGGRR order, which
        /// is what ColorToInt produces.
        /// </summary>
        [DllImport("gdi32.DLL")]
        public static extern int SetBkColor(IntPtr hDC, int crColor);

        [DllImport("gdi32.DLL")]
        public static extern int SetBkMode(IntPtr hDC, int Mode);

        [DllImport("User32.DLL")]
        public static extern IntPtr ReleaseDC(IntPtr hWND, IntPtr hDC);

        [DllImport("gdi32.DLL")]
        public static extern IntPtr DeleteDC(IntPtr hDC);

        [DllImport("gdi32.DLL")]
        public static extern IntPtr GdiFlush();

        [DllImport("User32.DLL")]
        public static extern IntPtr GetWindowDC(IntPtr hWND);

        [DllImport("User32.DLL")]
        public static extern IntPtr GetDC(IntPtr hWND);

        /// <summary>
        /// Reading control.Handle creates the control's window if it does not exist yet. The
        /// returned device context covers the client area and must be handed back with ReleaseDC,
        /// passing the same control handle.
        /// </summary>
        public static IntPtr ControlDC(Control control)
        {
            return WindowsUtils.GetDC(control.Handle);
        }

        [DllImport("gdi32.DLL")]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int nWidth, int nHeight);

        [DllImport("gdi32.DLL")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

        /// <summary>
        /// SelectObject returns the object that was selected before. That object should be selected
        /// back in before the new one is freed with DeleteObject or the DC with DeleteDC.
        /// </summary>
        [DllImport("gdi32.DLL")]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        [DllImport("gdi32.DLL")]
        public static extern IntPtr DeleteObject(IntPtr hObject);

        [DllImport("gdi32.DLL")]
        public static extern int GetTextColor(IntPtr hDC);

        [DllImport("gdi32.DLL")]
        public static extern int SetTextColor(IntPtr hDC, int crColor);

        [DllImport("gdi32.DLL")]
        public static extern int GetBkColor(IntPtr hDC);

        [DllImport("gdi32.DLL")]
        public static extern int GetBkMode(IntPtr hDC);

        [DllImport("gdi32.DLL")]
        public static extern IntPtr CreateSolidBrush(int crColor);

        [DllImport("gdi32.DLL")]
        public static extern int Rectangle(IntPtr hDC, int left, int top, int right, int bottom);

        [DllImport("gdi32.DLL")]
        public static extern IntPtr CreateHatchBrush(int Style, int crColor);

        /// <summary>
        /// nCount is a character count. The ref int passes the address of a single tab value, so
        /// with nTabPositions of 1 that value is used as the spacing between every tab stop.
        /// </summary>
        [DllImport("User32.DLL", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int TabbedTextOut(IntPtr hDC, int x, int y,
                                               string lpString, int nCount,
                                               int nTabPositions, ref int lpnTabStopPositions, int nTabOrigin);
        /// <summary>
        /// dwRop is the raster operation that decides how source and destination pixels combine.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr BitBlt(IntPtr hDestDC, int x, int y, int nWidth, int nHeight, IntPtr hSrcDC, int xSrc, int ySrc, int dwRop);

        [DllImport("gdi32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetTextFace(IntPtr hDC, int nCount, string lpFacename);
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int GetTabbedTextExtent(IntPtr hDC, string lpString, int nCount, int nTabPositions, ref int lpnTabStopPositions);
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreatePen(int nPenStyle, int nWidth, int crColor);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreatePatternBrush(IntPtr hBMP);

        [DllImport("User32.dll")]
        public static extern int ShowWindow(IntPtr hWnd, short cmdShow);

        [DllImport("gdi32.dll")]
        public static extern IntPtr LineTo(IntPtr hDC, int x, int y);
        #endregion

        #region key
        /// <summary>
        /// Declared as ushort so IsKeyPressed can test bit 15 without sign handling.
        /// </summary>
        [DllImport("user32")]
        public static extern ushort GetAsyncKeyState(int vKey);
        #endregion

        #region file
        /// <summary>
        /// The kernel32 file calls return false on failure. CopyFile keeps the last error code,
        /// which can be read with Marshal.GetLastWin32Error and passed to W32ErrorMessage. With
        /// bFailIfExists true, CopyFile fails instead of overwriting an existing target.
        /// </summary>
        [DllImport ("Kernel32.dll")]
        public static extern bool RemoveDirectory(string lpPathName);
        [DllImport("Kernel32.dll")]
        public static extern bool DeleteFile(string lpPathName);
        [DllImport("Kernel32.dll", SetLastError = true)]
        public static extern bool CopyFile(string lpSourceFileName, string lpDestFileName, bool bFailIfExists);
        #endregion

        // conversions
        public static int ColorToInt(Color color)
        {
            // Packs red into the low byte and blue into bits 16-23, and drops alpha. For example,
            // R=255, G=128, B=0 gives 0 + 0x8000 + 0xFF = 0x0080FF, which IntToColor turns back
            // into the same colour with alpha 255.
            return (color.B << 16) + (color.G << 8) + color.R;
        }

        public static Color IntToColor(int color)
        {
            // Bytes are read in COLORREF order, so b holds bits 16-23 (blue) and r the low byte
            // (red). Example: 0x0080FF gives R=255, G=128, B=0 with alpha 255. Bits above 23 are
            // ignored.
            int r, g, b;
            b = ((color >> 16) & 0xFF);
            g = ((color >> 8) & 0xFF);
            r = color & 0xFF;
            return Color.FromArgb(r, g, b);
        }

        public static string GetHomeDir()
        {
            // Returns null when USERPROFILE is not set in the environment.
            return Environment.GetEnvironmentVariable("USERPROFILE");
        }

        public static string GetMyDocumentsDir()
        {
            // SpecialFolder.Personal resolves to the user's Documents folder.
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        public static string GetEnvTempDir()
        {
            // Reads only the TEMP variable, so the result can be null, unlike GetTempDir.
            return Environment.GetEnvironmentVariable("TEMP");
        }

        public static string GetTempDir()
        {
            // Path.GetTempPath falls back through other variables and system locations, and
            // returns a path ending in a directory separator.
            return System.IO.Path.GetTempPath();
        }

        /// <summary>
        /// Codes 2 and 3 (file and path not found) share one message, 267 covers a directory given
        /// where a file is expected, and codes from 10004 upward are Winsock socket and
        /// name-resolution errors.
        /// </summary>
        public static string W32ErrorMessage(int error_code)
        {
            string error_message;
            switch (error_code)
            {
                case 2:
                case 3:
                    error_message = "Cannot find the specified file";
                    break;
                case 267:
                    error_message = "Is a directory";
                    break;
                case 10004:
                    error_message = "interrupted";
                    break;
                case 10013:
                    error_message = "Access denied";
                    break;
                case 10022:
                    error_message = "Invalid arguments";
                    break;
                case 10024:
                    error_message = "Too many open files";
                    break;
                case 10035:
                    error_message = "Operation on non-blocking socket would block";
                    break;
                case 10036:
                    error_message = "Operation in progress";
                    break;
                case 10038:
                    error_message = "The descriptor is not a socket";
                    break;
                case 10040:
                    error_message = "Message too long";
                    break;
                case 10042:
                    error_message = "Protocol option not supported";
                    break;
                case 10043:
                    error_message = "Protocol not supported";
                    break;
                case 10044:
                    error_message = "Socket not supported";
                    break;
                case 10045:
                    error_message = "Operation not supported";
                    break;
                case 10047:
                    error_message = "An address incompatible with the requested protocol was used";
                    break;
                case 10048:
                    error_message = "Address already in use";
                    break;
                case 10049:
                    error_message = "The requested address is not valid in this context";
                    break;
                case 10050:
                    error_message = "Network subsystem is down";
                    break;
                case 10051:
                    error_message = "Network is unreachable";
                    break;
                case 10052:
                    error_message = "Connection broken, keep-alive detected a problem";
                    break;
                case 10053:
                    error_message = "An established connection was aborted in your host machine.";
                    break;
                case 10054:
                    error_message = "Connection reset by peer";
                    break;
                case 10055:
                    error_message = "Not enough buffer space is available";
                    break;
                case 10056:
                    error_message = "Socket is already connected";
                    break;
                case 10057:
                    error_message = "The socket is not connected";
                    break;
                case 10058:
                    error_message = "The socket has been shut down";
                    break;
                case 10060:
                    error_message = "Connection timed out";
                    break;
                case 10061:
                    error_message = "Connection refused";
                    break;
                case 10065:
                    error_message = "No route to host";
                    break;
                case 10068:
                    error_message = "Too many users";
                    break;
                case 10093:
                    error_message = "Winsock not initialized";
                    break;
                case 10107:
                    error_message = "System call failed";
                    break;
                case 11001:
                    error_message = "No such host is known";
                    break;
                case 11002:
                    error_message = "A temporary error occurred on an authoritative name server. Try  again later.";
                    break;
                // Any code not listed keeps its number in the text; for example, 5 gives "Some
                // sort of w32 error occurred: 5".
                default:
                    error_message = "Some sort of w32 error occurred: " + error_code;
                    break;
            }
            return error_message;
        }
    }
}
