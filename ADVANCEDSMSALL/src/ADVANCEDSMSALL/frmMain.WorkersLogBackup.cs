/*
 * Sends text messages and handles the form's backup, log, group, template and state screens. The
 * scheduler worker and the sending worker never send anything themselves: both put rows into
 * dtresultTableforSMSSending through addingtodatatableforscheduler. CommonSMSSending_DoWork sends
 * those rows one at a time and records a report row for each in dtresulttableforreport. The
 * sending worker waits until that queue is empty before it adds its next row, so noofmessagessent
 * stays close to the number actually handed over. Cached tables (dtsmsstorage, dtGroupdetails) are
 * loaded by showmessages and loadinggroups, and the combo handlers filter copies of them. The
 * shared isload flag keeps those handlers idle while the combos are being bound.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using SMS_Library;

namespace ADVANCEDSMSALL
{
    public partial class frmMain : Form
    {

        /// <summary>
        /// Takes today's schedules and handles each one whose time window contains the current
        /// moment and whose number is not on the SMS block list. It queues the message in parts of
        /// at most 160 characters, then passes the schedule's ID to UpdateScheduledMessages_IDWise.
        /// That call happens once the parts are queued, not once they are sent.
        /// </summary>
        private void workerforScheduledMessages_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The day runs from 12:00 AM to 11:59 PM. It is built by turning today's short
                // date string back into a DateTime with a time appended, so both the formatting
                // and the parsing use the current culture.
                DataTable dtScheduler = objscheduledmessages.getScheduledMessages(DateTime.Parse(DateTime.Now.ToShortDateString() + " 12:00 AM"), DateTime.Parse(DateTime.Now.ToShortDateString() + " 11:59 PM"));
                for (int i = 0; i < dtScheduler.Rows.Count; i++)
                {
                    DateTime start = DateTime.Parse(dtScheduler.Rows[i]["Fromdate"].ToString());
                    DateTime end = DateTime.Parse(dtScheduler.Rows[i]["Todate"].ToString());
                    // Both ends are inclusive. A row whose Fromdate equals Todate matches only at
                    // that exact instant.
                    if (DateTime.Now >= start && DateTime.Now <= end)
                    {
                        bool allow = true;
                        // With an empty block list, allow stays true and every schedule in its
                        // window is queued.
                        if (dtblockedList.Rows.Count > 0)
                        {
                            // The filter is set on a copy, so the shared dtblockedList view keeps
                            // its own filter. Only entries of type 'S' are compared.
                            DataTable dtsmsmobilenos = dtblockedList.Copy();
                            dtsmsmobilenos.DefaultView.RowFilter = "TypeofBlockedNumbers='S'";
                            for (int k = 0; k < dtsmsmobilenos.DefaultView.ToTable().Rows.Count; k++)
                            {
                                // The comparison is an exact string match. Any single match sets
                                // allow to false, and later entries cannot set it back.
                                if (dtScheduler.Rows[i]["MobileNo"].ToString() == dtsmsmobilenos.DefaultView.ToTable().Rows[k]["BlockedNumbers"].ToString())
                                {
                                    allow = false;
                                }
                            }
                        }
                        if (allow == true)
                        {
                            string mesagesrc = dtScheduler.Rows[i]["Message"].ToString();
                            while (mesagesrc.Length > 160)
                            {
                                string text = mesagesrc.Substring(0, 160);
                                mesagesrc = mesagesrc.Substring(160, mesagesrc.Length - 160);
                                addingtodatatableforscheduler(dtScheduler.Rows[i]["PersonName"].ToString(), dtScheduler.Rows[i]["MobileNo"].ToString(), false, text, dtScheduler.Rows[i]["SchedulerName"].ToString(), "S", int.Parse(dtScheduler.Rows[i]["ID"].ToString()));
                            }
                            // The pause happens once per queued schedule, after its leading parts
                            // and before its final part.
                            Thread.Sleep(1000);
                            addingtodatatableforscheduler(dtScheduler.Rows[i]["PersonName"].ToString(), dtScheduler.Rows[i]["MobileNo"].ToString(), false, mesagesrc, dtScheduler.Rows[i]["SchedulerName"].ToString(), "S", int.Parse(dtScheduler.Rows[i]["ID"].ToString()));
                            objscheduledmessages.UpdateScheduledMessages_IDWise(int.Parse(dtScheduler.Rows[i]["ID"].ToString()));
                        }
                    }
                }
            }
            catch (Exception excp)
            {
                // Any exception ends the whole loop, so schedules after the failing row wait for
                // the next run. The stack trace is logged under the category "Information".
                objlog.InsertLogTable("Scheduler", "Information", "workerforScheduledMessages_DoWork", excp.StackTrace);
                objclsLog.Write(excp);
            }
        }

        private void workerforScheduledMessages_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on the background worker. Queues the rows of dtsendingList from startindex for the
        /// common sender, one at a time: the next row waits until the sender has taken the queue,
        /// so a pause or a stop leaves every row not yet queued in the list. noofmessagessent
        /// counts the rows queued; Pause and Stop read it into startindex.
        /// </summary>
        private void workerforsmssending_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Reset on every start, before any row is queued.
                beforesendingsms = false;
                for (int i = startindex; i < dtsendingList.Rows.Count; i++)
                {
                    // Checked before each row. A stop between rows sets e.Cancel and returns
                    // before finishedstatus is set, and rows from i onward remain in
                    // dtsendingList.
                    if (workerforsmssending.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // Long texts go whole; the library sends them in parts. Type 'N' marks the
                    // sending screen's reports.
                    addingtodatatableforscheduler(dtsendingList.Rows[i]["Name"].ToString(), dtsendingList.Rows[i]["MobileNo"].ToString(), false, dtsendingList.Rows[i]["Message"].ToString(), dtsendingList.Rows[i]["GroupName"].ToString(), "N", 0);
                    // Not reset here. It carries on from its earlier value, which Pause and Stop
                    // rely on when they read it into startindex.
                    noofmessagessent++;
                    // Polls every 100 ms until the common sender has removed every queued row. A
                    // cancel request ends the wait early, and the check at the top of the next
                    // pass then returns.
                    while (dtresultTableforSMSSending.Rows.Count > 0 && !workerforsmssending.CancellationPending)
                    {
                        Thread.Sleep(100);
                    }
                }
                // Reached only when every row from startindex was queued without a cancel or an
                // exception.
                finishedstatus = true;
            }
            catch (Exception excp)
            {
                objlog.InsertLogTable("Sending SMS", "Information", "workerforsmssending_DoWork", excp.StackTrace);
                objclsLog.Write(excp);
            }
        }

        /// <summary>
        /// Runs on the background worker that timer1 restarts while connected. Sends the queued
        /// rows of both screens in order; a row leaves the queue once it is sent, and its group and
        /// type go to dtresulttableforreport for srv_MessageProcessed, one row per message.
        /// </summary>
        private void CommonSMSSending_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Always takes the first row, so rows are sent in the order they were queued,
                // whichever screen queued them.
                while (dtresultTableforSMSSending.Rows.Count > 0)
                {
                    DataRow dr = dtresultTableforSMSSending.Rows[0];
                    COutgoingMessage msg = new COutgoingMessage(dr["PersonName"].ToString(), dr["MobileNo"].ToString(), dr["Message"].ToString());
                    // FlashSMS is stored as a bool, so its text form parses back to true or false.
                    msg.FlashSms = bool.Parse(dr["FlashSMS"].ToString());
                    // outmsg is reused. Clearing it makes each SendMessage call carry just this
                    // one message.
                    outmsg.Clear();
                    outmsg.Add(msg);
                    // The report row is added before the send. If SendMessage throws, the report
                    // row stays, the queue row stays, and the loop ends in the catch.
                    dtresulttableforreport.Rows.Add(dr["GroupName"], dr["TypeOfReport"]);
                    srv.SendMessage(outmsg, 1);
                    // Removed only after SendMessage returns. The sending worker's wait loop
                    // watches this count, so its next row is queued only after this removal.
                    dtresultTableforSMSSending.Rows.Remove(dr);
                }
            }
            catch (Exception excp)
            {
                objlog.InsertLogTable("Sending SMS", "Information", "CommonSMSSending_DoWork", excp.StackTrace);
                objclsLog.Write(excp);
            }
        }

        /// <summary>
        /// Queues one message part for the common sender, with the group (the schedule's name for
        /// the scheduler), the report type and the schedule row's ID (0 from the sending screen).
        /// </summary>
        private void addingtodatatableforscheduler(string name, string mobileno, bool flashsms, string message, string schedulername, string typeofreport, int schedulerid)
        {
            try
            {
                // NewRow takes the queue table's columns. If any of the seven columns named below
                // is missing, the assignment throws, the catch logs it, and the part is not
                // queued.
                DataRow dr = dtresultTableforSMSSending.NewRow();
                dr["PersonName"] = name;
                dr["MobileNo"] = mobileno;
                dr["FlashSMS"] = flashsms;
                dr["Message"] = message;
                dr["GroupName"] = schedulername;
                dr["TypeOfReport"] = typeofreport;
                dr["SchedulerId"] = schedulerid;
                dtresultTableforSMSSending.Rows.Add(dr);
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Scheduler", "Information", "addingtodatatableforscheduler", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// Removes, for each scheduler row in turn, every later row with the same SchedulerMobileNo
        /// text. The first occurrence is kept.
        /// </summary>
        private void btnRemoveDuplicates_Click(object sender, EventArgs e)
        {
            objlog.InsertLogTable("Scheduler", "Information", "btnRemoveDuplicates_Click", "");
            try
            {
                // Rows.Count is read again on every pass, so rows removed inside the loop are not
                // visited.
                for (int i = 0; i < dgvSchedulerMobileNos.Rows.Count; i++)
                {
                    if (!dgvSchedulerMobileNos.Rows[i].IsNewRow)
                    {
                        // An empty cell reads as "". All blank rows therefore count as duplicates
                        // of the first blank one.
                        string mobileno = dgvSchedulerMobileNos.Rows[i].Cells["SchedulerMobileNo"].Value == null ? "" : dgvSchedulerMobileNos.Rows[i].Cells["SchedulerMobileNo"].Value.ToString();
                        // j only moves on when nothing was removed, because a removal shifts the
                        // next row into index j. For example, numbers A, B, A, A: with i=0, index
                        // 2 is removed twice, leaving A, B.
                        for (int j = i + 1; j < dgvSchedulerMobileNos.Rows.Count; )
                        {
                            string nextmobileno = dgvSchedulerMobileNos.Rows[j].Cells["SchedulerMobileNo"].Value == null ? "" : dgvSchedulerMobileNos.Rows[j].Cells["SchedulerMobileNo"].Value.ToString();
                            // The new-row placeholder reads as blank too, but cannot be removed.
                            if (mobileno == nextmobileno && !dgvSchedulerMobileNos.Rows[j].IsNewRow)
                            {
                                dgvSchedulerMobileNos.Rows.Remove(dgvSchedulerMobileNos.Rows[j]);
                            }
                            else
                            {
                                j++;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Scheduler", "Information", "btnRemoveDuplicates_Click", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// Same pass as the scheduler remover, over the sending screen's MobileNo column. An exact
        /// text match keeps the first row and drops later ones.
        /// </summary>
        private void btnRevDuplicates_Click(object sender, EventArgs e)
        {
            objlog.InsertLogTable("Sending SMS", "Information", "btnRevDuplicates_Click", "");
            try
            {
                for (int i = 0; i < dgvAddressList.Rows.Count; i++)
                {
                    if (!dgvAddressList.Rows[i].IsNewRow)
                    {
                        string mobileno = dgvAddressList.Rows[i].Cells["MobileNo"].Value == null ? "" : dgvAddressList.Rows[i].Cells["MobileNo"].Value.ToString();
                        for (int j = i + 1; j < dgvAddressList.Rows.Count; )
                        {
                            string nextmobileno = dgvAddressList.Rows[j].Cells["MobileNo"].Value == null ? "" : dgvAddressList.Rows[j].Cells["MobileNo"].Value.ToString();
                            if (mobileno == nextmobileno && !dgvAddressList.Rows[j].IsNewRow)
                            {
                                dgvAddressList.Rows.Remove(dgvAddressList.Rows[j]);
                            }
                            else
                            {
                                j++;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Information", "btnRevDuplicates_Click", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// Shows the log rows from the start of the from-picker's day to 11:59 PM of the
        /// to-picker's day. It hides the latest-sent row label because the grid no longer shows
        /// that list.
        /// </summary>
        private void dtptodateforlogtable_ValueChanged(object sender, EventArgs e)
        {
            lblRowslatestsent.Visible = false;
            try
            {
                DataTable dtLog = objlog.getLogTableDetails(DateTime.Parse(DateTime.Parse(dtpfromdateforlogtable.Text).ToShortDateString() + " 12:00 AM"), DateTime.Parse(DateTime.Parse(dtptodateforlogtable.Text).ToShortDateString() + " 11:59 PM"));
                // Clearing the source first makes the grid rebuild its columns from the new table
                // before the header is renamed.
                dgvlogdetails.DataSource = null;
                dgvlogdetails.DataSource = dtLog;
                dgvlogdetails.Columns["UpdateReference"].HeaderText = "Update Reference";
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Log Details", "Information", "dtptodateforlogtable_ValueChanged", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

        private void dtptodateforlogtable_MouseLeave(object sender, EventArgs e)
        {
            // The handler reads neither argument, so passing nulls simply runs the same reload.
            dtptodateforlogtable_ValueChanged(null, null);
        }

        /// <summary>
        /// Lets the user pick a folder and lists its backup files. Column 0 holds a 1-based number
        /// and column 1 holds the full path.
        /// </summary>
        private void btnBackupbrowse_Click(object sender, EventArgs e)
        {
            try
            {
                if (DialogResult.Cancel == folderBrowserDialog1.ShowDialog())
                {
                    return;
                }
                txtlocation.Text = folderBrowserDialog1.SelectedPath;
                int row = 0;
                dgvFileList.Rows.Clear();
                foreach (string str in Directory.GetFiles(txtlocation.Text))
                {
                    // Contains tests the whole path. A folder name or a longer extension
                    // containing ".bak" also puts the file in the list.
                    if (str.Contains(".bak"))
                    {
                        dgvFileList.Rows.Add();
                        dgvFileList.Rows[row].Cells[0].Value = row + 1;
                        dgvFileList.Rows[row].Cells[1].Value = str;
                        row++;
                    }
                }
            }
            catch (Exception exception)
            {
                objclsLog.Write(exception);
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Backs the database up to the chosen folder, then rebuilds the file list from that folder
        /// whether or not a backup ran.
        /// </summary>
        private void btnbackup_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtlocation.Text != string.Empty)
                {
                    int result = objbackup.Backup_Database(txtlocation.Text);
                    // Any result above -2, including -1, is taken as success for the message.
                    if (result > -2)
                    {
                        MessageBox.Show("Successfully backup created");
                    }
                }
                int row = 0;
                dgvFileList.Rows.Clear();
                foreach (string source in Directory.GetFiles(txtlocation.Text))
                {
                    if (source.Contains(".bak"))
                    {
                        dgvFileList.Rows.Add();
                        dgvFileList.Rows[row].Cells[0].Value = row + 1;
                        dgvFileList.Rows[row].Cells[1].Value = source;
                        row++;
                    }
                }
            }
            catch (Exception exception)
            {
                objclsLog.Write(exception);
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// A click in the restore column restores the database from that row's path. On a result
        /// above -2 it shows two messages and closes the application.
        /// </summary>
        private void dgvFileList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == this.restore.Index)
                {
                    // Commits any pending cell edit before the file name is read.
                    dgvFileList.EndEdit();
                    if (dgvFileList.Rows[e.RowIndex].Cells["fileName"].Value.ToString().Contains(".bak"))
                    {
                        int result = objbackup.Restore_Database(dgvFileList.Rows[e.RowIndex].Cells["fileName"].Value.ToString());
                        if (result > -2)
                        {
                            MessageBox.Show(dgvFileList.Rows[e.RowIndex].Cells["fileName"].Value.ToString() + " File Restored successfully");
                            MessageBox.Show("Restart the System", "School Management System");
                            Application.Exit();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                objclsLog.Write(exception);
            }
        }

        /// <summary>
        /// Fills the scheduler message box with the template whose ID is selected. The template
        /// comes from a copy of dtsmsstorage, so the cached table's view filter is untouched.
        /// </summary>
        private void cmbSchedulerMessages_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // While showmessages binds the combo, SelectedValue is not yet an ID. isload skips
                // that phase.
                if (!isload)
                {
                    DataTable dtTemplates = dtsmsstorage.Copy();
                    // SelectedValue must parse as an integer. Otherwise int.Parse throws, and the
                    // catch logs it under "Error".
                    dtTemplates.DefaultView.RowFilter = "ID=" + int.Parse(cmbSchedulerMessages.SelectedValue.ToString());
                    if (dtTemplates.DefaultView.ToTable().Rows.Count > 0)
                    {
                        txtSchedulerMessage.Text = dtTemplates.DefaultView.ToTable().Rows[0]["Message"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
                objlog.InsertLogTable("Sending SMS", "Error", "cmbSchedulerMessages_SelectedIndexChanged()", ex.StackTrace);
            }
        }

        /// <summary>
        /// Same template lookup as the scheduler combo, for the sending screen's message box.
        /// </summary>
        private void cmbMessages_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!isload)
                {
                    DataTable dtTemplates = dtsmsstorage.Copy();
                    dtTemplates.DefaultView.RowFilter = "ID=" + int.Parse(cmbMessages.SelectedValue.ToString());
                    if (dtTemplates.DefaultView.ToTable().Rows.Count > 0)
                    {
                        txtMessage.Text = dtTemplates.DefaultView.ToTable().Rows[0]["Message"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
                objlog.InsertLogTable("Sending SMS", "Error", "cmbMessages_SelectedIndexChanged()", ex.StackTrace);
            }
        }

        /// <summary>
        /// Loads the stored templates into both message combos. isload keeps their selection
        /// handlers from filling the messages while the combos are bound.
        /// </summary>
        public void showmessages()
        {
            try
            {
                isload = true;
                dtsmsstorage = objstorage.getSMSStorage();
                cmbMessages.DataSource = null;
                // Each combo gets its own copy. Two combos bound to one table through one binding
                // context would share a current position, so choosing in one would move the other.
                cmbMessages.DataSource = dtsmsstorage.Copy();
                cmbMessages.DisplayMember = "Title";
                cmbMessages.ValueMember = "ID";
                // Clearing the selection while isload is still true leaves both message boxes
                // untouched.
                cmbMessages.SelectedIndex = -1;
                cmbSchedulerMessages.DataSource = null;
                cmbSchedulerMessages.DataSource = dtsmsstorage.Copy();
                cmbSchedulerMessages.DisplayMember = "Title";
                cmbSchedulerMessages.ValueMember = "ID";
                cmbSchedulerMessages.SelectedIndex = -1;
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
                objlog.InsertLogTable("Sending SMS", "Error", "showmessages()", ex.StackTrace);
            }
            // Reset after the try so a failed load does not leave the selection handlers idle.
            isload = false;
        }

        /// <summary>
        /// Shows the members of the group picked on the scheduler screen, taken from a copy of
        /// dtGroupdetails.
        /// </summary>
        private void cmbSchedulerGroupNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!isload)
                {
                    DataTable dtMobilenos = dtGroupdetails.Copy();
                    // Single quotes are doubled so a group name containing ' still forms a valid
                    // filter string.
                    dtMobilenos.DefaultView.RowFilter = "GroupName='" + cmbSchedulerGroupNames.Text.Replace("'", "''") + "'";
                    // Columns from the earlier bind, including their renamed Name values, are
                    // cleared so the new table's columns are created fresh.
                    dgvSchedulerMobileNos.Columns.Clear();
                    dgvSchedulerMobileNos.DataSource = null;
                    dgvSchedulerMobileNos.DataSource = dtMobilenos.DefaultView.ToTable();
                    dgvSchedulerMobileNos.Columns["Id"].Visible = false;
                    dgvSchedulerMobileNos.Columns["GroupName"].Visible = false;
                    dgvSchedulerMobileNos.Columns["PersonName"].HeaderText = "Name";
                    // The renamed columns SchedulerName and SchedulerMobileNo are what the
                    // scheduler's duplicate remover reads.
                    dgvSchedulerMobileNos.Columns["PersonName"].Name = "SchedulerName";
                    dgvSchedulerMobileNos.Columns["MobileNo"].HeaderText = "Mobile No";
                    dgvSchedulerMobileNos.Columns["MobileNo"].Name = "SchedulerMobileNo";
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
                objlog.InsertLogTable("Sending SMS", "Error", "cmbgroups_SelectedIndexChanged()", ex.StackTrace);
            }
        }

        /// <summary>
        /// The sending screen's version of the group pick. It fills dgvAddressList with the chosen
        /// group's members.
        /// </summary>
        private void cmbgroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!isload)
                {
                    DataTable dtMobilenos = dtGroupdetails.Copy();
                    dtMobilenos.DefaultView.RowFilter = "GroupName='" + cmbgroups.Text.Replace("'", "''") + "'";
                    dgvAddressList.Columns.Clear();
                    dgvAddressList.DataSource = null;
                    dgvAddressList.DataSource = dtMobilenos.DefaultView.ToTable();
                    dgvAddressList.Columns["Id"].Visible = false;
                    dgvAddressList.Columns["GroupName"].Visible = false;
                    // PersonName and MobileNo are already the names Send, Stop and the duplicate
                    // remover read.
                    dgvAddressList.Columns["PersonName"].HeaderText = "Name";
                    dgvAddressList.Columns["MobileNo"].HeaderText = "Mobile No";
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
                objlog.InsertLogTable("Sending SMS", "Error", "cmbgroups_SelectedIndexChanged()", ex.StackTrace);
            }
        }

        /// <summary>
        /// Group upkeep; its changes are stored at once, so the group lists are reloaded however
        /// it is closed.
        /// </summary>
        private void btnGroup_Click(object sender, EventArgs e)
        {
            try
            {
                objlog.InsertLogTable("Sending SMS", "Information", "btnGroup_Click", "");
                frmGroups objfrmgroups = new frmGroups();
                objfrmgroups.ShowDialog();
                loadinggroups();
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "btnGroup_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// Opens the same group dialog from the scheduler screen, logs under "Scheduler", and
        /// reloads the groups after it closes.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            try
            {
                objlog.InsertLogTable("Scheduler", "Information", "button6_Click", "");
                frmGroups objfrmgroups = new frmGroups();
                objfrmgroups.ShowDialog();
                loadinggroups();
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Scheduler", "Error", "button6_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// Loads the group members and fills every group combo with the group names.
        /// </summary>
        public void loadinggroups()
        {
            try
            {
                isload = true;
                // dtGroupdetails holds the member rows that the group handlers filter. dtgroups
                // holds the names shown in the combos.
                dtGroupdetails = objgroup.getGroupNames();
                dtgroups = objgroup.getgroups();
                // All four group combos get a separate copy with no selection. isload is true
                // meanwhile, so their selection handlers do not rebind the member grids.
                foreach (ComboBox cmb in new ComboBox[] { cmbgroups, cmbSchedulerGroupNames, cmbSchedulerGroupNameforPendingList, cmbGroupname })
                {
                    cmb.DataSource = null;
                    cmb.DataSource = dtgroups.Copy();
                    cmb.DisplayMember = "GroupName";
                    cmb.ValueMember = "GroupName";
                    cmb.SelectedIndex = -1;
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
                objlog.InsertLogTable("Sending SMS", "Error", "loadinggroups()", ex.StackTrace);
            }
            // Reset outside the try so an error cannot leave the handlers blocked.
            isload = false;
        }

        private void txtStatus_TextChanged(object sender, EventArgs e)
        {
            // Cycles the status colour through four steps on every text change (orange-red,
            // orange, navy, olive) and then wraps back to the first. Each step assigns the same
            // bold font, made on the first change.
            Font bold = txtStatus.Font.Bold ? txtStatus.Font : new Font(this.Font, FontStyle.Bold);
            if (color == 0)
            {
                txtStatus.ForeColor = Color.OrangeRed;
                txtStatus.Font = bold;
                color++;
            }
            else if (color == 1)
            {
                txtStatus.ForeColor = Color.Orange;
                txtStatus.Font = bold;
                color++;
            }
            else if (color == 2)
            {
                txtStatus.ForeColor = Color.Navy;
                txtStatus.Font = bold;
                color++;
            }
            else if (color == 3)
            {
                txtStatus.ForeColor = Color.Olive;
                txtStatus.Font = bold;
                color = 0;
            }
            try
            {
                // The counters are refreshed on each status change. Pending is the list's row
                // count minus the rows queued: for example, 50 rows with 20 queued shows 30.
                lblSentMsg.Text = "Sent : " + Sent.ToString();
                lblFailedMsg.Text = "Failed : " + Failed.ToString();
                lblSending.Text = "Sending : " + noofmessagessent.ToString();
                lblPending.Text = "Pending: " + (dtsendingList.Rows.Count - noofmessagessent).ToString();
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }

        private void dgvAddressList_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // One is taken off the grid's count for the new-row placeholder, which the duplicate
            // remover also skips.
            lblRowsCount.Text = "Rows : " + (dgvAddressList.Rows.Count - 1).ToString();
        }

        private void btnrefreshconnection_Click(object sender, EventArgs e)
        {
            try
            {
                // Reconnects by starting a new copy of this executable and then closing the
                // current one.
                System.Diagnostics.Process.Start(Application.ExecutablePath);
                Application.Exit();
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }

        private void txtmobno_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only typed keys pass through KeyPress. Digits and control keys such as Backspace are
            // accepted, and all other characters are dropped.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void txtStartingNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void dgvStatesandProvider_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A header click gives row index -1 and is ignored.
                if (e.RowIndex != -1)
                {
                    // The row's own Id, which Update sends as the provider's @Id.
                    stateidforprovider = int.Parse(dgvStatesandProvider.Rows[e.RowIndex].Cells["Id"].Value.ToString());
                    txtStartingNo.Text = dgvStatesandProvider.Rows[e.RowIndex].Cells["StartingNumber"].Value.ToString();
                    cmbstateforProvider.Text = dgvStatesandProvider.Rows[e.RowIndex].Cells["StateName"].Value.ToString();
                    cmbProvider.Text = dgvStatesandProvider.Rows[e.RowIndex].Cells["ProviderName"].Value.ToString();
                    // Update becomes available and Add is disabled until the form is cleared.
                    btnUpdateforProvider.Enabled = true;
                    btnAddforProvider.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }

        private void dgvStates_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // As for the providers: a row click switches to update mode for that state.
                if (e.RowIndex != -1)
                {
                    // StateId is kept for the update of the state name.
                    stateidforstates = int.Parse(dgvStates.Rows[e.RowIndex].Cells["StateId"].Value.ToString());
                    txtStateName.Text = dgvStates.Rows[e.RowIndex].Cells["StateName"].Value.ToString();
                    btnUpdatingStates.Enabled = true;
                    btnAddingStates.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// Empties the generated numbers and returns the generator's choices to their first items.
        /// It resets the count to 1 and the other number to 0.
        /// </summary>
        private void btnClearGenerate_Click(object sender, EventArgs e)
        {
            lstGenPhNos.Items.Clear();
            cbostate.SelectedIndex = 0;
            cboprovider.SelectedIndex = 0;
            cbostartingno.SelectedIndex = 0;
            txtmobno.Text = "";
            nmrByNo.Value = 0;
            nmrNoofNos.Value = 1;
        }

        private void btnSendSingle_Click(object sender, EventArgs e)
        {
            if (txtmobilenosingle.Text != "" && txtmsgSingle.Text != "")
            {
                outsinglemsg.Clear();
                // The single message uses the trimmed number and text, plus the FlashSMSSignle
                // setting.
                outsinglemsg.Add(new COutgoingMessage(txtmobilenosingle.Text.Trim(), txtmsgSingle.Text.Trim(), FlashSMSSignle));
                srv.SendMessage(outsinglemsg, 1);
                // This fixed two-second pause runs on the UI thread before "Sent" is shown. No
                // result from SendMessage is read here.
                Thread.Sleep(2000);
                MessageBox.Show("Sent");
            }
            else
            {
                MessageBox.Show("Please Enter the Mobile no and message!!");
            }
        }

        private void btnClearSingle_Click(object sender, EventArgs e)
        {
            // The label is reset directly, because the status handler only rewrites it on the next
            // status change.
            lblSentMsg.Text = "Sent :";
            txtStatus.Text = "";
            txtmsgSingle.Text = "";
            txtmobilenosingle.Text = "";
            // Resets the status counters; the status-change handler shows Sent and Failed from
            // them.
            Sent = 0;
            Pending = 0;
            Failed = 0;
            Sending = 0;
        }

        private void cmbboxSpecialCharacter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each new selection appends its character to the end of the message text.
            txtMessage.Text = txtMessage.Text + cmbboxSpecialCharacter.Text;
        }

        private void txtmobilenosingle_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void dgvSchedulerMobileNos_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // One is taken off for the new-row placeholder, as for the address list.
            lblrows.Text = "Rows : " + (dgvSchedulerMobileNos.Rows.Count - 1).ToString();
        }

        /// <summary>
        /// Saves the pending grid to the chosen file as text or Excel. The export first receives
        /// the group name from cmbgroups through a shared static field.
        /// </summary>
        private void btnExportPending_Click(object sender, EventArgs e)
        {
            try
            {
                string fileName = "";
                ImporterAndExporter.ImportExport export = new ImporterAndExporter.ImportExport();
                saveFileDialog1.Filter = "Text Files|*.txt|Excel Files(xls)|*.xls|Excel Files(xlsx)|*.xlsx";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    fileName = saveFileDialog1.FileName;
                    if (fileName != "")
                    {
                        ImporterAndExporter.GlobalClass.groupname = cmbgroups.Text;
                        export.Export(DGVPendingGroupName, fileName);
                        MessageBox.Show("Successfully Exported!!");
                    }
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
                objlog.InsertLogTable("Sending SMS", "Information", "btnExportPending_Click", ex.StackTrace);
            }
        }

        /// <summary>
        /// Shows the delete-range panel in place of the clear button. Nothing is deleted until
        /// Remove is pressed.
        /// </summary>
        private void btnClearLog_Click(object sender, EventArgs e)
        {
            gboxclearlog.Visible = true;
            btnClearLog.Visible = false;
        }

        private void btnRemoveLog_Click(object sender, EventArgs e)
        {
            try
            {
                // Deletes whole days, from the start of the first picker's day to 11:59 PM of the
                // second picker's day.
                objlog.DeleteLogDetails(DateTime.Parse(DateTime.Parse(dtpkrfromdatelog.Text).ToShortDateString() + " 12:00 AM"), DateTime.Parse(DateTime.Parse(dtpkrtodatelog.Text).ToShortDateString() + " 11:59 PM"));
                dgvlogdetails.DataSource = null;
                MessageBox.Show("Sucessfully Deleted!!");
                btnClearLog.Visible = true;
                gboxclearlog.Visible = false;
                // The grid reloads with the viewing pickers, not the delete pickers. It has its
                // own try, so a reload failure does not hide the completed delete.
                try
                {
                    DataTable dtLog = objlog.getLogTableDetails(DateTime.Parse(DateTime.Parse(dtpfromdateforlogtable.Text).ToShortDateString() + " 12:00 AM"), DateTime.Parse(DateTime.Parse(dtptodateforlogtable.Text).ToShortDateString() + " 11:59 PM"));
                    dgvlogdetails.DataSource = null;
                    dgvlogdetails.DataSource = dtLog;
                    dgvlogdetails.Columns["UpdateReference"].HeaderText = "Update Reference";
                }
                catch (Exception ex)
                {
                    objclsLog.Write(ex);
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }

        private void gboxclearlog_Enter(object sender, EventArgs e)
        {
        }

        private void dgvAddressList_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // Keeps the row label right when rows are removed, for example by the duplicate
            // remover.
            lblRowsCount.Text = "Rows : " + (dgvAddressList.Rows.Count - 1).ToString();
        }

        private void btnviewLatestSentsms_Click(object sender, EventArgs e)
        {
            // The log grid is reused for the stored sent messages. This label shows how many rows
            // it holds.
            lblRowslatestsent.Visible = true;
            DataTable dtSentSms = objclsstoresentsms.GetStoreSMS();
            dgvlogdetails.DataSource = null;
            dgvlogdetails.DataSource = dtSentSms;
        }

        private void DGVPendingGroupName_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            lblRowsPending.Text = "Rows : " + (DGVPendingGroupName.Rows.Count - 1).ToString();
        }

        private void dgvlogdetails_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            lblRowslatestsent.Text = "Rows : " + (dgvlogdetails.Rows.Count - 1).ToString();
        }

        private void btnCancelLogClear_Click(object sender, EventArgs e)
        {
            // Closes the delete panel without deleting anything and brings the clear button back.
            gboxclearlog.Visible = false;
            btnClearLog.Visible = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components and is disposed only on an explicit
            // dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
