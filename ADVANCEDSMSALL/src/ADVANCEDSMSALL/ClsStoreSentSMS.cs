using System;
using System.Data;
using System.Data.SqlClient;

namespace ADVANCEDSMSALL
{
    /// <summary>
    /// Keeps every sent message (name, number, text, time) for the Log tab's latest sent view.
    /// </summary>
    class ClsStoreSentSMS
    {
        string connectionstring = Properties.Settings.Default.SMSAllNew1ConnectionString;

        /// <summary>
        /// The date comes as text in the current culture (Convert.ToString of a DateTime) and is
        /// stored as a date.
        /// </summary>
        public int StoreSMS(string personname, string mobileno, string message, string datetime)
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("StoreSMS", sqlcon))
            {
                sqlcom.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                sqlpara = sqlcom.Parameters.Add("@PersonName", SqlDbType.VarChar);
                sqlpara.Value = personname;
                sqlpara = sqlcom.Parameters.Add("@MobileNo", SqlDbType.VarChar);
                sqlpara.Value = mobileno;
                sqlpara = sqlcom.Parameters.Add("@Message", SqlDbType.VarChar);
                sqlpara.Value = message;
                sqlpara = sqlcom.Parameters.Add("@DateTime", SqlDbType.SmallDateTime);
                sqlpara.Value = DateTime.Parse(datetime);
                sqlcon.Open();
                int i = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return i;
            }
        }
        /// <summary>
        /// Columns PersonName, MobileNo, Message and DateTime, newest first.
        /// </summary>
        public DataTable GetStoreSMS()
        {
            DataTable dt = new DataTable();
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlDataAdapter sqld = new SqlDataAdapter("GetStoreSMS", sqlcon))
            {
                sqld.SelectCommand.CommandType = CommandType.StoredProcedure;
                sqld.Fill(dt);
                sqlcon.Close();
                return dt;
            }
        }
    }
}
