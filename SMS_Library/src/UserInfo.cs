using System;
using System.Data.SqlClient;
using System.Data;
using SMS_Library.DraveLorSMS;

namespace SMS_Library
{
    /// <summary>
    /// Wrapper around the Service1 account calls. Each method makes a new proxy with the default
    /// Windows credentials and returns the service's DataTable as it comes. No argument is checked
    /// here, so null or empty values reach the service as given.
    /// </summary>
    public class UserInfo
    {
        public void InsertNewUser(string userId, string userName, string password, string firstName, string lastName, int age, string sex, string profession, string residentialaddress, string city, string state, string country, string mobileNO, string pinCode, string emailAddress, string CompanyName, string CompanyAddress, string companyPhone, string designation, string invitedby, string usermode, DateTime registeredDate)
        {
            Service1 Obj_Service = new Service1();
            Obj_Service.PreAuthenticate = true;
            Obj_Service.Credentials = System.Net.CredentialCache.DefaultCredentials;

            // The argument order must match the service's InsertNewUser exactly. Most neighbouring
            // parameters are strings, so swapping two of them still compiles.
            Obj_Service.InsertNewUser(userId, userName, password, firstName, lastName, age, sex, profession, residentialaddress, city, state,
                country, mobileNO, pinCode, emailAddress, CompanyName, CompanyAddress, companyPhone, designation, invitedby, usermode, registeredDate);
        }

        public DataTable getUser(string UserName, string userMode)
        {
            Service1 Obj_Service = new Service1();
            Obj_Service.PreAuthenticate = true;
            Obj_Service.Credentials = System.Net.CredentialCache.DefaultCredentials;

            return Obj_Service.getUser(UserName, userMode);
        }

        public DataTable getUserInfo(string userName)
        {
            Service1 Obj_Service = new Service1();
            Obj_Service.PreAuthenticate = true;
            Obj_Service.Credentials = System.Net.CredentialCache.DefaultCredentials;

            return Obj_Service.getUserInfo(userName);
        }

        public DataTable checkphoneNoAndMailid(string phoneno, string emailid)
        {
            Service1 Obj_Service = new Service1();
            Obj_Service.PreAuthenticate = true;
            Obj_Service.Credentials = System.Net.CredentialCache.DefaultCredentials;

            return Obj_Service.checkphoneNoAndMailid(phoneno, emailid);
        }

        public DataTable changepassword(string EmailId, string password, string newpassword)
        {
            Service1 Obj_Service = new Service1();
            Obj_Service.PreAuthenticate = true;
            Obj_Service.Credentials = System.Net.CredentialCache.DefaultCredentials;

            return Obj_Service.ChangePassword(EmailId, password, newpassword);
        }

        public DataTable getAllUserNameandUserId()
        {
            Service1 Obj_Service = new Service1();
            Obj_Service.PreAuthenticate = true;
            Obj_Service.Credentials = System.Net.CredentialCache.DefaultCredentials;

            return Obj_Service.getAllUserNameandUserId();
        }

        public DataTable checkLoginDetails(string userName, string Password)
        {
            Service1 Obj_Service = new Service1();
            Obj_Service.PreAuthenticate = true;
            Obj_Service.Credentials = System.Net.CredentialCache.DefaultCredentials;

            return Obj_Service.checkLoginDetails(userName, Password);
        }

        /// <summary>
        /// The status char is passed through to the service unchanged.
        /// </summary>
        public DataTable UpdatePassword(string userName, string Emailid, string UserId, char status)
        {
            Service1 Obj_Service = new Service1();
            Obj_Service.PreAuthenticate = true;
            Obj_Service.Credentials = System.Net.CredentialCache.DefaultCredentials;

            return Obj_Service.UpdatePassword(userName, Emailid, UserId, status);
        }
    }

}
