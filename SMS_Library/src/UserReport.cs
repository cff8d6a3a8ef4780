using System;
using SMS_Library.DraveLorSMS;
using System.Data;

namespace SMS_Library
{
    /// <summary>
    /// Each call creates its own Service1 proxy with the process's default Windows credentials.
    /// Nothing is cached between calls.
    /// </summary>
    public class UserReport
    {
        public DataTable getAllReport()
        {
            Service1 Obj_Service = new Service1();
            Obj_Service.PreAuthenticate = true;
            Obj_Service.Credentials = System.Net.CredentialCache.DefaultCredentials;

            return Obj_Service.getAllReport();
        }

        public DataTable getUserReport(string UserId)
        {
            Service1 Obj_Service = new Service1();
            Obj_Service.PreAuthenticate = true;
            Obj_Service.Credentials = System.Net.CredentialCache.DefaultCredentials;

            return Obj_Service.getUserReport(UserId);
        }

        public DataTable getReportByDateTime(string UserId, DateTime FromDate, DateTime ToDate)
        {
            Service1 Obj_Service = new Service1();
            Obj_Service.PreAuthenticate = true;
            Obj_Service.Credentials = System.Net.CredentialCache.DefaultCredentials;

            // The service takes the two dates first and the user id last, which is the reverse of
            // this method's parameter order.
            return Obj_Service.getReportByDateTime(FromDate, ToDate, UserId);
        }
    }
}
