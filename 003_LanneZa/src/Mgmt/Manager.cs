/*
 * Process-wide singleton that holds session state: login identity, device id, preferences, the
 * book container, registration key lists, app-mode flags and the localized string table. Startup
 * goes through initFirst for the library or initFirst_OneEPubFile for a single file. setId and
 * logOut change the identity, and ConfigPath.reInitPath rebuilds the per-user paths from
 * MivaliaId. For strings, loadLocaleStringTable calls loadUserLocale to choose and copy a table
 * file, then checkLocale to refresh it from the server, and then fills mST, which getStringTable
 * reads. A background thread started at startup fills mLocaleKinds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using LanneZa.BookItems;
using LanneZa.BookItemsUser;
using LanneZa.Pref;
using LanneZa.Language;
using LanneZa.Mypaper.Pref;
using LanneZa.Mypaper.HelpUI;
using System.Xml;
using System.Net;
using System.Management;

namespace LanneZa.Mgmt
{
    public class Manager
    {
        public string mServerTime
        {
            get;
            set;
        }
        //===================================================
        //전역변수
        public bool mIsInit = false;
        public string MivaliaPwd
        {
            get;
            private set;
        } = "";
        public bool IsLogin
        {
            get;
            private set;
        }
        public string RecentUId
        {
            get; private set;
        }
        /// <summary>
        /// The instance is created by the static initializer, so getInstance returns it from first
        /// use. loadLocaleString runs on another thread and reaches the instance's state through
        /// this field.
        /// </summary>
        protected static Manager m_Singleton = new Manager();

        /// <summary>
        /// Fallback device id; setSerialID restores this value whenever mDeviceID ends up blank.
        /// </summary>
        private string mTempDeviceID = "3506504032457832";
        public string mDeviceID = "3506504032457832";

        public string mData9Script = "";

        public string MivaliaId = "";
        public string MivaliaNickName = "";

        public string UserId = "";
        public string UserType = "0";

        public string mPaperName = "";

        public ConfigData mConfigData = new ConfigData();

        //도서 컨테이너
        private Container m_BookContainer = new Container();
        public UserCategoryMgr mUserCategoryMgr = new UserCategoryMgr();

        //도서등록 
        List<string> m_listIdentKeyB = new List<string>();
        /// <summary>
        /// Both key lists allow duplicates, are searched with a linear, case-sensitive Equals, and
        /// are emptied by logOut.
        /// </summary>
        List<string> m_listMivaLiaKey = new List<string>();

        private string m_strResultMsg_RegBook = "";

        //다국어 지원
        private System.Collections.Generic.Dictionary<int, string> mST = new System.Collections.Generic.Dictionary<int, string>();

        public Image imgNoCover;
        public Image imgBookCover;
        public Image imgBookShadow;

        public string mLocaleIsoCode = "";  // ko, en
        /// <summary>
        /// Filled from the server by loadLocaleString on its background thread; it stays "" if the
        /// download fails.
        /// </summary>
        public string mLocaleKinds = "";

        public LanneZa.BookItems.Book mOneBook = null;

        LanneZa.Mypaper.HelpUI.HelpUIInfo mHelpUIInfo = new LanneZa.Mypaper.HelpUI.HelpUIInfo();

        /// <summary>
        /// Bit flags. The is... methods test membership, and addAppSvc only adds bits, so nothing
        /// in this class clears a flag once it is set.
        /// </summary>
        EM_AppType mAppType = EM_AppType.mAppTypeReleaseMode | EM_AppType.mAppTypeRBCMode | EM_AppType.mAppTypeSVC_Mivalia;   // 초기 set schedule재위치 반복으로인해 hard coding으로 일단 세팅

        public List<Form> mViewerFormList = new List<Form>();

        //===================================================

        public Manager( ) { }


        public int getPhoneType()
        {
            return 0;
        }

        public static void createInstance()
        {

            if (m_Singleton == null)
            {
                lock (m_Singleton)
                {
                    m_Singleton = new Manager();
                }
            }
        }


        public static Manager getInstance()
        {
            return m_Singleton;
        }

        /// <summary>
        /// Asks UPaperUser for the last used id. On success the id is stored in RecentUId;
        /// otherwise RecentUId is left unchanged and the method returns false.
        /// </summary>
        public bool initRecentUser()
        {
            UPaperUser userInfo = new UPaperUser();
            string strUId = "";

            if (userInfo.loadRecentUId(out strUId))
            {
                RecentUId = strUId;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Startup for the normal library mode. MivaliaId must be set before ConfigPath.reInitPath,
        /// and the paths must be rebuilt before preferences, paper config and the book container
        /// are read from them.
        /// </summary>
        public void initFirst(string strRecentUid)
        {
            // The locale list download starts first, so it runs on its own thread while the rest
            // of startup proceeds.
            startGetLocaleStringFromServer();
            setSerialID();

            //get 9~al~0 스크립트
            Data9Script data9Script = new Data9Script();
            data9Script.getData9Script(out mData9Script);

            IsLogin = false;
            string strMivaLiaPwd = "";

            // Login from the remembered id succeeds only when UPaperUser validates it and returns
            // the password. An empty id skips the check.
            if ( !strRecentUid.Equals( "" ) )
            {
                UPaperUser userInfo = new UPaperUser();

                if( userInfo.getValidateUserPwd( out strMivaLiaPwd, strRecentUid))
                {
                    IsLogin = true;
                }
            }

            if (!IsLogin)
            {
                // Without a validated login the session runs as the shared "pc" account, whose
                // per-user folders reInitPath then builds.
                MivaliaId = "pc";
                MivaliaPwd = "";
            }
            else
            {
                MivaliaId = strRecentUid;
                MivaliaPwd = strMivaLiaPwd;
            }

            ConfigPath.reInitPath(this);

            imgNoCover = Properties.Resources.MP_BookCover_EPub;
            imgBookCover = Properties.Resources.MP_BookCover;
            imgBookShadow = Properties.Resources.MP_BookCover_Shadow;

            m_Pref = new PrefData();
            m_Pref.load();

            mConfigData.loadPaper();

            // Shortcut preferences are loaded only for a logged-in account.
            if (IsLogin)
            {
                mConfigData.loadShortcut();
            }
            
            m_BookContainer.load( this, mUserCategoryMgr );

            // Set last, so a true mIsInit means every step above has returned.
            mIsInit = true;
        }

        /// <summary>
        /// Throws if m_Pref is null, which is the case before initialization and after logOut.
        /// </summary>
        public Language.EM_AppLocale getLocaleLangCode()
        {
            return m_Pref.getLocaleLangCode();
        }

        /// <summary>
        /// 하드웨어 정보 가져오기
        /// </summary>
        void setSerialID()
        {

            string hardDriveSerial = "";
            ManagementObjectSearcher win32HardDrive = null;
            ManagementObjectCollection disks = null;

            // Queries WMI for IDE disk drives. If building or running the query throws, mDeviceID
            // is only trimmed, and it is reset to the fallback when blank.
            try
            {
                win32HardDrive = new
               ManagementObjectSearcher(
                          "SELECT * FROM Win32_DiskDrive where InterfaceType='IDE'");
                disks = win32HardDrive.Get();

            }
            catch(Exception e)
            {
                win32HardDrive = null;
            }

            if (win32HardDrive == null)
            {

                mDeviceID = mDeviceID.Trim();
                if (mDeviceID.Equals(""))
                {
                    mDeviceID = mTempDeviceID;
                }

                return;
            }

            // Only the first disk is used, because the loop breaks after it whether it succeeds or
            // throws. Its model, interface type and, when present, serial number are joined,
            // spaces are removed, and '-' becomes '_'.
            foreach (ManagementObject disk in disks)
            {

               
                HardDrive hardDrive = new HardDrive();

                try
                {

                    hardDriveSerial += disk["Model"].ToString();
                    hardDriveSerial += disk["InterfaceType"].ToString();

                    if (disk["SerialNumber"] == null)
                    {
                        hardDrive.SerialNo = "None";
                    }
                    else
                    {
                        hardDriveSerial += disk["SerialNumber"].ToString();
                    }


                    hardDriveSerial = hardDriveSerial.Replace(" ", "");
                    hardDriveSerial = hardDriveSerial.Replace("-", "_");


                    // Example: model "HD-1 X", interface "IDE" and no serial give "HD_1XIDE",
                    // which is 8 characters, so it gets the first eight characters of the current
                    // mDeviceID appended. A shorter string gets the whole current id appended and
                    // is cut to 16 characters. Substring needs mDeviceID to hold 8 or 16
                    // characters respectively; otherwise it throws and the catch leaves mDeviceID
                    // unchanged.
                    if (hardDriveSerial.Length >= 8)
                    {
                        hardDriveSerial = hardDriveSerial.Substring(0, 8);
                        hardDriveSerial += mDeviceID.Substring(0, 8);
                        mDeviceID = hardDriveSerial;
                    }
                    else
                    {
                        hardDriveSerial += mDeviceID;
                        mDeviceID = hardDriveSerial.Substring(0, 16);
                    }


                    break;


                }
                catch (Exception e)
                {
                    hardDrive = null;
                    break;
                }
            }

            mDeviceID = mDeviceID.Trim();
            if (mDeviceID.Equals(""))
            {
                mDeviceID = mTempDeviceID;
            }
        }

        /// <summary>
        /// Startup for opening a single EPUB file. There is no login, no locale download and no
        /// reInitPath, so ConfigPath keeps its current paths, and the book container is loaded
        /// without a category manager.
        /// </summary>
        public void initFirst_OneEPubFile(string strFilePath)
        {
            IsLogin = false;

            setSerialID();

            //get 9~al~0 스크립트
            Data9Script data9Script = new Data9Script();
            data9Script.getData9Script(out mData9Script);

            m_Pref = new PrefData();
            m_Pref.load();

            m_BookContainer.load(this, null);

            mIsInit = true;
        }

        public void setOneEPubBook(LanneZa.BookItems.Book book)
        {
            mOneBook = book;
        }

        /// <summary>
        /// Marks the session as logged in and rebuilds the per-user paths for the new id.
        /// Preferences and books are not reread here; reLoad reads them from the rebuilt paths.
        /// </summary>
        public void setId( string strMivaliaId, string strMivaliaPwd, string strMivaliaNickName, string strUserId, string strUserType)
        {
            IsLogin = true;

            MivaliaId = strMivaliaId;
            MivaliaPwd = strMivaliaPwd;

            MivaliaNickName = strMivaliaNickName;

            UserId = strUserId;
            UserType = strUserType;

            ConfigPath.reInitPath(this);

        }

        /// <summary>
        /// Rereads preferences, paper settings and, when logged in, shortcut settings. It then
        /// disposes the book container before loading it again from the current ConfigPath paths.
        /// </summary>
        public void reLoad()
        {
            m_Pref = null;
            m_Pref = new PrefData();
            m_Pref.load();

            mConfigData.loadPaper();
            // Checks the singleton's login flag rather than this instance's; the two are the same
            // object when the call comes through getInstance.
            if (Manager.getInstance().IsLogin)
            {
                mConfigData.loadShortcut();
            }
            
          
            m_BookContainer.Dispose();
            m_BookContainer.load(this, mUserCategoryMgr);
        }

        /// <summary>
        /// Clears identity and session state but does not call ConfigPath.reInitPath, so the paths
        /// still point at the old account until setId or initFirst rebuilds them. m_Pref becomes
        /// null, so getPreference returns null and getLocaleLangCode throws until reLoad or
        /// setPreference runs.
        /// </summary>
        public void logOut()
        {
            IsLogin = false;
            MivaliaId = "";
            MivaliaPwd = "";
            m_Pref = null;
            mConfigData.clearShortcut();
            m_BookContainer.Dispose();
            RecentUId = "";
            mPaperName = "";

            m_SelectionBookItem = null;

            m_listIdentKeyB.Clear();
            m_listMivaLiaKey.Clear();
        }
        
        PrefData m_Pref;

        public PrefData getPreference()
        {
            return m_Pref;
        }
        public void setPreference(PrefData pref)
        {
            if (m_Pref != null)
                m_Pref = null;
            m_Pref = pref;
        }

        Book m_SelectionBookItem;

        public Book getBookItem()
        {
            return m_SelectionBookItem;
        }

        public void setBookItem(Book bookItem, int nPageIndex)
        {
            m_SelectionBookItem = bookItem;
        }

        public Container getBookContainer()
        {
            return m_BookContainer;
        }

        public void addIdentKey(string strIdentKey)
        {
            m_listIdentKeyB.Add(strIdentKey);
        }

        /// <summary>
        /// An empty MivaLia key is not recorded. strMivaLiaKey must not be null, since Equals is
        /// called on it.
        /// </summary>
        public void addIdentKeyB(string strIdentKey, string strMivaLiaKey)
        {
            m_listIdentKeyB.Add(strIdentKey);

            if (!strMivaLiaKey.Equals(""))
                addMivaLiaKey(strMivaLiaKey);
        }

        /// <summary>
        /// Removes only the first matching entry, so a key added twice is still present after one
        /// delete.
        /// </summary>
        public void delIdentKeyB(string strIdentKey)
        {
            m_listIdentKeyB.Remove(strIdentKey);
        }

        public void addMivaLiaKey(string strMivaLiaKey)
        {
            m_listMivaLiaKey.Add(strMivaLiaKey);
        }

        public void delMivaLiaKey(string strMivaLiaKey)
        {
            m_listMivaLiaKey.Remove(strMivaLiaKey);
        }

        public bool isHasIdentKeyB(string strIdentKey)
        {
            foreach (string identKey in m_listIdentKeyB)
            {
                if (identKey.Equals(strIdentKey))
                    return true;
            }

            return false;
        }

        public bool isHasMivaLiaKey(string strMivaLiaKey)
        {

            foreach (string mivaliaKey in m_listMivaLiaKey)
            {
                if (mivaliaKey.Equals(strMivaLiaKey))
                    return true;
            }

            return false;
        }

        public void setResultMsg_RegBook(string strResultMsg_RegBook)
        {
            m_strResultMsg_RegBook = strResultMsg_RegBook;
        }

        public string getResultMsg_RegBook()
        {
            return m_strResultMsg_RegBook;
        }

        public string getData9Al()
        {
            string c = "E";
            c = "A" + c;
            c += "S";

            return c;
        }

        public bool getHtmlContent()
        {
            return true;
        }

        public void addViewerForm( Form viewer )
        {
            mViewerFormList.Add( viewer );
        }

        public void removeViewerForm(Form viewer)
        {
            mViewerFormList.Remove(viewer);
        }

        /// <summary>
        /// True when every bit of mAppTypeReleaseMode is also set in mAppType; the other is...
        /// methods use the same mask test. The initial mAppType includes this flag.
        /// </summary>
        public bool isReleaseMode()
        {
            if (((int)EM_AppType.mAppTypeReleaseMode) == (((int)EM_AppType.mAppTypeReleaseMode) & ((int)mAppType)))
                return true;

            return false;
        }

        public bool isAppMode_PC()
        {
            if (((int)EM_AppType.mAppTypeRBCMode) == (((int)EM_AppType.mAppTypeRBCMode) & ((int)mAppType)))
                return true;

            return false;
        }

        public bool isAppMode_AX()
        {
            if (((int)EM_AppType.mAppTypeAXMode) == (((int)EM_AppType.mAppTypeAXMode) & ((int)mAppType)))
                return true;

            return false;
        }
        
        public EM_AppType getAppSvc()
        {
            return mAppType;
        }

        /// <summary>
        /// ORs the new flag in and returns the combined value; no method here removes a flag.
        /// </summary>
        public EM_AppType addAppSvc(EM_AppType addType)
        {
            mAppType |= addType;
            return mAppType;
        }


        public bool isAppSvc_MivaLia( )
        {
            if (((int)EM_AppType.mAppTypeSVC_Mivalia) == (((int)EM_AppType.mAppTypeSVC_Mivalia) & ((int)mAppType)))
                return true;

            return false;
        }

        /// <summary>
        /// Runs when firstRun.txt sits next to the executable. The three bundled tables are copied
        /// over any local copies, and then the marker is deleted, with one retry if the first
        /// delete fails.
        /// </summary>
        void firstLanguageSetting()
        {
            string strFirstSettingPath = ConfigPath.m_defProcExePath + @"\firstRun.txt";
            if (Utility.existFile(strFirstSettingPath))
            {
                string strSourceFileName;
                string strDestFileName;

                strSourceFileName = ConfigPath.m_defProcExePath + @"\ULocales\StringTable_en.xml";
                strDestFileName = ConfigPath.m_LocalePath + "StringTable_en.xml";
                moveLocales(strSourceFileName, strDestFileName);

                strSourceFileName = ConfigPath.m_defProcExePath + @"\ULocales\StringTable_ko.xml";
                strDestFileName = ConfigPath.m_LocalePath + "StringTable_ko.xml";
                moveLocales(strSourceFileName, strDestFileName);

                strSourceFileName = ConfigPath.m_defProcExePath + @"\ULocales\StringTable_zh.xml";
                strDestFileName = ConfigPath.m_LocalePath + "StringTable_zh.xml";
                moveLocales(strSourceFileName, strDestFileName);

                if (Utility.deleteFile(strFirstSettingPath) == false)
                {
                    Utility.deleteFile(strFirstSettingPath);
                }
            }
        }

        /// <summary>
        /// Chooses the string-table file and returns its path in the local locale folder, copying
        /// bundled tables from the install folder as needed. With no stored code, the OS language
        /// is tried first, then "en", then "ko", and the chosen code is saved to the registry. With
        /// a stored code, only a missing file triggers the en/ko fallback and a save.
        /// mLocaleIsoCode ends equal to the code whose path is returned.
        /// </summary>
        public string loadUserLocale()
        {

            Utility.createDirectory(ConfigPath.m_LocalAppDataRootPath);
            Utility.createDirectory(ConfigPath.m_LocalePath);

            firstLanguageSetting();

            string strIsoCode = "";

            try
            {
                string keyName = "LocaleCode";
                RegistryKey keyExplorer = Registry.CurrentUser.CreateSubKey("SOFTWARE").CreateSubKey("WelvaBexBooks").CreateSubKey("PCViewer");
                strIsoCode = Convert.ToString(keyExplorer.GetValue(keyName));

                strIsoCode = strIsoCode.Trim();
            }
            catch (Exception e)
            {
                strIsoCode = "";
            }

            string strLocalFullPath = "";



            if (strIsoCode.Equals(""))
            {
                //방법1
                System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
                string strCode = ci.TwoLetterISOLanguageName;

                strLocalFullPath = ConfigPath.m_LocalePath + "StringTable_" + strCode + ".xml";
                // Example: on a system whose language is "ja", if there is no local
                // StringTable_ja.xml but the install folder has one, it is copied in and used.
                if (!Utility.existFile(strLocalFullPath))
                {

                    //기존 Locale test
                    string strLocalPath = ConfigPath.m_defProcExePath + @"\ULocales\StringTable_" + strCode + ".xml";
                    if (Utility.existFile(strLocalPath))
                    {
                        moveLocales(strLocalPath, strLocalFullPath);
                    }

                }


                if (!Utility.existFile(strLocalFullPath))
                {
                    strCode = "en";
                    strLocalFullPath = ConfigPath.m_LocalePath + "StringTable_en.xml";
                    if (!Utility.existFile(strLocalFullPath))
                    {
                        string strLocalPath = ConfigPath.m_defProcExePath + @"\ULocales\StringTable_en.xml";
                        if (Utility.existFile(strLocalPath))
                        {
                            moveLocales(strLocalPath, strLocalFullPath);
                        }
                        else
                        {
                            // The "ko" copy is attempted without checking that the source exists,
                            // so the returned path may name a missing file; loadLocaleStringTable
                            // then returns without loading anything.
                            strCode = "ko";
                            strLocalFullPath = ConfigPath.m_LocalePath + "StringTable_ko.xml";
                            if (!Utility.existFile(strLocalFullPath))
                            {
                                strLocalPath = ConfigPath.m_defProcExePath + @"\ULocales\StringTable_ko.xml";
                                moveLocales(strLocalPath, strLocalFullPath);
                            }
                        }
                    }
                }

                saveUserLocale(strCode);
                strIsoCode = strCode;
            }
            else
            {
                //언어코드 저장한게 있을 경우
                strLocalFullPath = ConfigPath.m_LocalePath + "StringTable_" + strIsoCode + ".xml";
                
                // A stored code whose file is missing falls back exactly like the branch above,
                // starting at "en", and the stored code is then replaced by the fallback code.
                if (!Utility.existFile(strLocalFullPath))
                {

                    string strCode = "en";
                    strLocalFullPath = ConfigPath.m_LocalePath + "StringTable_en.xml";

                    if (!Utility.existFile(strLocalFullPath))
                    {
                        string strLocalPath = ConfigPath.m_defProcExePath + @"\ULocales\StringTable_en.xml";
                        if (Utility.existFile(strLocalPath))
                        {
                            moveLocales(strLocalPath, strLocalFullPath);
                        }
                        else
                        {
                            strCode = "ko";
                            strLocalFullPath = ConfigPath.m_LocalePath + "StringTable_ko.xml";
                            if (!Utility.existFile(strLocalFullPath))
                            {
                                strLocalPath = ConfigPath.m_defProcExePath + @"\ULocales\StringTable_ko.xml";
                                moveLocales(strLocalPath, strLocalFullPath);
                            }
                        }

                    }


                    saveUserLocale(strCode);
                    strIsoCode = strCode;
                }

            }

            mLocaleIsoCode = strIsoCode;
            return strLocalFullPath;
        }



        /// <summary>
        /// Copies rather than moves: File.Copy with overwrite leaves the source in place and
        /// replaces an existing destination. Any failure returns false.
        /// </summary>
        private bool moveLocales(string strSourceFileName, string strDestFileName)
        {
            try
            {
                File.Copy(strSourceFileName, strDestFileName, true);
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the code from the MivaLia registry key, not the WelvaBexBooks key that
        /// saveUserLocale writes. Returns paths in the install folder and copies nothing.
        /// </summary>
        public string loadUserLocale2()
        {
            string strIsoCode = "";

            try
            {
                string keyName = "LocaleCode";
                RegistryKey keyExplorer = Registry.CurrentUser.CreateSubKey("SOFTWARE").CreateSubKey("MivaLia").CreateSubKey("PCViewer");
                strIsoCode = Convert.ToString(keyExplorer.GetValue(keyName));

                strIsoCode = strIsoCode.Trim();
            }
            catch (Exception e)
            {
                strIsoCode = "";
            }


            string strLocalFullPath = "";



            // With no stored code, the OS language is written to the registry even if its table is
            // absent. The final assignment below then sets mLocaleIsoCode to the empty registry
            // value, replacing what saveUserLocale stored.
            if (strIsoCode.Equals(""))
            {
                //방법1
                System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
                string strCode = ci.TwoLetterISOLanguageName;

                strLocalFullPath = ConfigPath.m_defProcExePath + @"\ULocales\StringTable_" + strCode + ".xml";
                if (!Utility.existFile(strLocalFullPath))
                {
                    strLocalFullPath = ConfigPath.m_defProcExePath + @"\ULocales\StringTable_en.xml";

                    if (!Utility.existFile(strLocalFullPath))
                    {
                        strLocalFullPath = ConfigPath.m_defProcExePath + @"\ULocales\StringTable_ko.xml";
                    }
                }


                saveUserLocale(strCode);
            }
            else
            {
                strLocalFullPath = ConfigPath.m_defProcExePath + @"\ULocales\StringTable_" + strIsoCode + ".xml";

                if (!Utility.existFile(strLocalFullPath))
                {
                    strLocalFullPath = ConfigPath.m_defProcExePath + @"\ULocales\StringTable_en.xml";
                    if (!Utility.existFile(strLocalFullPath))
                    {
                        strLocalFullPath = ConfigPath.m_defProcExePath + @"\ULocales\StringTable_ko.xml";
                    }
                }
            }

            mLocaleIsoCode = strIsoCode;
            return strLocalFullPath;
        }

        /// <summary>
        /// mLocaleIsoCode is set before the registry write, so the in-memory code changes even when
        /// the write fails and false is returned.
        /// </summary>
        public bool saveUserLocale(string strLocalTwoCode)
        {
            mLocaleIsoCode = strLocalTwoCode;

            try
            {
                string keyName = "LocaleCode";

                RegistryKey keyExplorer = Registry.CurrentUser.CreateSubKey("SOFTWARE").CreateSubKey("WelvaBexBooks").CreateSubKey("PCViewer");
                keyExplorer.SetValue( keyName, strLocalTwoCode );
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The thread is not joined, so mLocaleKinds may still be empty when later code reads it.
        /// </summary>
        public void startGetLocaleStringFromServer()
        {
            Thread thread2 = new Thread( loadLocaleString );
            thread2.Start();
        }

        public string getLocaleCode_Iso()
        {
            return mLocaleIsoCode;
        }

        /// <summary>
        /// Maps the ISO code to the language code used elsewhere: ko gives kr and zh gives cn. en,
        /// ja, de and fr map to themselves, and any other code, including "", gives en.
        /// </summary>
        public string getLangCodeFromLocaleCode()
        {
            if (mLocaleIsoCode.Equals("ko"))
                return "kr";
            else if (mLocaleIsoCode.Equals("en"))
                return "en";
            else if (mLocaleIsoCode.Equals("ja"))
                return "ja";
            else if (mLocaleIsoCode.Equals("zh"))
                return "cn";
            else if (mLocaleIsoCode.Equals("de"))
                return "de";
            else if (mLocaleIsoCode.Equals("fr"))
                return "fr";

            return "en";
        }

        /// <summary>
        /// Static so it can serve as a thread start. It writes into the singleton's mLocaleKinds,
        /// decoding the downloaded bytes as UTF-8. Any network or decoding error is swallowed and
        /// leaves mLocaleKinds unchanged.
        /// </summary>
        public static void loadLocaleString()
        {
            LanneZa.Mgmt.Manager apm = LanneZa.Mgmt.Manager.getInstance();

            try
            {
                WebClient client = new WebClient();
                byte[] aLocalKinds = client.DownloadData( ConfigServerPath.m_defLocaleTableInfo );
                MemoryStream stream2 = new MemoryStream( aLocalKinds );
                stream2.Seek( 0, SeekOrigin.Begin );
                using( System.IO.StreamReader reader = new StreamReader( stream2 ) )
                {
                    apm.mLocaleKinds = System.Text.Encoding.UTF8.GetString( stream2.ToArray() );
                }
            }
            catch( Exception e )
            {
                // 통신장애
            }
        }

        /// <summary>
        /// Loads the server copy of the current language's table. When its verCode is higher than
        /// nCurVer, the copy is saved over the local file and isSave is set. Returns false when the
        /// server file cannot be loaded, its root is not StringTable, or the save fails; otherwise
        /// it returns true, including when no update was needed.
        /// </summary>
        public bool checkLocale(int nCurVer, out bool isSave)
        {
            isSave = false;


            string strLocateCode = mLocaleIsoCode;
            string strSourceLocaleServerFile = ConfigServerPath.m_defLocaleTableRootPath + "StringTable_" + strLocateCode + ".xml";
            string strSaveLocaleServerFile = ConfigPath.m_LocalePath + "StringTable_" + strLocateCode + ".xml";


            XmlDocument doc2 = new XmlDocument();
            // With no resolver set, external entities and DTDs referenced by the server document
            // are not fetched.
            doc2.XmlResolver = null;
            try
            {
                doc2.Load(strSourceLocaleServerFile);
            }
            catch (Exception e)
            {
                return false;
            }
            XmlElement elementRoot2 = doc2.DocumentElement;

            if (!elementRoot2.Name.Equals("StringTable"))
            {
                return false;
            }
            int nServerVer = 0;

            try
            {
                // A missing or non-numeric verCode counts as 0. Example: with local version 3, a
                // server version of 5 is saved, while a server version of 3 or a missing attribute
                // keeps the local file.
                nServerVer = int.Parse(elementRoot2.GetAttribute("verCode"));
            }
            catch (Exception e)
            {
                nServerVer = 0;
            }

            if (nServerVer > nCurVer)
            {
                try
                {

                    doc2.Save(strSaveLocaleServerFile);
                }
                catch (Exception e)
                {
                    return false;
                }
                isSave = true;
            }


            return true;
        }

        /// <summary>
        /// Fills mST from the local table chosen by loadUserLocale. The file is parsed once to read
        /// its verCode, and checkLocale may overwrite it with a newer server copy. It is then
        /// parsed again, so the newer copy is what gets loaded. A missing file returns true with
        /// mST untouched; a wrong root or an empty table returns false.
        /// </summary>
        public bool loadLocaleStringTable()
        {
            /////////////////////////////
            // 현재경로를 얻어낸다.
            // 언어에 맞는 ST 파일을 읽는다.
            string strXmlPath = loadUserLocale();
            if (!File.Exists(strXmlPath))
                return true;

            XmlDocument doc1 = new XmlDocument();
            try
            {
                doc1.Load(strXmlPath);
            }
            catch (Exception e)
            {
                return false;
            }

            XmlElement elementRoot1 = doc1.DocumentElement;
            if (!elementRoot1.Name.Equals("StringTable"))
            {
                return false;
            }

            if (!elementRoot1.HasChildNodes)
            {
                return false;
            }

            int nLocalVer = 0;

            try
            {
                nLocalVer = int.Parse(elementRoot1.GetAttribute("verCode"));
            }
            catch (Exception e)
            {
                nLocalVer = 0;
            }

            bool isSave = false;
            // The result of checkLocale is ignored, so a failed update still lets the existing
            // local file load.
            checkLocale(nLocalVer, out isSave);

            //로컬에 저장된 파일로 한다.
            ///////////////////////////////////

            // XML 불러오기
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(strXmlPath);

                XmlElement elementRoot = doc.DocumentElement;

                if (!elementRoot.Name.Equals("StringTable"))
                {
                    return false;
                }

                if (!elementRoot.HasChildNodes)
                {
                    return false;
                }
                // mST is cleared only after the reparsed root passes its checks, so a failed check
                // keeps the previous table.
                mST.Clear();

                /////////////////
                XmlNodeList StringNodeList = elementRoot.ChildNodes;
                for (int i = 0; i < StringNodeList.Count; ++i)
                {
                    XmlNode StringNode = StringNodeList.Item(i);

                    string strNodeName = StringNode.Name;

                    int nID = 0;
                    string strValue = "";

                    XmlNode StringNodeInner;
                    // The value is the InnerText of the first child node only; any later child
                    // nodes are not read.
                    StringNodeInner = StringNode.FirstChild;
                    if (StringNodeInner != null)
                    {
                        strValue = StringNodeInner.InnerText;
                    }

                    XmlAttributeCollection c = StringNode.Attributes;
                    if (c != null)
                    {
                        XmlNode n = c.GetNamedItem("id");
                        if (n != null)
                        {
                            try
                            {
                                // A non-numeric id becomes 0, and like a missing id the entry is
                                // then dropped by the nID > 0 check.
                                nID = int.Parse(n.Value);
                            }
                            catch (Exception err) { nID = 0; }
                        }
                    }

                    if (strNodeName.Equals("Str"))
                    {
                        if (nID > 0)
                        {
                            // Dictionary.Add throws on a repeated id. The outer catch then returns
                            // false, leaving mST with only the entries read so far and skipping
                            // ConfigValue.setLocale.
                            mST.Add(nID, strValue);
                        }
                    }


                }

            }
            catch (Exception e)
            {
                return false;
            }

            ConfigValue.setLocale(this);

            return true;
        }

        /// <summary>
        /// Returns "" for an unknown id. The two- and three-id overloads below index mST directly,
        /// throw KeyNotFoundException instead, and join the strings with newlines.
        /// </summary>
        public string getStringTable(int nCode)
        {
            try
            {
                return mST[nCode];
            }
            catch (Exception e)
            {
            }

            return "";
        }

        public string getStringTable(int nCode1, int nCode2)
        {
            string c = mST[nCode1] + "\n" + mST[nCode2];
            return c;
        }

        public string getStringTable(int nCode1, int nCode2, int nCode3)
        {
            string c = mST[nCode1] + "\n" + mST[nCode2] + "\n" + mST[nCode3];
            return c;
        }

        /// <summary>
        /// The string-keyed overloads ignore their arguments and return "".
        /// </summary>
        public string getStringTable(string strCode)
        {   
            return "";
        }

        public string getStringTable(string strCode1, string strCode2)
        {
            return "";
        }

        public string getStringTable(string strCode1, string strCode2, string strCode3)
        {
            return "";
        }

        public HelpUIInfo getHelpUI()
        {
            return mHelpUIInfo;
        }
    }
}
