/*
 * Appends timestamped diagnostic lines to the file named by ConfigPath.m_tmpFileLog; the exception
 * is trace, which sends its text to System.Diagnostics.Trace instead. Every file-writing method
 * follows the same path: it reads the time from Utility.getDatatime, builds one line starting with
 * "[time]", opens the file in append mode, writes the line as UTF-8, then flushes and closes
 * before returning. No handle is kept between calls, so the file itself is the only state they
 * share. init creates the log directory, which none of the write methods do.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;

using System.Windows.Forms;


namespace LanneZa.Mgmt
{
    public class MivaLiaLog
	{
		/// <summary>
		/// Creates the folder in ConfigPath.m_tmpPathLog; the write methods below can create a
		/// missing file but not missing folders.
		/// </summary>
		public static void init()
		{
			Utility.createDirectory(ConfigPath.m_tmpPathLog);
		}

		/// <summary>
		/// Output goes only to the Trace listeners; nothing reaches the log file here.
		/// </summary>
		public static void trace(String strTrace)
		{
			Trace.WriteLine(strTrace);
		}

        /* *
         * OS Info 정보 file에 저장
         * */
        public static void logOSInfo(String strOSInfo)
        {
            String strNowDatatime = Utility.getDatatime();
            // Example: with strOSInfo "Win10" the line reads "[<time>] OS Info ==> Win10".
            String strLog = "[" + strNowDatatime + "] OS Info ==> " + strOSInfo;

            // FileMode.Append creates the file when it is absent and starts writing at its end;
            // nothing here catches an exception, so a failed open or write reaches the caller.
            FileStream fs = new FileStream(ConfigPath.m_tmpFileLog, FileMode.Append, FileAccess.Write);
            // StreamWriter writes the UTF-8 byte-order mark only when the stream is at position 0,
            // so it appears once at the head of a new file, not before each appended line.
            StreamWriter writer = new StreamWriter(fs, Encoding.UTF8);
            writer.WriteLine(strLog);
            writer.Flush();
            // Closing the writer also closes fs, so the following fs.Close has nothing left to do.
            writer.Close();
            fs.Close();
        }

        /*** Serial ID 정보 file에 저장 */
        public static void logSerialID(String strSerialId)
        {
            String strNowDatatime = Utility.getDatatime();
            String strLog = "[" + strNowDatatime + "] SerialID ==> " + strSerialId;

            FileStream fs = new FileStream(ConfigPath.m_tmpFileLog, FileMode.Append, FileAccess.Write);
            StreamWriter writer = new StreamWriter(fs, Encoding.UTF8);
            writer.WriteLine(strLog);
            writer.Flush();
            writer.Close();
            fs.Close();
        }

        /*** log 정보 file에 저장 */
        public static void log(String strMsg)
        {
            String strNowDatatime = Utility.getDatatime();
            String strLog = "[" + strNowDatatime + "] " + strMsg;

            FileStream fs = new FileStream(ConfigPath.m_tmpFileLog, FileMode.Append, FileAccess.Write);
            StreamWriter writer = new StreamWriter(fs, Encoding.UTF8);
            writer.WriteLine(strLog);
            writer.Flush();
            writer.Close();
            fs.Close();
        }

        /*** log 정보 file에 저장 */
        public static void log(String strMsgTitle, String strMsgDes)
        {
            String strNowDatatime = Utility.getDatatime();
            // Unlike logMethod, this separator keeps a trailing space: ("Load", "ok") gives
            // "[<time>] Load==> ok".
            String strLog = "[" + strNowDatatime + "] " + strMsgTitle + "==> " + strMsgDes;

            FileStream fs = new FileStream(ConfigPath.m_tmpFileLog, FileMode.Append, FileAccess.Write);
            StreamWriter writer = new StreamWriter(fs, Encoding.UTF8);
            writer.WriteLine(strLog);
            writer.Flush();
            writer.Close();
            fs.Close();
        }

        /*** Method 정보 file에 저장 */
        public static void logMethod(String strMethodName, String strMsgDes)
        {
            String strNowDatatime = Utility.getDatatime();
            String strLog = "[" + strNowDatatime + "] " + strMethodName + "==>" + strMsgDes;

            FileStream fs = new FileStream(ConfigPath.m_tmpFileLog, FileMode.Append, FileAccess.Write);
            StreamWriter writer = new StreamWriter(fs, Encoding.UTF8);
            writer.WriteLine(strLog);
            writer.Flush();
            writer.Close();
            fs.Close();
        }

        /*** Method 정보 file에 저장 */
        public static void logMethodStart(String strClassName, String strMethodIName)
        {
            String strNowDatatime = Utility.getDatatime();
            // Example: ("Viewer", "open") gives "[<time>] Start Method ==> Viewer::open";
            // logMethodEnd writes the matching End Method line.
            String strLog = "[" + strNowDatatime + "] Start Method ==> " + strClassName + "::" + strMethodIName;

            FileStream fs = new FileStream(ConfigPath.m_tmpFileLog, FileMode.Append, FileAccess.Write);
            StreamWriter writer = new StreamWriter(fs, Encoding.UTF8);
            writer.WriteLine(strLog);
            writer.Flush();
            writer.Close();
            fs.Close();
        }

        /*** Method 정보 file에 저장 */
        public static void logMethodEnd(String strClassName, String strMethodIName)
        {
            String strNowDatatime = Utility.getDatatime();
            String strLog = "[" + strNowDatatime + "] End Method ==> " + strClassName + "::" + strMethodIName;

            FileStream fs = new FileStream(ConfigPath.m_tmpFileLog, FileMode.Append, FileAccess.Write);
            StreamWriter writer = new StreamWriter(fs, Encoding.UTF8);
            writer.WriteLine(strLog);
            writer.Flush();
            writer.Close();
            fs.Close();
        }
    }
}
