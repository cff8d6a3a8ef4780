using System;

namespace SMS_Library
{
    /// <summary>
    /// One outgoing message handled by SendMessage, and whether the device accepted it.
    /// </summary>
    public class MessageProcessedEventArgs : EventArgs
    {
        public COutgoingMessage msg;
        public bool sent;
        public MessageProcessedEventArgs(COutgoingMessage msg, bool sent)
        {
            this.msg = msg;
            this.sent = sent;
        }
    }
}
