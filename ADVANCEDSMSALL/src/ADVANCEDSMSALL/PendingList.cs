/*
 * Wraps the stored procedures behind the queue of pending messages. Numbers are added one row at a
 * time with their message, read back either as the plain pending list or as the scheduler's
 * pending set, and removed all at once, by date range or by group name. A single char category
 * travels with the insert and with both filtered deletes. Reads return a DataTable filled by the
 * adapter, and writes return the ExecuteNonQuery count. Each call opens its own connection, so no
 * state links one call to the next.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ADVANCEDSMSALL
{
    class PendingList
    {

        /// <summary>
        /// Every method opens a fresh connection with the one connection string of App.config (a SQL
        /// login: Mono's SqlClient reaches neither a named instance nor a Windows login).
        /// </summary>
        string connectionstring = Properties.Settings.Default.SMSAllNew1ConnectionString;

        /// <summary>
        /// Sends no parameters, so any filtering of what gets removed happens only inside the
        /// procedure.
        /// </summary>
        public int deletependinglist()
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("deletependinglist", sqlcon))
            {
                sqlcom.CommandType = CommandType.StoredProcedure;
                sqlcon.Open();
                int i = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return i;
            }
        }
        /// <summary>
        /// Takes no parameters and returns the procedure's rows; an empty queue gives an empty
        /// table.
        /// </summary>
        public DataTable getPendingList()
        {
            DataTable dt = new DataTable();
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlDataAdapter sqld = new SqlDataAdapter("getPendingList", sqlcon))
            {
                sqld.SelectCommand.CommandType = CommandType.StoredProcedure;
                sqld.Fill(dt);
                sqlcon.Close();
                return dt;
            }
        }
        /// <summary>
        /// A separate procedure from getPendingList; the two differ only in which procedure is
        /// called.
        /// </summary>
        public DataTable getSchedulerPending()
        {
            DataTable dt = new DataTable();
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlDataAdapter sqld = new SqlDataAdapter("getSchedulerPending", sqlcon))
            {
                sqld.SelectCommand.CommandType = CommandType.StoredProcedure;
                sqld.Fill(dt);
                sqlcon.Close();
                return dt;
            }
        }

        public int insertPendingList(DateTime dtime, string groupname, string name, string mobileno,char TypeofPendingNumbers,string msg)
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("insertPendingList", sqlcon))
            {
                sqlcom.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                // SmallDateTime keeps minute precision, so the time is rounded to the nearest
                // minute, for example 10:15:40 is stored as 10:16.
                sqlpara = sqlcom.Parameters.Add("@DateTime", SqlDbType.SmallDateTime);
                sqlpara.Value = dtime;
                sqlpara = sqlcom.Parameters.Add("@GroupName", SqlDbType.VarChar);
                if (groupname != "")
                {
                    sqlpara.Value = groupname;
                }
                else
                {
                    sqlpara.Value = DBNull.Value;
                }
                sqlpara = sqlcom.Parameters.Add("@Name", SqlDbType.VarChar);
                if (name != "")
                {
                    sqlpara.Value = name;
                }
                else
                {
                    sqlpara.Value = DBNull.Value;
                }
                sqlpara = sqlcom.Parameters.Add("@MobileNo", SqlDbType.VarChar);
                // The mobile number and message are sent unchanged with no empty check, unlike the
                // group and name fields above.
                sqlpara.Value = mobileno;
                // A Char parameter holding one char value, so its size works out to 1.
                sqlpara = sqlcom.Parameters.Add("@TypeofPendingNumbers", SqlDbType.Char);
                sqlpara.Value = TypeofPendingNumbers;
                sqlpara =sqlcom.Parameters.Add("@Message", SqlDbType.VarChar);
                sqlpara.Value = msg;
                sqlcon.Open();
                int i = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return i;
            }
        }

        /// <summary>
        /// Both bounds are sent as SmallDateTime and are rounded to the minute in the same way as
        /// the insert. Whether the ends of the range are included is up to the procedure.
        /// </summary>
        public int DeletePendingList_DateWise(DateTime fromdate, DateTime todate,char TypeofPendingNumbers)
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("DeletePendingList_DateWise", sqlcon))
            {
                sqlcom.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlparam;
                sqlparam = sqlcom.Parameters.Add("@fromdate", SqlDbType.SmallDateTime);
                sqlparam.Value = fromdate;
                sqlparam = sqlcom.Parameters.Add("@Todate", SqlDbType.SmallDateTime);
                sqlparam.Value = todate;
                sqlparam = sqlcom.Parameters.Add("TypeofPendingNumbers", SqlDbType.Char);
                sqlparam.Value = TypeofPendingNumbers;
                sqlcon.Open();
                int i = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return i;
            }
        }
        /// <summary>
        /// Deletes by group name and category together; the return value is the ExecuteNonQuery
        /// count, or -1 under NOCOUNT.
        /// </summary>
        public int deletependinglist_groupNameWise(string groupname, char TypeofPendingNumbers)
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("deletependinglist_groupNameWise", sqlcon))
            {
                sqlcom.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                sqlpara = sqlcom.Parameters.Add("@GroupName", SqlDbType.VarChar);
                sqlpara.Value = groupname;
                sqlpara = sqlcom.Parameters.Add("TypeofPendingNumbers", SqlDbType.Char);
                sqlpara.Value = TypeofPendingNumbers;
                sqlcon.Open();
                int i = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return i;
            }
        }
    }
}
