/*
 * Wraps five stored procedures that read and delete contact groups and insert their members, all
 * on the SQL Server database named by the shared connection string. Each method opens its own
 * connection inside using blocks, so nothing is kept between calls and they can be made in any
 * order. Reads and deletes go through a SqlDataAdapter, which hands back whatever result set the
 * procedure yields as a DataTable (an empty table when it yields none). The insert uses a
 * SqlCommand with an explicit Open and returns the count from ExecuteNonQuery.
 */
using System.Data;
using System.Data.SqlClient;

namespace ADVANCEDSMSALL
{
    class Groups
    {
        /// <summary>
        /// Same database and credentials as the pending list and template classes.
        /// </summary>
        string connectionstring = Properties.Settings.Default.SMSAllNew1ConnectionString;
        /// <summary>
        /// The whole groupnames string is sent as one VarChar value with no size set, so its length
        /// sets the parameter size; how it is matched against stored groups is decided inside the
        /// procedure.
        /// </summary>
        public DataTable DeleteGroups(string groupnames)
        {
            DataTable dt = new DataTable();
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlDataAdapter sqld = new SqlDataAdapter("DeleteGroups", sqlcon))
            {
                sqld.SelectCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara = new SqlParameter("@GroupName", SqlDbType.VarChar);
                sqlpara.Value = groupnames;
                sqld.SelectCommand.Parameters.Add(sqlpara);
                // Fill finds the connection closed, opens it for the call and closes it again, so
                // no Open is needed before it.
                sqld.Fill(dt);
                sqlcon.Close();
                return dt;
            }
        }
        /// <summary>
        /// Deletes by numeric Id, yet still runs through Fill, so any rows the procedure selects
        /// afterwards come back in the table.
        /// </summary>
        public DataTable DeleteGroupNames(int groupid)
        {
            DataTable dt = new DataTable();
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlDataAdapter sqld = new SqlDataAdapter("DeleteGroupNames", sqlcon))
            {
                sqld.SelectCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                sqlpara = new SqlParameter("@Id", SqlDbType.Int);
                sqlpara.Value = groupid;
                sqld.SelectCommand.Parameters.Add(sqlpara);
                sqld.Fill(dt);
                sqlcon.Close();
                return dt;
            }
        }
        /// <summary>
        /// Unlike insertPendingList, empty strings are sent as they are rather than as SQL NULL;
        /// the caller supplies the Id, which is not generated here.
        /// </summary>
        public int InsertGroupNames(int id, string groupname, string name, string mobileno)
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("InsertGroupNames", sqlcon))
            {
                sqlcom.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                sqlpara = sqlcom.Parameters.Add("@Id", SqlDbType.Int);
                sqlpara.Value = id;
                sqlpara = sqlcom.Parameters.Add("@GroupName", SqlDbType.VarChar);
                sqlpara.Value = groupname;
                sqlpara = sqlcom.Parameters.Add("@Name", SqlDbType.VarChar);
                sqlpara.Value = name;
                sqlpara = sqlcom.Parameters.Add("@MobileNo", SqlDbType.VarChar);
                sqlpara.Value = mobileno;
                sqlcon.Open();
                // ExecuteNonQuery gives the number of rows the procedure changed, or -1 if the
                // procedure sets NOCOUNT ON.
                int i = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return i;
            }
        }

        /// <summary>
        /// Takes no parameters, so the rows and columns returned are wholly those chosen by the
        /// procedure.
        /// </summary>
        public DataTable getGroupNames()
        {
            DataTable dt = new DataTable();
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlDataAdapter sqld = new SqlDataAdapter("getGroupNames", sqlcon))
            {
                sqld.SelectCommand.CommandType = CommandType.StoredProcedure;
                sqld.Fill(dt);
                sqlcon.Close();
                return dt;
            }
        }
        public DataTable getgroups()
        {
            DataTable dt = new DataTable();
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlDataAdapter sqld = new SqlDataAdapter("getgroups", sqlcon))
            {
                sqld.SelectCommand.CommandType = CommandType.StoredProcedure;
                sqld.Fill(dt);
                sqlcon.Close();
                return dt;
            }
        }
    }
}
