using System;

namespace SMS_Library
{
	/// <summary>
	/// The Outgoing Message
	/// </summary>
	[Serializable]
	public class COutgoingMessage :CMessage
	{
		#region Properties
		/// <summary>
		/// A value of -1 marks validityPeriod, srcPort and dstPort as unset. GetPDU adds port
		/// addressing only when both ports are set, and writes FF for an unset validity.
		/// </summary>
		protected internal DateTime dispatchDate;
		protected internal int validityPeriod;
		protected internal bool statusReport;
		protected internal bool flashSms;
		protected internal int srcPort;
		protected internal int dstPort;

		/// <summary>
		/// ValidityPeriod is in hours. GetValidityPeriodBits maps it to the one-byte relative
		/// format.
		/// </summary>
		public int ValidityPeriod { get { return validityPeriod; } set { validityPeriod = value; } }
		public bool StatusReport { get { return statusReport; } set { statusReport = value; } }
		public bool FlashSms { get { return flashSms; } set { flashSms = value; } }
		public int SrcPort { get { return srcPort; } set { srcPort = value; } }
		public int DstPort { get { return dstPort; } set { dstPort = value; } }
        public string PersonName="";
        /// <summary>
        /// Stays -1 unless the four-argument constructor supplies an index.
        /// </summary>
        public int index=-1;
		#endregion

        #region Constructors

		/// <summary>
		/// Constructor for WapPushSI messages
		/// </summary>
		public COutgoingMessage()
			: base(CMessage.MessageType.Outgoing, DateTime.Now,null, null, null)
		{
			// This constructor leaves recipient and text null for a subclass to fill in. Unlike
			// the other constructors, it defaults flashSms to true.
			dispatchDate = DateTime.MinValue;
			validityPeriod=-1;
			statusReport=false;
			flashSms=true;
			srcPort=-1;
			dstPort=-1;
		}


		/// <summary>
		/// Constructor for SMS messages (normal or flash)
		/// </summary>
		public COutgoingMessage(string recipient, string text, bool FlashSMS)
			: base(CMessage.MessageType.Outgoing, DateTime.Now,null, recipient, text)
		{
			dispatchDate = DateTime.MinValue;
			validityPeriod=-1;
			statusReport=false;
			flashSms=FlashSMS;
			srcPort=-1;
			dstPort=-1;
		}
        public COutgoingMessage(string PersonName,string recipient, string text)
            : base(CMessage.MessageType.Outgoing, DateTime.Now, null, recipient, text)
        {
            dispatchDate = DateTime.MinValue;
            validityPeriod = -1;
            statusReport = false;
            flashSms = false;
            srcPort = -1;
            dstPort = -1;
            this.PersonName = PersonName;
        }
        public COutgoingMessage(int index,string PersonName, string recipient, string text)
            : base(CMessage.MessageType.Outgoing, DateTime.Now, null, recipient, text)
        {
            this.index = index;
            dispatchDate = DateTime.MinValue;
            validityPeriod = -1;
            statusReport = false;
            flashSms = false;
            srcPort = -1;
            dstPort = -1;
            this.PersonName = PersonName;
        }



        #endregion

		#region Internal Functions

		/// <summary>
		/// Returns true if this message supports concatenated transmission.
		/// Works only for Outgoing and WapPushSI types
		/// </summary>
		internal bool IsBig()
		{
			// For WapPushSI the PDU data is hex, so halving gives bytes. For example, 300 hex
			// digits are 150 bytes, which exceeds the 8-bit limit of 140, so the message is big.
			int length;
			switch(type)
			{
				case MessageType.WapPushSI:
                    length = GetPDUData().Length >> 1;
					break;
				case MessageType.Outgoing:
					length=text.Length;
					break;
				default:
					throw new OopsException();
			}
			// With both ports set, GetPDU adds the port header (7 bytes, 8 septets in 7-bit) even
			// to a single part, so it takes room from the text.
			int udh = (srcPort != -1 && dstPort != -1) ? (encoding == MessageEncoding.Enc7Bit ? 8 : 7) : 0;
			return length > this.MaxSize() - udh;
		}

		/// <summary>
		/// Returns the number of parts of which this message consists
		/// Works only for Outgoing and WapPushSI types
		/// </summary>
		internal int GetNoOfParts()
		{
			// The same UDH length that GetPDU passes to GetPart: 7 bytes, or 13 with ports; 7-bit
			// pads 13 to 14 and counts septets. For example, 200 chars in 7-bit without ports give
			// max 160-8 = 152, so 200/152 = 1, and since 152 < 200 the result is 2 parts.
			int udh = (srcPort != -1 && dstPort != -1) ? 13 : 7;
			if (encoding == MessageEncoding.Enc7Bit) udh = ((udh == 13 ? 14 : 7) << 3) / 7;
			int max=MaxSize() - udh;
			int length;

			switch(type)
			{
				case MessageType.WapPushSI:
					length=this.GetPDUData().Length >> 1;
					break;
				case MessageType.Outgoing:
					length=text.Length;
					break;
				default:
					throw new OopsException();
			}
			// This is ceiling division. A zero length gives zero parts.
			int total=length/max;
			if(total*max < length)
				total ++;

			return total;
		}

