using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using SMS_Library;

namespace SMS_Library
{
	/// <summary>
	/// Wap SI (Service Indication) message
	/// See the developer's guide for more information
	/// </summary>
	public class CWapSIMessage : COutgoingMessage
	{
		#region Properties
		//	Properties
		internal Uri		hRef;			// The Uri of the service
		internal DateTime	createDate;		// The time the message was created
		internal DateTime	expireDate;		// The time this message expires...
		internal Signals	signal;			// Signal level

		/// <summary>
		/// Signal level of SI message
		/// </summary>
		public enum Signals
		{
			None=0,
			Low=1,
			Medium=2,
			High=3,
			Delete=4
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Constructs a WapPushSI message
		/// </summary>
		public CWapSIMessage(string recipient, Uri hRef, DateTime createDate, DateTime expireDate, Signals signal, string text)
		{
			this.hRef = hRef;
			this.createDate = createDate;
			this.expireDate = expireDate;
			this.signal = signal;
			this.text = text;

			// 8-bit encoding is used because GetPDU copies the already-encoded hex from
			// GetPDUData. Setting both ports makes GetPDU add the port header and the UDH-present
			// first octet.
			this.Encoding = CMessage.MessageEncoding.Enc8Bit;
			SrcPort = 9200;
			DstPort = 2948;

			type = CMessage.MessageType.WapPushSI;
			this.recipient = recipient;

			FixPdu();
		}

		/// <summary>
		/// Constructs a WapPushSI message
		/// </summary>
		public CWapSIMessage(string recipient, Uri hRef, string text)
		{
			this.hRef = hRef;
			createDate = DateTime.MinValue;
			expireDate = DateTime.MinValue;
			signal = Signals.None;
			this.text = text;

			this.Encoding = CMessage.MessageEncoding.Enc8Bit;
			SrcPort = 9200;
			DstPort = 2948;

			type = CMessage.MessageType.WapPushSI;
			this.recipient = recipient;

			FixPdu();
		}
		#endregion

		#region Public Functions
		/// <summary>
		/// FixPdu fills {URL1}, {URL2}, {SIGNAL} (the action and any dates) and {TEXT}. The rest of
		/// the pattern goes out as it stands.
		/// </summary>
		internal readonly string PDU_PATTERN = "25060803AE81EAAF82B48401056A0045C6{URL1}03{URL2}00{SIGNAL}0103{TEXT}000101";		internal string siPdu="";

		/// <summary>
		/// Returns the Data PDU of a WapPushSI
		/// This content doesn't need to be encoded, it's already encoded
		/// </summary>
		internal override string GetPDUData()
		{
			return siPdu;
		}

		/// <summary>
		/// Prepares the Protocol and Domain portions of the message
		/// </summary>
		internal void FixPdu()
		{
			// Must run after hRef and text are set, because it reads both. A null text throws in
			// GetBytes.
			siPdu = PDU_PATTERN;

			string pdu="";

			// Attach the UTF-8 encoded text (TEXT)
			byte[] textBytes = System.Text.Encoding.UTF8.GetBytes(text);
			int i;
			for(i=0; i<textBytes.Length; i++) 
			{
				byte b = textBytes[i];
				pdu += b.ToString("X").Length<2?"0"+b.ToString("X"):b.ToString("X");
				Console.WriteLine(pdu);
			}
			siPdu = siPdu.Replace("{TEXT}", pdu);

			// Action signal-none (05) to delete (09), then the created (0A) and si-expires (10) dates
			siPdu = siPdu.Replace("{SIGNAL}", (0x05 + (int)signal).ToString("X2") + DateAttribute("0A", createDate) + DateAttribute("10", expireDate));

			string str = this.hRef.ToString();

			// Attach Protocol identifier (URL1)
			for(i=0; i<ProtocolBytes.GetLength(0); i++)
			{
				if(str.IndexOf(ProtocolBytes[i,0])==0)
				{
					siPdu = siPdu.Replace("{URL1}", ProtocolBytes[i,1]);
					str = str.Substring(ProtocolBytes[i,0].Length);
					break;
				}
			}
			siPdu = siPdu.Replace("{URL1}", "0B");	// any other scheme: plain href, the whole link inline

			// Attach Domain (URL2)
			pdu="";

			for(i=0; i<str.Length; i++)
			{
				string tmp=str.Substring(i, str.Length-i);
				bool found=false;

				for(int j=0; j<DomainBytes.GetLength(0); j++)
				{
					// DomainBytes[x,0] holds the text to look for,
					// DomainBytes[x,1] holds its replacement code...

					if(tmp.IndexOf(DomainBytes[j,0])==0)
					{
						found=true;
						// Adding 4 here plus the loop's own i++ skips the 5 characters of the
						// matched suffix. For example, "google.com/mail" becomes "google", then 00
						// 85 03, then "mail".
						i += 4;	// DomainBytes[j,0] is 4+1
						pdu += "00";
						pdu += DomainBytes[j,1];
						pdu += "03";
						break;
					}
				}

				if(!found)
				{
					char ch=str[i];
					// The byte cast keeps only the low 8 bits of each character.
					pdu += ((byte)ch).ToString("X").Length<2?"0"+((byte)ch).ToString("X"):((byte)ch).ToString("X");
				}
			}
			siPdu = siPdu.Replace("{URL2}", pdu);
		}

		/// <summary>
		/// A date attribute as opaque data: the 14 digits yyyyMMddhhmmss (UTC), two to an octet,
		/// trailing zero octets left out; nothing for an unset date (MinValue).
		/// </summary>
		static string DateAttribute(string token, DateTime date)
		{
			if(date == DateTime.MinValue) return "";
			string digits = date.ToUniversalTime().ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
			while(digits.EndsWith("00")) digits = digits.Substring(0, digits.Length - 2);
			return token + "C3" + (digits.Length >> 1).ToString("X2") + digits;
		}
		#endregion

		// Internal zone
		static CWapSIMessage()
		{
			// The table order sets which prefix wins, so longer prefixes go first.
			string[,] tmp = new string[4,2];
			tmp[0,0] = "http://www.";
			tmp[0,1] = "0D";
			tmp[1,0] = "https://www.";
			tmp[1,1] = "0F";
			tmp[2,0] = "http://";
			tmp[2,1] = "0C";
			tmp[3,0] = "https://";
			tmp[3,1] = "0E";
			ProtocolBytes = tmp;

			tmp = new string[4,2];
			tmp[0,0] = ".com/";
			tmp[0,1] = "85";
			tmp[1,0] = ".edu/";
			tmp[1,1] = "86";
			tmp[2,0] = ".net/";
			tmp[2,1] = "87";
			tmp[3,0] = ".org/";
			tmp[3,1] = "88";
			DomainBytes = tmp;
		}

		internal static string[,] ProtocolBytes;
		internal static string[,] DomainBytes;
	}
}
