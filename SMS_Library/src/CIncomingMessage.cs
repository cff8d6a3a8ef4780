using System;
using System.Text;

namespace SMS_Library
{
	/// <summary>
	/// A message read from the device: decodes an SMS-DELIVER PDU given as hex, SMSC field first.
	/// </summary>
	public class CIncomingMessage : CMessage
	{
		protected internal int memIndex;
		protected internal string memLocation;

		public CIncomingMessage(string pdu, int memIndex, string memLocation)
			: base(CMessage.MessageType.Incoming, DateTime.MinValue, null, null, null)
		{
			this.memIndex = memIndex;
			this.memLocation = memLocation;
			pdu = pdu.Trim();

			int i = Octet(pdu, 0) * 2 + 2;	// skip the SMSC field
			int firstOctet = Octet(pdu, i);
			int digits = Octet(pdu, i + 2);
			int addressType = Octet(pdu, i + 4);
			string address = pdu.Substring(i + 6, (digits + 1) / 2 * 2);
			i += 6 + address.Length;
			// An alphanumeric sender (type 0x50) is packed 7-bit; a number is in swapped BCD.
			if ((addressType & 0x70) == 0x50)
				originator = Unpack7(address, 0, digits * 4 / 7);
			else
				originator = (addressType == 0x91 ? "+" : "") + FromBCD(address).Substring(0, digits);

			int dcs = Octet(pdu, i + 2);	// after TP-PID
			date = new DateTime(2000 + Bcd(pdu, i + 4), Bcd(pdu, i + 6), Bcd(pdu, i + 8), Bcd(pdu, i + 10), Bcd(pdu, i + 12), Bcd(pdu, i + 14));
			int udl = Octet(pdu, i + 18);
			string ud = pdu.Substring(i + 20);
			int udhl = (firstOctet & 0x40) != 0 ? Octet(ud, 0) + 1 : 0;

			// Coding groups 00xx and 1111 give the alphabet: 0 = 7-bit, 1 = 8-bit, 2 = UCS2.
			int alphabet = (dcs & 0xF0) == 0xF0 ? (dcs & 0x04) >> 2 : (dcs & 0x0C) >> 2;
			if (alphabet == 0)
			{
				int skip = (udhl * 8 + 6) / 7;	// header septets, fill bits included
				text = Unpack7(ud, skip, udl - skip);
			}
			else
			{
				encoding = alphabet == 1 ? MessageEncoding.Enc8Bit : MessageEncoding.EncUcs2;
				byte[] data = new byte[udl - udhl];
				for (int j = 0; j < data.Length; j++)
					data[j] = (byte)Octet(ud, (udhl + j) * 2);
				text = alphabet == 1 ? System.Text.Encoding.GetEncoding(28591).GetString(data) : System.Text.Encoding.BigEndianUnicode.GetString(data);
			}
		}

		static int Octet(string hex, int pos)
		{
			return Convert.ToInt32(hex.Substring(pos, 2), 16);
		}

		/// <summary>
		/// Two swapped semi-octets as a decimal number ("21" is 12).
		/// </summary>
		static int Bcd(string hex, int pos)
		{
			return (hex[pos + 1] - '0') * 10 + (hex[pos] - '0');
		}

		static string FromBCD(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int j = 0; j < s.Length; j += 2)
				sb.Append(s[j + 1]).Append(s[j]);
			return sb.ToString();
		}

		/// <summary>
		/// Decodes count septets packed in hex, starting after the first skip septets.
		/// </summary>
		static string Unpack7(string hex, int skip, int count)
		{
			byte[] octets = new byte[hex.Length / 2 + 1];
			for (int j = 0; j < hex.Length / 2; j++)
				octets[j] = (byte)Octet(hex, j * 2);
			byte[] septets = new byte[Math.Max(count, 0)];
			for (int k = 0; k < septets.Length; k++)
			{
				int bit = (skip + k) * 7;
				septets[k] = (byte)(((octets[bit / 8] | (octets[bit / 8 + 1] << 8)) >> (bit % 8)) & 0x7F);
			}
			return CGSMAlphabet.BytesToString(septets, septets.Length);
		}

		public override string ToString()
		{
			return "Index: " + memIndex + " (" + memLocation + ")  From: " + originator + "  Date: " + date + "\n  " + text;
		}
	}
}