		/// <summary>
		/// Returns the maximum size this message can have
		/// based on the encoding type used
		/// </summary>
		internal int MaxSize()
		{
			// Each limit is the character count that fills 140 octets of user data: 160 septets,
			// 140 bytes or 70 UCS2 chars.
			int max;
			switch(encoding)
			{
				case MessageEncoding.Enc7Bit:
					max=160;
					break;
				case MessageEncoding.Enc8Bit:
					max=140;
					break;
				case MessageEncoding.EncUcs2:
					max=70;
					break;
				default:
					throw new OopsException();
			}
			return max;
		}

		/// <summary>
		/// Returns the specified part of the text
		/// Used only by messages that can be chopped
		/// into pieces (Outgoing)
		/// </summary>
		internal string GetPart(string txt, int partNo, int udhLength)
		{
			// partNo 0 returns the whole text unsplit, and parts count from 1. With max 152 and
			// 200 chars, part 2 starts at 152 and takes the remaining 48. A partNo past the end
			// makes Substring throw.
			string part=txt;

			if(partNo != 0)
			{
				int max = MaxSize() - udhLength;	// each part is split at max-UDH characters

				if(max*(partNo-1) + max > txt.Length)	// last part
					part = txt.Substring(max*(partNo-1));
				else							// not last part
					part = txt.Substring(max*(partNo-1), max);
			}

			return part;
		}

		/// <summary>
		/// Returns the specified part of the Data
		/// Used only by messages that can be chopped
		/// into pieces (WapPushSI)
		/// </summary>
		internal string GetPDUPart(string txt, int partNo, int udhLength)
		{
			string part=txt;

			if(partNo != 0)
			{
				int max = MaxSize() - udhLength;	// each part is split at max-UDH characters
				max <<= 1;	// byte count -> hex digit count

				if(max*(partNo-1) + max > txt.Length)	// last part
					part = txt.Substring(max*(partNo-1));
				else							// not last part
					part = txt.Substring(max*(partNo-1), max);
			}

			return part;
		}

