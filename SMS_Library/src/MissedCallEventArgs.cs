using System;

namespace SMS_Library
{
    /// <summary>
    /// A call that rang: when, and the caller's number.
    /// </summary>
    public class MissedCallEventArgs : EventArgs
    {
        public DateTime datetime;
        public string originator;
        public MissedCallEventArgs(DateTime datetime, string originator)
        {
            this.datetime = datetime;
            this.originator = originator;
        }
    }
}
