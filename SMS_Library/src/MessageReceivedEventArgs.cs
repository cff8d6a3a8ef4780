using System;

namespace SMS_Library
{
    /// <summary>
    /// Carries the received message to handlers. msg is a public field, so a handler can replace
    /// it.
    /// </summary>
    public class MessageReceivedEventArgs : EventArgs
    {
        public CIncomingMessage msg;
        public MessageReceivedEventArgs(CIncomingMessage msg)
        {
            this.msg = msg;
        }
    }
}
