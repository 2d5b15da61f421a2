/*
 * Event data that carries an integer status and an optional message; the message stays empty text
 * when the one-argument constructor is used.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using LanneZa.Mgmt;
using LanneZa.Mypaper.Pref;

namespace LanneZa.Mypaper.GroupBook
{
    //########################################
    //#
    //#     棚のジョブイベント
    //#
    //########################################
    public class JobEventEventArgs : EventArgs
    {
        public int Status;
        public String Msg = "";
        public JobEventEventArgs(int nStatus)
        {
            Status = nStatus;
        }
        public JobEventEventArgs(int nStatus, String strMsg)
        {
            Status = nStatus;
            Msg = strMsg;
        }
    }

}
