/*
 * Sends one user's send record to the remote SOAP service with a fresh Service1 client and the
 * current Windows credentials, blocking until the service answers.
 */
using SMS_Library.DraveLorSMS;

namespace SMS_Library
{
    public class UserSendDetails
    {
        public void InserUserSendDetails(string UserName, string Password, string PhoneNo, string Message, char Status)
        {
           
            Service1 servicemodel = new Service1();
            servicemodel.PreAuthenticate = true;
            servicemodel.Credentials = System.Net.CredentialCache.DefaultCredentials;
            servicemodel.InsertUserSendDetails(UserName, Password, PhoneNo, Message, Status);

        }
    }
}
