// Stand-in for the browser engine library (CefRefLib) that the text viewer embeds: the small
// engine types the program names. The page script's callbacks reach the program through a
// CefV8Handler (001_CefRefLibUI's ClientV8FunctionHandler2), called by the stand-in control
// CefRefLib.UI.CefWebBrowser (CefWebBrowser.cs), which lays out and draws the chapter itself.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace CefRefLib
{
    /// <summary>
    /// Receives the named functions that the page script calls. The stand-in control calls
    /// Execute through callExecute with obj = null.
    /// </summary>
    public abstract class CefV8Handler
    {
        protected abstract bool Execute(string name, CefV8Value obj, CefV8Value[] arguments, out CefV8Value returnValue, out string exception);

        internal bool callExecute(string name, CefV8Value[] arguments, out string exception)
        {
            CefV8Value returnValue;
            return Execute(name, null, arguments, out returnValue, out exception);
        }
    }

    /// <summary>
    /// One script value, an int or a string. Each getter converts the other kind: a string that
    /// is not a number gives 0.
    /// </summary>
    public class CefV8Value
    {
        private int m_nValue = 0;
        private string m_strValue = null;

        public CefV8Value(int nValue)
        {
            m_nValue = nValue;
        }

        public CefV8Value(string strValue)
        {
            m_strValue = strValue == null ? "" : strValue;
        }

        public int GetIntValue()
        {
            if (m_strValue == null)
            {
                return m_nValue;
            }

            int nValue = 0;
            int.TryParse(m_strValue.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out nValue);
            return nValue;
        }

        public string GetStringValue()
        {
            if (m_strValue == null)
            {
                return m_nValue.ToString(CultureInfo.InvariantCulture);
            }
            return m_strValue;
        }

        public override string ToString()
        {
            return m_strValue == null ? GetStringValue() : "'" + m_strValue + "'";
        }
    }

    /// <summary>
    /// Settings handed to the control when it is made. The font families are the fallback face
    /// when the page configuration names none.
    /// </summary>
    public class CefBrowserSettings
    {
        public bool FileAccessFromFileUrlsAllowed { get; set; }
        public bool DragDropDisabled { get; set; }
        public string StandardFontFamily { get; set; }
        public string FixedFontFamily { get; set; }
        public string SansSerifFontFamily { get; set; }
        public string SerifFontFamily { get; set; }
    }

    /// <summary>
    /// Engine-wide settings. The stand-in runs everything on the UI thread's own message loop,
    /// which the program treats as the multi-threaded loop (no quit message to post).
    /// </summary>
    public class CefSettings
    {
        public bool MultiThreadedMessageLoop { get; set; }

        public CefSettings()
        {
            MultiThreadedMessageLoop = true;
        }
    }

    public static class Cef
    {
        private static CefSettings m_Settings = new CefSettings();

        public static CefSettings CurrentSettings
        {
            get
            {
                return m_Settings;
            }
        }
    }

    public static class NativeMethods
    {
        /// <summary>
        /// Ends the calling thread's message loop, as WM_QUIT would.
        /// </summary>
        public static void PostQuitMessage(int nExitCode)
        {
            Application.ExitThread();
        }
    }
}