		/// <summary>
		/// Returns the PDU of this message
		/// </summary>
		internal string GetPDU(string smscNumber, int mpRefNo, int partNo)
		{
			// Builds an SMS-SUBMIT PDU as hex. Pass partNo 0 for an unsplit message, and the same
			// mpRefNo for every part of one message.
			string m="";	// pdu string
			string udh="";	// udh string

			// [SMSC Info]
			if(smscNumber != null && smscNumber.Length > 0)
			{
				// The first character is dropped as the '+'. The length byte counts octets
				// including the 91 type byte. For example, "+12345678901" has 11 digits, padded to
				// 12, giving 6 octets plus 1 = "07". A null smscNumber writes no SMSC field at
				// all.
				string s=ToBCDFormat(smscNumber.Substring(1));
				s="91"+s;	// always international format
				string sl=(s.Length>>1).ToString("X");
				if(sl.Length != 2) sl="0"+sl;
				m += sl+s;
			}
			else if(smscNumber != null && smscNumber.Length == 0)
				m += "00";

			// [SMS-SUBMIT type byte]
			if((srcPort != -1 && dstPort != -1) || this.IsBig())
			{
				// Per GSM 03.40, 0x40 marks a UDH present, 0x20 requests a status report, 0x10
				// selects relative validity and 01 is SMS-SUBMIT.
				if(statusReport)
					m += "71";
				else
					m += "51";
			}
			else
			{
				if(statusReport)
					m += "31";
				else
					m += "11";
			}
			m += "00";	// [Message Ref.]

			// [Recipient Info]
			string t = recipient;
			string l;
			// The recipient length counts digits, not octets. For example, "+4412345" gives 7,
			// written as "07". An empty recipient throws at t[0].
			if(t[0]=='+')
			{
				t=ToBCDFormat(t.Substring(1));
				l=(recipient.Length-1).ToString("X");
				t="91"+t;	// international
			}
			else
			{
				t=ToBCDFormat(t);
				l=(recipient.Length).ToString("X");
				t="81"+t;	// national
			}

			if(l.Length != 2)
				l="0"+l;
			m += l+t;

			m += "00";	// [Protocol Identifier]

			// [User Data Coding]
			switch(encoding)
			{
				case MessageEncoding.Enc7Bit:
					if(flashSms)
						m += "10";	// 7bit, class 0 (flash)
					else
						m += "00";	// 7bit, class 1 (normal)
					break;
				case MessageEncoding.Enc8Bit:
					if(flashSms)
						m += "14";	// 8bit, class 0 (flash)
					else
						m += "04";	// 8bit, class 1 (normal)
					break;
				case MessageEncoding.EncUcs2:
					if(flashSms)
						m += "18";	// USC2, class 0 (flash)
					else
						m += "08";	// USC2, class 1 (normal)
					break;
				default:
					throw new OopsException();
			}

			// The validity byte is always written, matching the relative-validity bit set in the
			// first octet.
			m += this.GetValidityPeriodBits();

			// [User Data Header] (Outgoing and WapPushSI types)
			if(srcPort != -1 && dstPort != -1)
			{
				// Source port addressing scheme
				udh += "060504";
				// The header starts as UDHL 06, then IE 05 with length 04, then the destination
				// port and the source port, each 4 hex digits.
				string mStr = dstPort.ToString("X");
				while(mStr.Length < 4)
					mStr = "0" + mStr;
				udh += mStr;
				mStr = srcPort.ToString("X");
				while(mStr.Length < 4)
					mStr = "0" + mStr;
				udh += mStr;
			}

			// With ports, the UDHL is rewritten to 0C and a concat IE 08 of length 04 is appended.
			// The header is then 26 hex digits, or 13 bytes. Without ports it is 7 bytes.
			if(this.IsBig())
			{
				// Concat 8bit reference number (UDH first 3 UD octets)
				if(srcPort != -1 && dstPort != -1)
					udh = "0C" + udh.Substring(2) + "0804";
				else
					udh += "060804";

				string mStr = mpRefNo.ToString("X");
				while(mStr.Length < 4)
					mStr = "0" + mStr;
				udh += mStr;

				// Nb of parts (UDH next UD octet)
				mStr = GetNoOfParts().ToString("X");
				while(mStr.Length < 2)
					mStr = "0" + mStr;
				udh += mStr;

				// Part Nb (UDH last UD octet)
				mStr = partNo.ToString("X");
				while(mStr.Length < 2)
					mStr = "0" + mStr;
				udh += mStr;
			}

			/* Pad a 13-byte UDH when using 7bit encoding */
			if(udh.Length == 26 && this.encoding == MessageEncoding.Enc7Bit)
				udh += "00";

			// * Fill Data (with UDH) [56..352 bits]

			// We try to split a big message
			// appropriately into pieces
			int udhBytes=udh.Length>>1;	// The UDH length in bytes (the UDHL field)

			string obl;
			switch(encoding)
			{
				case MessageEncoding.Enc7Bit:
					// Each octet in the UD field holds only 7bit so the
					// Original Buffer Length (OBL) is afected and we must
					// adjust it.
					udhBytes = (udhBytes<<3)/7;

					// Here udhBytes is in septets: 14 bytes become 16 and 7 become 8. GetPart uses
					// that count to size each part.
					t=TextToPDU(this.GetPart(this.Text, partNo, udhBytes));
					string part=this.GetPart(this.Text,partNo,udhBytes);
					byte[] dst=new byte[400];
					int septetCount=CGSMAlphabet.StringToBytes(part, dst);
					// OBL counts the bytes that CGSMAlphabet produces, which can differ from the
					// character count, plus the UDH septets.
					obl=(septetCount+udhBytes).ToString("X");
					break;
				case MessageEncoding.Enc8Bit:
					switch(type)
					{
						case MessageType.Outgoing:
							t="";
							string partText=GetPart(this.Text,partNo,udhBytes);
							// convert to the 8-bit hex representation
							for(int j=0;j<partText.Length;j++)
							{
								char ch=partText[j];
								t+=((int)ch).ToString("X").Length<2?"0"+((int)ch).ToString("X"):((int)ch).ToString("X");
							}
							obl=(partText.Length+udhBytes).ToString("X");
							break;
						case MessageType.WapPushSI:
							t=GetPDUPart(this.GetPDUData(),partNo,udhBytes);
							obl=((t.Length>>1)+udhBytes).ToString("X");
							break;
						default:
							throw new OopsException();
					}
					break;
				case MessageEncoding.EncUcs2:
					t=GetPart(this.Text,partNo,udhBytes);
					string hexStr="";

					for(int j=0;j<t.Length;j++)
					{
						char ch=t[j];

						// Written big-endian, two bytes per char. For example, 'é' (0x00E9)
						// becomes "00E9".
						int high=ch>>8;		//     DDDDDDDD ........ 
						int low=ch & 0xFF;	//     ........ DDDDDDDD

						hexStr+=high.ToString("X").Length<2?"0"+high.ToString("X"):high.ToString("X");
						hexStr+=low.ToString("X").Length<2?"0"+low.ToString("X"):low.ToString("X");
					}
					// OBL counts octets: 2 per char plus the UDH bytes. For example, 70 chars with
					// no UDH give 140, written as "8C".
					obl = ((t.Length<<1)+udhBytes).ToString("X");	//	output OBL
					t = hexStr;	//	output data
					break;
				default:
					throw new OopsException();
			}

			if(obl.Length != 2)	// make it 02, 04 etc.
				obl = "0" + obl;

			// udhBytes is derived from udh, so it is zero only when no header was built.
			if(udhBytes != 0)
				m = m + obl + udh + t;	// Output [OBL UDH Data]
			else
				m = m + obl + t;		// Output [OBL Data]                                
			return m.ToUpper();
		}

