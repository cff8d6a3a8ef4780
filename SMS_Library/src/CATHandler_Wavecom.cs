using System.Text.RegularExpressions;
using System.IO.Ports;

namespace SMS_Library
{
    /// <summary>
    /// Handler for Wavecom modems; Reset has no effect here.
    /// </summary>
    class CATHandler_Wavecom : CATHandler
    {

        public CATHandler_Wavecom(CSerialDriver serialDriver, CLogger log)
            : base(serialDriver, log) { }

        #region implement CATHandler functions
        protected internal override void Reset() { } // not supported

        protected internal override void Init()
        {
            // AT+WOPEN=0 is sent and its response is read only to clear it, whatever it says.
            serialDriver.Send("AT+WOPEN=0\r");
            serialDriver.GetResponse();
        }

        protected internal override bool DisableIndications()
        {
            // Both indications report success only when the response matches rxOK; the second
            // argument selects how new messages are announced, 0 turning that off and 1 turning it
            // on.
            serialDriver.Send("AT+CNMI=0,0,0,2,0\r");
            return rxOK.Match(serialDriver.GetResponse()).Success;
        }

        public override bool EnableIndications(string manufacturer)
        {
            serialDriver.Send("AT+CNMI=1,1,0,2,0\r");

            return rxOK.Match(serialDriver.GetResponse()).Success;
        }
        #endregion


    }
}
