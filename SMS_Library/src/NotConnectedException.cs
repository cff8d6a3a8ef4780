namespace SMS_Library
{
	/// <summary>
	/// This class represents the NotConnected SMSLib exception. 
	/// It is thrown when we attempt to send or receive but
	/// no connection is established
	/// </summary>
	internal class NotConnectedException : SMSLibException
	{
		/// <summary>
		/// No message or inner exception is set, so callers can tell this case apart only by its
		/// type.
		/// </summary>
		public NotConnectedException() : base() {}
	}
}