		/// <summary>
		/// Returns the PDU for the Data portion of a WapPushSI message
		/// </summary>
		internal virtual string GetPDUData()
		{
			throw new OopsException("The called method should be overriden!");
		}

		/// <summary>
		/// Gets the Validity Period bits
		/// </summary>
		internal string GetValidityPeriodBits()
		{
			// Values 1–12 h count in 5-minute steps (8 → 95). Values 13–24 h count in 30-minute
			// steps (18 → 155). Values up to 720 h count in whole days (48 → 168). Larger values
			// count in weeks (1000 → 197). Results above FF are capped to FF. A value of 0 gives
			// -1, whose hex is 8 digits long, so it also becomes FF.
			string val;
			if(validityPeriod == -1)	// Max Validity Period
				val = "FF";
			else
			{
				int no;
				if(validityPeriod<=12)	// Validity Period <= 12 hours
					no = validityPeriod*12-1;
				else if(validityPeriod<=24)	// Validity Period <= 1 day
					no = (validityPeriod-12)*2+143;
				else if(validityPeriod<=720)	// Validity Period <= 30 days
					no = (validityPeriod / 24)+166;
				else	// Validity Period > 30 days
					no = (validityPeriod / 168)+192;

				val = no.ToString("X");
				if(val.Length != 2)	// Make it 2 characters
					val = "0"+val;
				if(val.Length>2)	// > 255
					val="FF";
			}
			return val;
		}

		/// <summary>
		/// Converts a string into BCD format ("1234" -> "2143")
		/// </summary>
		internal string ToBCDFormat(string s)
		{
			// Odd-length input is padded with F. For example, "12345" becomes "2143F5".
			if(s.Length%2 != 0) s+="F";
			string retVal="";
			for(int i=0; i<s.Length; i+=2)
				retVal += s[i+1]+""+s[i];
			return retVal;
		}

		/// <summary>
		/// Converts the specified text to 7bit data
		/// </summary>
		internal string TextToPDU(string text)
		{
			// Packs 7-bit values into octets, least significant bit first. The byte count is
			// ceil(7n/8): 8 chars give 7 bytes and 10 chars give 9. Empty text still yields one
			// byte, "00".
			string ret;							//	PDU (retVal)
			byte[] srcBuffer,
				destBuffer;
			byte[] dst=new byte[400];
			System.Collections.BitArray bits;

			int size=CGSMAlphabet.StringToBytes(text,dst);	//	Original SMS message length

			srcBuffer = new byte[size];							
			for (int i=0;i<size;i++)
				srcBuffer[i] = dst[i];

			// One spare byte: the loop below reads up to bit 7n, and bit 1 for empty text.
			bits = new System.Collections.BitArray((srcBuffer.Length+1)*8);

			int bitcount=0;

			for(int i=0;i<srcBuffer.Length;i++)
				for(int j=0;j<7;j++)
				{
					bitcount=i*7+j;

					if( (srcBuffer[i] & (1 << j) ) != 0)
						bits.Set(bitcount,true);					
				}

			bitcount++;

			int byteCount;

			if (bitcount/56*56==bitcount) 
				byteCount=bitcount/8; 
			else
				byteCount=bitcount/8+1;

			if (byteCount==0) byteCount=1;

			destBuffer = new byte[byteCount];

			for(int i=0;i<(byteCount);i++) 
			{
				for(int j=0;j<8;j++)
					if(bitcount+1>(i*8)+j)
						if(bits.Get(i*8+j))
							destBuffer[i] |= (byte)(1<<j);
			}

			ret="";

			for(int i=0;i<(byteCount);i++) 
			{
				int val = destBuffer[i];
				string hex = val.ToString("X");
				if(hex.Length != 2)
					hex = "0" + hex;

				/* Keep only the last two hex digits */
				hex = hex.Substring(hex.Length - 2, 2);

				ret += hex;
			}
			return ret;
		}
		#endregion
	}
}
