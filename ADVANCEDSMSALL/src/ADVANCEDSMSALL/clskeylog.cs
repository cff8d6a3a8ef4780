using System;
using System.IO;

using System.Management;
namespace ADVANCEDSMSALL
{
    public class clskeylog
    {
        private string ErrorList;
        private string strLogFilePath, strLineBreak = "\n======================\n", strLineBreakCustom = "\n*********************************\n\n\n\n", strLineBreakEnd = "\n----------------------------------------------------------\n\n\n";
        private FileInfo LogFileInfo;
        private long MaxLogFileSize = 0;
        /// <param name="strLogFilePath">Log file path</param>
        /// <param name="MaxLogFileSize">Max log file size. Pass 0 for ignoring this</param>
        public clskeylog(string strLogFilePath, long MaxLogFileSize)
        {
            this.MaxLogFileSize = MaxLogFileSize;
            this.strLogFilePath = strLogFilePath;
            LogFileInfo = new FileInfo(strLogFilePath);

        }
        private bool CheckLogSize()
        {
            if (MaxLogFileSize != 0)
            {
                if (LogFileInfo.Length > MaxLogFileSize)
                {
                    File.Delete(strLogFilePath);
                    return true;
                }
                else
                    return false;
            }
            else return false;
        }

        public bool Write(Exception ex,string softwarename,string Module,string hw)
        {

            try
            {
                CheckLogSize();

                if (File.Exists(strLogFilePath))
                {
                    File.AppendAllText(strLogFilePath, DateTime.Now.ToString() + " : Exception :" + ex.Message + "<br>Inner Exception : " + strLineBreak + ex.InnerException + "<br>Stack Trace :" + strLineBreak + ex.StackTrace + "<br>Source : " + strLineBreak + ex.Source + strLineBreakEnd);
                  this.ErrorList=DateTime.Now.ToString() + "<br>Software Name :" +softwarename+"<br>"+Module+ "<br>Exception : " + ex.Message + "<br>Inner Exception : " + strLineBreak + ex.InnerException + "<br>Stack Trace :" + strLineBreak + ex.StackTrace + "<br>Source : " + strLineBreak + ex.Source + strLineBreakEnd+"<br>Hardware Informations: "+hw+strLineBreakEnd; 

                 SendingMail("Error Report",this.ErrorList);   
                    return true;
                }
                else
                {
                    File.WriteAllText(strLogFilePath, DateTime.Now.ToString() + " : Exception :" + strLineBreak + ex.Message + "<br>Inner Exception :" + strLineBreak + ex.InnerException + "<br>Stack Trace :" + strLineBreak + ex.StackTrace + "<br>Source :" + strLineBreak + ex.Source + strLineBreakEnd);

                   this.ErrorList = DateTime.Now.ToString() + "<br>software Name :" + softwarename + "<br>Exception : " + ex.Message + "<br>Inner Exception : " + strLineBreak + ex.InnerException + "<br>Stack Trace :" + strLineBreak + ex.StackTrace + "<br>Source : " + strLineBreak + ex.Source + strLineBreakEnd + "<br>Hardware Informations: " + hw + strLineBreakEnd;
 
                 SendingMail("Error Report", this.ErrorList);
                    
                    return true;
                }


            }
            catch { return false; }
        }




        /// <summary>
        /// To write custom string message
        /// </summary>
        /// <param name="strMessage"></param>
        /// <returns></returns>
        public bool Write(string strMessage)
        {

            try
            {
                if (File.Exists(strLogFilePath))
                {
                    File.AppendAllText(strLogFilePath, strLineBreak + DateTime.Now.ToString() + " : " + strMessage + strLineBreakCustom);

                    return true;
                }
                else
                {
                    File.WriteAllText(strLogFilePath, strLineBreak + DateTime.Now.ToString() + " : " + strMessage + strLineBreakCustom);


                    return true;
                }


            }
            catch { return false; }
        }
        public void SendingMail(string subject, string message)
        {
            try
            {
                System.Net.Mail.MailMessage mm = new System.Net.Mail.MailMessage();

                mm.To.Add("error-reports@mail.example");
                mm.From = new System.Net.Mail.MailAddress("error-sender@mail.example", "Error Report", System.Text.Encoding.UTF8);

                mm.Subject = subject;
                mm.SubjectEncoding = System.Text.Encoding.UTF8;

                mm.Body = message;
                mm.BodyEncoding = System.Text.Encoding.UTF8;

                mm.IsBodyHtml = true;
                mm.Priority = System.Net.Mail.MailPriority.High;


                System.Net.Mail.SmtpClient smc = new System.Net.Mail.SmtpClient();
                smc.Credentials = new System.Net.NetworkCredential("error-sender@mail.example", "<smtp-password>");
                smc.Port = 587;
                smc.Host = "smtp.gmail.com";
                smc.EnableSsl = true;

                smc.Send(mm);
            }
            catch
            {
            }
        }
    }
}
