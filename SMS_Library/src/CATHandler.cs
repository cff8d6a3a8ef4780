using System.Text.RegularExpressions;
using System.Threading;

namespace SMS_Library
{
	/// <summary>
	/// The AT commands of a GSM 07.07 / 07.05 device. The handlers for particular makers override
	/// the members that differ.
	/// </summary>
	internal class CATHandler
	{
		protected internal CSerialDriver serialDriver;
		protected internal CLogger log;

		/// <summary>
		/// An OK line: needs whitespace on both sides, as the serial driver's terminators do.
		/// </summary>
		protected internal static Regex rxOK = new Regex(@"\s+OK\s", RegexOptions.Compiled);
		static Regex rxCMGL = new Regex(@"\+CMGL:\s*(\d+),.*\n([0-9A-Fa-f]+)", RegexOptions.Compiled);

		public CATHandler(CSerialDriver serialDriver, CLogger log)
		{
			this.serialDriver = serialDriver;
			this.log = log;
		}

		/// <summary>
		/// Picks the handler for the manufacturer the device reports.
		/// </summary>
		internal static CATHandler Load(CSerialDriver serialDriver, CLogger log, string manufacturer)
		{
			string m = manufacturer.ToUpper();
			if (m.Contains("SIEMENS"))
				return new CATHandler_Siemens_TC35(serialDriver, log);
			if (m.Contains("WAVECOM"))
				return new CATHandler_Wavecom(serialDriver, log);
			return new CATHandler(serialDriver, log);
		}

		/// <summary>
		/// Sends one command and returns the whole reply.
		/// </summary>
		internal string Command(string command)
		{
			serialDriver.Send(command + "\r");
			return serialDriver.GetResponse();
		}

		internal bool IsOK(string command)
		{
			return rxOK.Match(Command(command)).Success;
		}

		/// <summary>
		/// The value a query answers, without the echo, the "+XXX: " prefix and the OK; "" on an
		/// error.
		/// </summary>
		internal string GetValue(string command)
		{
			string response = Command(command).Replace(command + "\r", "");
			if (!rxOK.Match(response).Success)
				return "";
			response = rxOK.Replace(response, "").Trim();
			int colon = response.IndexOf(": ");
			if (response.StartsWith("+") && colon > 0)
				response = response.Substring(colon + 2);
			return response.Trim();
		}

		protected internal virtual void Reset()
		{
			Command("ATZ");
		}

		protected internal virtual void Init() { }

		protected internal virtual bool DisableIndications()
		{
			return IsOK("AT+CNMI=0,0,0,0,0");
		}

		/// <summary>
		/// New messages are stored and announced with +CMTI.
		/// </summary>
		public virtual bool EnableIndications(string manufacturer)
		{
			return IsOK("AT+CNMI=2,1,0,0,0");
		}

		/// <summary>
		/// Sends one SMS-SUBMIT PDU of tpduLength octets (SMSC field not counted); true when the
		/// device answers +CMGS.
		/// </summary>
		internal bool SendPdu(string pdu, int tpduLength)
		{
			serialDriver.Send("AT+CMGS=" + tpduLength + "\r");
			// The "> " prompt ends no line, so it is waited for by bytes, up to 5 s.
			for (int wait = 0; serialDriver.port.BytesToRead < 2 && wait < 50; wait++)
				Thread.Sleep(100);
			if (!serialDriver.port.ReadExisting().Contains(">"))
			{
				serialDriver.ClearBuffer();
				return false;
			}
			serialDriver.Send(pdu + (char)26);
			return serialDriver.GetResponse().Contains("+CMGS");
		}

		/// <summary>
		/// Reads every stored message (AT+CMGL=4, all of them, in PDU mode).
		/// </summary>
		internal void ListMessages(System.Collections.Generic.LinkedList<CIncomingMessage> msgList)
		{
			foreach (Match m in rxCMGL.Matches(Command("AT+CMGL=4")))
				msgList.AddLast(new CIncomingMessage(m.Groups[2].Value, int.Parse(m.Groups[1].Value), "SM"));
		}
	}
}
