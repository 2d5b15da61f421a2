using System.IO;
using System.Text;

namespace LanneZa.Mgmt
{
    /// <summary>
    /// The page script that the viewers hand to the browser, read from the file named by
    /// ConfigValue.m_defData9ScriptFile beside the program.
    /// </summary>
    class Data9Script
    {
        /// <summary>
        /// The script file's text, or "" when there is no such file.
        /// </summary>
        public void getData9Script(out string strScript)
        {
            string strPath = Path.Combine(ConfigPath.m_defProcExePath, ConfigValue.m_defData9ScriptFile);

            strScript = File.Exists(strPath) ? File.ReadAllText(strPath, Encoding.UTF8) : "";
        }
    }
}
