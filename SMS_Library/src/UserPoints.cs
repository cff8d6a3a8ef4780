using System;
using System.Data.SqlClient;
using System.Data;
using SMS_Library.DraveLorSMS;

namespace SMS_Library
{
    /// <summary>
    /// Thin wrapper over the Service1 web service. Every method builds a fresh proxy that sends the
    /// current Windows identity's credentials, so nothing is shared between calls.
    /// </summary>
    public class UserPoints
    {
        /// <summary>
        /// All arguments pass to the service unchanged, and any fault it raises reaches the caller.
        /// </summary>
        public void updatepoints(string UserId, string option, int Points, DateTime ValidFrom, DateTime ValidUpTo, bool Status)
        {
            Service1 Obj_Service = new Service1();
            Obj_Service.PreAuthenticate = true;
            Obj_Service.Credentials = System.Net.CredentialCache.DefaultCredentials;

            Obj_Service.UpdateUserPoints(UserId, option, Points, ValidFrom, ValidUpTo, Status);
        }

        public DataTable getUserPoints(string UserId, string option)
        {
            Service1 Obj_Service = new Service1();
            Obj_Service.PreAuthenticate = true;
            Obj_Service.Credentials = System.Net.CredentialCache.DefaultCredentials;

            return Obj_Service.getUserPoints(UserId, option);
        }

        public void DecreseUserPoints(string UserId)
        {
            Service1 Obj_Service = new Service1();
            Obj_Service.PreAuthenticate = true;
            Obj_Service.Credentials = System.Net.CredentialCache.DefaultCredentials;
        }
    }
}
