using System;

namespace LanneZa.UI
{
    /// <summary>
    /// The shelf sync's progress (step of total) or its end (result 1 done, -1 cancelled, with
    /// the books registered of the books listed). Its handlers read none of them.
    /// </summary>
    public class JobEventEventArgs2 : EventArgs
    {
        public JobEventEventArgs2(int nStep, int nTotal)
        {
        }

        public JobEventEventArgs2(int nResult, int nRegistered, int nTotal)
        {
        }
    }
}
