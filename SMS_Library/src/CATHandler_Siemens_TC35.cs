using System.Text.RegularExpressions;

namespace SMS_Library
{
	/// <summary>
	/// This class provides some specific implementations
	/// for the SIEMENS mobile devices.
	/// </summary>

	internal class CATHandler_Siemens_TC35 : CATHandler
	{
		public CATHandler_Siemens_TC35(CSerialDriver serialDriver, CLogger log) : base(serialDriver, log) {}

		/// <summary>
		/// Both overrides return false, not an exception, when the reply does not match rxOK.
		/// </summary>
		protected internal override bool DisableIndications()
		{
			// Send an AT+CNMI command
			this.serialDriver.Send("AT+CNMI=3,0,0,0,1\r");

			// Read response
			string response=this.serialDriver.GetResponse();

			// Check for the OK response
			return CATHandler.rxOK.Match(response).Success;
		}

		/// <summary>
		/// The manufacturer argument is not read here. The same CNMI settings are sent for every
		/// device this handler serves.
		/// </summary>
		public override bool EnableIndications(string manufacturer)
		{
			// Send an AT+CNMI command
			this.serialDriver.Send("AT+CNMI=2,1,0,0,1\r");

			// Read response
			string response=this.serialDriver.GetResponse();

			// Check for the OK response
			return CATHandler.rxOK.Match(response).Success;
		}
	}
}
