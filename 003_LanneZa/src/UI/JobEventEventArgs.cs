using System;

namespace LanneZa.UI
{
    /// <summary>
    /// A progress message of a UcProgressCtrl job.
    /// </summary>
    public class JobEventEventArgs : EventArgs
    {
        public string ThreadName;
        public string Msg;

        public JobEventEventArgs(string strThreadName, string strMsg)
        {
            ThreadName = strThreadName;
            Msg = strMsg;
        }
    }
}
