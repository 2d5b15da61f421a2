using System;

namespace LanneZa.UI
{
    /// <summary>
    /// The shelf sync's progress (step of total) or its end (result 1 done, -1 cancelled, with
    /// the books registered of the books listed).
    /// </summary>
    public class JobEventEventArgs2 : EventArgs
    {
        public int Step;
        public int Total;
        public int Result;
        public int Registered;

        public JobEventEventArgs2(int nStep, int nTotal)
        {
            Step = nStep;
            Total = nTotal;
        }

        public JobEventEventArgs2(int nResult, int nRegistered, int nTotal)
        {
            Result = nResult;
            Registered = nRegistered;
            Total = nTotal;
        }
    }
}
