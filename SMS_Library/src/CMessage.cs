using System;

namespace SMS_Library
{
	/// <summary>
	/// Base of the incoming and outgoing messages: type, encoding, date, addresses and text.
	/// </summary>
	[Serializable]
	public class CMessage
	{
		public enum MessageType
		{
			Incoming,
			Outgoing,
			WapPushSI
		}

		public enum MessageEncoding
		{
			Enc7Bit,
			Enc8Bit,
			EncUcs2
		}

		protected internal MessageType type;
		protected internal MessageEncoding encoding;
		protected internal DateTime date;
		protected internal string originator;
		protected internal string recipient;
		protected internal string text;

		public CMessage(MessageType type, DateTime date, string originator, string recipient, string text)
		{
			this.type = type;
			this.date = date;
			this.originator = originator;
			this.recipient = recipient;
			this.text = text;
			encoding = MessageEncoding.Enc7Bit;
		}

		public string Text { get { return text; } set { text = value; } }
		public MessageEncoding Encoding { get { return encoding; } set { encoding = value; } }
	}
}
