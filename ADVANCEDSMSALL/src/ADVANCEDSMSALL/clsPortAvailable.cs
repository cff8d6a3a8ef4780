using System;
using System.Text.RegularExpressions;


namespace ADVANCEDSMSALL
{
    class clsPortAvailable
    {
        private const string ALL_NUMERIC_PATTERN = "[0-9]";
        private static readonly Regex All_Numeric_Regex = new Regex(ALL_NUMERIC_PATTERN);

        public string GetAvailablePort()
        {

            string[] a = System.IO.Ports.SerialPort.GetPortNames();
            int length = a.Length - 1;

            string portname = a[length].ToString();
            int i = portname.Length;
          String Number= portname.Substring(i - 1, 1);
          bool numeric = AllNumeric(Number);
          if (numeric == false)
          {
              portname = portname.Substring(0, i-1);
          }
            return portname;
        }
        private static bool AllNumeric(string inputString)
        {
            if (All_Numeric_Regex.IsMatch(inputString))
            { return true; }
            else
            { return false; }

        }

    }
}
