/*
 * An exception of the SMSLibException family that carries no message or data of its own.
 */
namespace SMS_Library
{
    class NoPduSupportException : SMSLibException
    {
        public NoPduSupportException() : base() { }
    }
}
