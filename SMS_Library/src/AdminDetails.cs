/*
 * Wraps two admin lookups on the generated SOAP client. Each call builds a fresh Service1, which
 * takes its URL from settings, sends the current Windows credentials with the first request, and
 * returns the DataTable the service replies with.
 */
using System.Data;
using SMS_Library.DraveLorSMS;

namespace SMS_Library
{
    public class AdminDetails
    {
        public DataTable checkLogin(string username, string password)
        {
            Service1 servicemodel = new Service1();
            servicemodel.PreAuthenticate = true;
            servicemodel.Credentials = System.Net.CredentialCache.DefaultCredentials;
            return servicemodel.getAdminDetails(username, password);
        }

        public DataTable checkpassword(string username)
        {
            Service1 servicemodel = new Service1();
            servicemodel.PreAuthenticate = true;
            servicemodel.Credentials = System.Net.CredentialCache.DefaultCredentials;
            return servicemodel.getAdminPassword(username);
        }
    }
}
