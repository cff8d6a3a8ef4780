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

            string[] portNames = System.IO.Ports.SerialPort.GetPortNames();
            int lastIndex = portNames.Length - 1;

            string portname = portNames[lastIndex];
            int nameLength = portname.Length;
          String lastChar= portname.Substring(nameLength - 1, 1);
          if (!AllNumeric(lastChar))
          {
              portname = portname.Substring(0, nameLength-1);
          }
            return portname;
        }
        private static bool AllNumeric(string inputString)
        {
            return All_Numeric_Regex.IsMatch(inputString);

        }

    }
}
