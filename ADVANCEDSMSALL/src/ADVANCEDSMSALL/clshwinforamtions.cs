/*
 * Builds a multi-line text report about the current machine from the software name, machine and
 * user names, runtime version, a local and a public IP address and the first drive's serial
 * number. The public address is fetched over HTTP only when the WinINet check reports a
 * connection. The public-address and serial-number helpers log their exceptions and return the
 * error text in place of the value.
 */
using System;
using System.Text;
using IOEx;
using System.Management;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Net;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ADVANCEDSMSALL
{
    class clshwinforamtions
    {
              
        /// <summary>
        /// This is a P/Invoke into WinINet, and the caller uses only the boolean result, ignoring
        /// the flags written back.
        /// </summary>
        [DllImportAttribute("WININET", EntryPoint = "InternetGetConnectedState", CharSet = CharSet.Auto)]
        public static extern bool InternetGetConnectedState(ref InternetConnectionState lpdwFlags, int dwReserved);

        public enum InternetConnectionState
        {
            INTERNET_CONNECTION_CONFIGURED = 64
        }

        private DriveListEx objserialnumber = new DriveListEx();

        /// <summary>
        /// Exceptions from the lookup helpers go to this logger, which is given a file path under
        /// the application's base directory.
        /// </summary>
        clskeylog objlog = new clskeylog(AppDomain.CurrentDomain.BaseDirectory + "Registrationlogfile\\log.txt", 0);

        public  string gethardwareinformation(string softwarename)
        {
            string machinename = Environment.MachineName;
            string version = Environment.Version.ToString();
            string username = Environment.UserName;
            string date =  DateTime.Now.ToString("MM'/'dd'/'yy hh:mm:ss tt");
            string gethostipaddress;
           
                // Without a connection, the public-address field holds a fixed message and no
                // download is attempted.
                if (checknetconnection())
                {
                    gethostipaddress = GetIpaddress();
                }
                else
                {
                    gethostipaddress = "could not take public ip address";
                }
            

            string strvalue = "SoftWareName :" + softwarename + "\r\n" + "MachineName : " + machinename  + "\r\n" + "Version :" + version + "\r\n" + 
                "Username:" + username + "\r\n" + "GetLocalIpaddress :" + GetLocalIpaddress() + "\r\n" + "Getpublicipaddress :" + gethostipaddress + "\r\n" + 
                "Harddiskserialnumber :" + getharddiskserialnumebr();
            return strvalue;

        }
        public  bool checknetconnection()
        {
            InternetConnectionState flags = (InternetConnectionState)0;
            bool bConnect = InternetGetConnectedState(ref flags, 0);
            if (bConnect)
                return true;
            else
                return false;

        }

        public  string GetIpaddress()
        {
            try
            {
                WebClient client = new WebClient();
                // The response bytes are decoded as ASCII and returned as they are, with no
                // trimming and no check that they form an address.
                string stringip = Encoding.ASCII.GetString(client.DownloadData("http://whatismyip.com/automation/n09230945.asp"));
                client.Dispose();
                return stringip;

            }
            catch (Exception ex)
            {
                objlog.Write(ex, "",  "Licensekey class : get public ip address", "");
                // This returns the full exception text, so the report shows a stack trace in the
                // public IP field.
                return ex.ToString();
            }

        }



        public  string GetLocalIpaddress()
        {
            

            string locIP;
            string strHostName = "";
            strHostName = System.Net.Dns.GetHostName();
            System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(strHostName);
            System.Net.IPAddress[] addr = ipEntry.AddressList;
            // Takes the last entry of the host's DNS address list. If the list is empty the index
            // is -1 and this throws, and nothing here catches it.
            return locIP = addr[addr.Length - 1].ToString();

        }

        public  string getharddiskserialnumebr()
        {
            try
            {
                // The drive list is reloaded on every call and only the first drive's serial is
                // used. An empty string is returned when no drive is listed.
                objserialnumber.Load();
                string hdSerial = string.Empty;
                if (objserialnumber.Count > 0)
                {
                    hdSerial = objserialnumber[0].SerialNumber.ToString();
                }
                return hdSerial;

            }
            catch (Exception ex)
            {
                objlog.Write(ex, "generatekey",  "Licensekey class : get harddiskserialnumber", "");
                return ex.Message;
            }

        }
    }
}
