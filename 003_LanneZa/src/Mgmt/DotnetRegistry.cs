using System;
using Microsoft.Win32;

namespace LanneZa.Mgmt
{
    /// <summary>
    /// Reads and writes a flag that records whether the full .NET Framework 4 is present.
    /// </summary>
    public class DotnetRegistry
    {

        /// <summary>
        /// Reads the app's own flag under HKCU SOFTWARE\MivaLia\DotNet. CreateSubKey creates any
        /// missing key. A missing value becomes an empty string, so this returns true only for the
        /// string "1".
        /// </summary>
        public static Boolean existDontnetVer4Full()
        {           
            string VALUE_ON = "1";
            string KEY_v4Full = "v4Full";

            RegistryKey mivaLiaKey = Registry.CurrentUser.CreateSubKey("SOFTWARE").CreateSubKey("MivaLia").CreateSubKey("DotNet");
            string status = Convert.ToString(mivaLiaKey.GetValue(KEY_v4Full));
            if (VALUE_ON.Equals(status)) return true;

            return false;
        }

        public static Boolean isDontnetVer4Full()
        {
            RegistryKey rKey = null;
            try
            {
                // Any failure to open this key is treated as "not installed".
                rKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full");
            }
            catch (System.Exception)
            {
                rKey = null;
            }

            if (rKey == null) return false;

            // A missing Install value converts to 0, so only an explicit 1 counts as installed.
            int install  = Convert.ToInt32(rKey.GetValue("Install"));

            if (1 == install) return true;
            return false;
        }

        /// <summary>
        /// Writes the flag as the string "1". existDontnetVer4Full compares strings, so the stored
        /// type must stay a string.
        /// </summary>
        public static void setDontnetVer4Full()
        {
            string VALUE_ON  = "1";
            string KEY_v4Full = "v4Full";

            RegistryKey mivaLiaKey = Registry.CurrentUser.CreateSubKey("SOFTWARE").CreateSubKey("MivaLia").CreateSubKey("DotNet");
            
            mivaLiaKey.SetValue(KEY_v4Full, VALUE_ON);
        }
    }
}
