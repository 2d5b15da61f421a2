/*
 * Keeps a local record of users: one encrypted file per user id under the user folder, plus a
 * separate file naming the most recently saved id. saveUser joins six fields with the getTokens
 * separator, encrypts the string with the key from Data9.getDataUser and writes it, then records
 * the id as recent. The fields are timestamps at positions 0, 2 and 4, the id at 1, the password
 * at 3 and the user type at 5. isValidate and getValidateUserPwd read the file back, decrypt with
 * the same key, split on the same separator and read positions 1 and 3. Every per-user path goes
 * through getUserFilePath, which returns null for ids that resolve outside the user folder.
 */
namespace LanneZa.Mgmt
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using UData9Lib;

    class UPaperUser
    {
        /// <summary>
        /// Returns false when the recent-id file is missing or unreadable, or when the id it names
        /// has no .ids file; in that last case rstrUId still holds the trimmed id.
        /// </summary>
        public bool loadRecentUId(out string rstrUId)
        {
            rstrUId = "";

            StreamReader inStream = null;

            try
            {
                string pathRecentUId = ConfigPath.m_defPathRecentUser;

                if (false == Utility.existFile(pathRecentUId))
                {
                    return false;
                }

                inStream = new StreamReader(pathRecentUId, Encoding.UTF8);

                rstrUId = inStream.ReadToEnd();
                inStream.Close();
            }
            catch (Exception excp)
            {
                try
                {
                    // inStream is still null if the constructor threw, so this Close can throw as
                    // well, and the empty catch absorbs that.
                    inStream.Close();
                }
                catch (Exception e)
                {
                }
                return false;
            }

            // Trim removes surrounding whitespace, such as a trailing newline in the file, before
            // the id is used to build a path.
            rstrUId = rstrUId.Trim();
            string str = getUserFilePath(rstrUId);
            if (null == str || false == Utility.existFile(str))
            {
                return false;
            }

            return true;
        }

        public bool saveRecentUId(string strId)
        {
            FileStream outFile = null;
            StreamWriter outStream = null;

            // The folder is created first because File.Create fails when the directory is missing.
            // This step is outside the try, so a failure here reaches the caller instead of
            // returning false.
            if (false == Directory.Exists(ConfigPath.m_defPathUser))
            {
                Directory.CreateDirectory(ConfigPath.m_defPathUser);
            }

            try
            {
                // File.Create truncates an existing file, so the previous recent id is replaced
                // rather than appended to.
                outFile = File.Create(ConfigPath.m_defPathRecentUser);
                outStream = new StreamWriter(outFile, Encoding.UTF8);
                outStream.Write(strId);
                outStream.Flush();
                outStream.Close();
                outFile.Close();
            }
            catch (Exception excp)
            {
                try
                {
                    outStream.Close();
                    outFile.Close();
                }
                catch (Exception e)
                {
                }
                return false;
            }

            return true;
        }

        public int getCount()
        {
            return UserList.Count;
        }

        /// <summary>
        /// isValidateId becomes true when the stored id matches strId, and the method returns true
        /// only when the password at position 3 also matches. Both comparisons are ordinal and
        /// case-sensitive.
        /// </summary>
        public bool isValidate(out bool isValidateId, out bool isValidatePwd, string strId, string strPwd)
        {
            isValidateId = false;
            isValidatePwd = false;

            string strFileCryptString = "";
            StreamReader fileReader = null;

            try
            {
                string pathUserInfo = getUserFilePath(strId);
                if (null == pathUserInfo || false == Utility.existFile(pathUserInfo))
                {
                    return false;
                }

                fileReader = new StreamReader(pathUserInfo, Encoding.UTF8);
                strFileCryptString = fileReader.ReadToEnd();
                fileReader.Close();
            }
            catch (Exception excp)
            {
                try
                {
                    fileReader.Close();
                }
                catch (Exception e)
                {

                }
                return false;
            }

            string key = "";
            // This is the same Data9 key saveUser encrypts with, and the split below finds the
            // fields only if decryption used it.
            Data9.getDataUser(out key, "");
            string strFileContent = "";
            Data9.decryptString(out strFileContent, strFileCryptString, key);

            string[] tokens = { this.getTokens() };
            // RemoveEmptyEntries drops empty pieces, so an empty id or password moves every later
            // field down one position.
            string[] nickNames = strFileContent.Split(tokens, StringSplitOptions.RemoveEmptyEntries);

            if (nickNames[1].Equals(strId))
            {
                isValidateId = true;
                if (nickNames[3].Equals(strPwd))
                {
                    isValidatePwd = true;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        public bool getValidateUserPwd(out string strPwd, string strId)
        {
            strPwd = "";
            string strFileCryptString = "";
            StreamReader fileReader = null;

            try
            {
                string pathUserInfo = getUserFilePath(strId);
                if (null == pathUserInfo || false == Utility.existFile(pathUserInfo))
                {
                    return false;
                }

                fileReader = new StreamReader(pathUserInfo, Encoding.UTF8);
                strFileCryptString = fileReader.ReadToEnd();
                fileReader.Close();
            }
            catch (Exception excp)
            {
                try
                {
                    fileReader.Close();
                }
                catch (Exception e)
                {

                }
                return false;
            }

            string key = "";
            Data9.getDataUser(out key, "");
            string strFileContent = "";
            Data9.decryptString(out strFileContent, strFileCryptString, key);

            string[] tokens = { this.getTokens() };
            string[] nickNames = strFileContent.Split(tokens, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // A record with fewer than four fields makes this index throw, and that becomes a
                // false return.
                strPwd = nickNames[3];
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }

        public bool saveUser(string strUpaperId, string strUpaperPwd, string strUserType)
        {
            FileStream outFile = null;
            StreamWriter outStream = null;
            string key = "";
            Data9.getDataUser(out key, "");

            string data = "";
            string tokens = getTokens();
            // The six fields are in a fixed order: the three DateTime strings sit at positions 0,
            // 2 and 4 between the id, password and user type, and the readers in this class look
            // only at positions 1 and 3.
            data = DateTime.Now.ToString("yyyy년mm:ss") + tokens + strUpaperId + tokens + DateTime.Now.ToString("ss:mm:ss") + tokens + strUpaperPwd + tokens + DateTime.Now.ToString("HH:mm:ss") + tokens + strUserType;

            string decString = "";
            // decString receives the encrypted form of data, and that encrypted text is what gets
            // written to the file.
            Data9.encryptString(out decString, data, key);

            // A null path means the id resolves outside the user folder, so nothing is written.
            string pathUserInfo = getUserFilePath(strUpaperId);
            if (null == pathUserInfo)
            {
                return false;
            }

            if (false == Directory.Exists(ConfigPath.m_defPathUser))
            {
                Directory.CreateDirectory(ConfigPath.m_defPathUser);
            }

            try
            {
                outFile = File.Create(pathUserInfo);
                outStream = new StreamWriter(outFile, Encoding.UTF8);
                outStream.Write(decString);
                outStream.Flush();
                outStream.Close();
                outFile.Close();
            }
            catch (Exception excp)
            {
                try
                {
                    outStream.Close();
                    outFile.Close();
                }
                catch (Exception e)
                {
                }
                return false;
            }

            // A successful write also makes this id the one loadRecentUId returns.
            this.saveRecentUId(strUpaperId);

            return true;
        }

        /// <summary>
        /// Returns the path built from the folder and id only after checking that its resolved form
        /// lies inside the resolved user folder. For example, an id of ..\x resolves one level up,
        /// fails the prefix test and gives null; an id that makes GetFullPath throw also gives
        /// null.
        /// </summary>
        private static string getUserFilePath(string strId)
        {
            string path = ConfigPath.m_defPathUser + strId + ".ids";
            try
            {
                // Appending "_" and taking the directory name gives the user folder itself when
                // m_defPathUser ends with a separator, which yields a normalized base to compare
                // against.
                string baseDir = Path.GetDirectoryName(Path.GetFullPath(ConfigPath.m_defPathUser + "_"));
                string fullPath = Path.GetFullPath(path);
                // The trailing separator stops a sibling folder whose name only begins with the
                // same text from passing the prefix test.
                if (false == baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    baseDir += Path.DirectorySeparatorChar;
                }
                // The comparison ignores case, in line with Windows file-name rules.
                if (fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                {
                    return path;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Builds the six-character field separator used both to save a user record and to split it
        /// again, so saveUser and the readers must agree on it.
        /// </summary>
        private string getTokens()
        {
            string strRv = "";
            strRv += '!';
            strRv += '!';
            strRv += '/';
            strRv += '(';
            strRv += '#';
            strRv += '@';
            return strRv;
        }

        private List<UPaperUserItem> UserList = new List<UPaperUserItem>();
    }


    class UPaperUserItem
    {
        public string Id { get; private set; }
        public string Pwd { get; private set; }
    }

}
