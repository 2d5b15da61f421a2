// Stand-in for the PDF viewer program (pdf/mivaLiaPdf.exe beside the reader) that the shelf starts
// as: "<file>.pdf" -lang <code> -zoom 150 -bg-color <color> -printable 0|1 -data9-key <key|noDrm>.
// It reads the file, decrypting a DRM one with the given key through the Data9 stand-in, checks
// that it is a PDF (%PDF header), counts its pages (/Type /Page objects) and shows a plain window
// naming the file and its page count. Each start also appends one line to a log file
// ($MIVALIAPDF_LOG, default /tmp/mivaLiaPdf.log): "<file name> pages=<n> <arguments>" or
// "<file name> error=<reason> <arguments>"; with $MIVALIAPDF_NOWINDOW set it ends there.

using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using UData9Lib;

namespace PdfViewer
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string strFile = args.Length > 0 ? args[0] : "";
            string strKey = "noDrm";
            for (int i = 1; i + 1 < args.Length; i++)
            {
                if (args[i].Equals("-data9-key"))
                    strKey = args[i + 1].Trim('"', '\\');
            }

            string strName = Path.GetFileName(strFile.Replace('\\', '/'));
            string strResult;
            byte[] data = null;

            if (strKey.Equals("noDrm"))
            {
                try { data = File.ReadAllBytes(strFile); } catch (Exception) { }
            }
            else if (Data9.decryptFileToByte(out data, strFile, strKey) < 0)
            {
                data = null;
            }

            if (data == null)
                strResult = "error=unreadable";
            else if (data.Length < 5 || !Encoding.ASCII.GetString(data, 0, 5).Equals("%PDF-"))
                strResult = "error=not-pdf";
            else
                strResult = "pages=" + Regex.Matches(Encoding.ASCII.GetString(data), @"/Type\s*/Page(?![A-Za-z])").Count;

            string strLog = Environment.GetEnvironmentVariable("MIVALIAPDF_LOG");
            File.AppendAllText(String.IsNullOrEmpty(strLog) ? "/tmp/mivaLiaPdf.log" : strLog,
                strName + " " + strResult + " " + String.Join(" ", args) + Environment.NewLine);

            if (Environment.GetEnvironmentVariable("MIVALIAPDF_NOWINDOW") != null)
                return 0;

            Form form = new Form();
            form.Text = strName;
            form.Size = new System.Drawing.Size(420, 200);
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            label.Text = strName + "\n" + strResult.Replace("pages=", "Pages: ").Replace("error=", "Cannot open: ");
            form.Controls.Add(label);
            Application.Run(form);
            return 0;
        }
    }
}
