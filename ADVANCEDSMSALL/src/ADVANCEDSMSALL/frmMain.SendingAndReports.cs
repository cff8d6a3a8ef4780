/*
 * Drives the sending tab and the two report toolbars of the main form. Send turns the address grid
 * into dtsendingList, leaving out numbers found in the sending blocked list box, resets the shared
 * counters and starts workerforsmssending; Pause and Stop cancel that worker, and Stop writes
 * every row from the first unsent one onward into the pending store. Cell validation, key
 * filtering and the status and cancelvalidatecell flags guard what is typed or imported into the
 * address grid. Load builds both report toolbars, each with a from and a to date picker, which
 * query sent details with type 'N' on the sending tab and 'S' on the scheduler tab. Load also
 * fills the port list, finds a port and connects, while timer2 watches for the device
 * disappearing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ADVANCEDSMSALL;
using Ascend.Windows.Forms;
using System.IO.Ports;
using System.Management;
using ImporterAndExporter;

namespace ADVANCEDSMSALL
{
    public partial class frmMain : Form
    {
        #region This Code For Sending Buttons

        /// <summary>
        /// Starts a run. The rows are checked as the cell check does and the message must be
        /// given; the numbers in the blocked list box are left out of the sending list, which
        /// workerforsmssending then queues from its first row.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            objlog.InsertLogTable("Sending SMS", "Information", "btnSend_Click", "");
            try
            {
                lblErrorMsg.Text = "";
                // Commits the cell still being edited, so its typed text is in Value when the rows
                // are read below; without it the last number typed would be missed or read as
                // empty.
                dgvAddressList.EndEdit();
                // blnIsMobileNo turns false on any empty number or when the grid has no real row;
                // blnIsValid turns false on any number that is neither ten characters long nor
                // begins with '+'. The loop does not stop at the first bad row, so both flags
                // reflect the whole grid.
                bool blnIsMobileNo = true, blnIsValid = true;
                // Rows.Count includes the new-row placeholder, so more than one row is needed.
                if (dgvAddressList.Rows.Count > 1)
                {
                    for (int i = 0; i < dgvAddressList.Rows.Count; i++)
                    {
                        if (!dgvAddressList.Rows[i].IsNewRow)
                        {
                            // A null cell counts as an empty number.
                            string strmobileno = dgvAddressList.Rows[i].Cells["MobileNo"].Value == null ? "" : dgvAddressList.Rows[i].Cells["MobileNo"].Value.ToString();
                            // Example: an empty cell sets blnIsMobileNo false; "12345" has five
                            // characters and no '+', so it sets blnIsValid false; a ten-character
                            // entry, or any text starting with '+' whatever its length, passes.
                            if (strmobileno == "")
                            {
                                blnIsMobileNo = false;
                            }
                            // Ten characters as typed; the generator's numbers carry "+" and the
                            // country code and are taken as they are.
                            else if (strmobileno.Length != 10 && !strmobileno.StartsWith("+"))
                            {
                                blnIsValid = false;
                            }
                        }
                    }
                }
                else
                {
                    blnIsMobileNo = false;
                }
                // The empty-number message wins: when the grid has both an empty and a malformed
                // number, only "Please Enter MobileNo" is shown.
                if (!blnIsMobileNo)
                {
                    lblErrorMsg.Text = " Please Enter MobileNo";
                    return;
                }
                if (!blnIsValid)
                {
                    lblErrorMsg.Text = " Please Enter Valid MobileNo";
                    return;
                }
                // The message is checked only after the numbers pass, and its error goes to a
                // message box, whereas number errors go to lblErrorMsg.
                if (txtMessage.Text == "" || txtMessage.Text == null)
                {
                    MessageBox.Show("You must enter the message!!");
                    return;
                }

                // The same columns btnStop builds, so a stop can queue the rest of this list.
                dtsendingList = new DataTable();
                dtsendingList.Columns.Add("Name");
                dtsendingList.Columns.Add("Message");
                dtsendingList.Columns.Add("MobileNo");
                dtsendingList.Columns.Add("GroupName");
                for (int i = 0; i < dgvAddressList.Rows.Count; i++)
                {
                    if (!dgvAddressList.Rows[i].IsNewRow)
                    {
                        // No null check is needed here: any null MobileNo made the check above
                        // return, so every non-new row now holds a value.
                        string strmobileno = dgvAddressList.Rows[i].Cells["MobileNo"].Value.ToString();
                        bool check = true;
                        // Each number is compared with every item of the sending blocked list,
                        // which displayblockedlist fills from rows of type 'N'. The match is exact
                        // string equality, so the same number written with and without '+' and a
                        // country code is not taken as blocked.
                        for (int k = 0; k < btnRemoveDuplicatesforsendingsms.Items.Count; k++)
                        {
                            if (strmobileno == btnRemoveDuplicatesforsendingsms.Items[k].ToString())
                            { check = false; }
                        }
                        if (check)
                        {
                            DataRow row = dtsendingList.NewRow();
                            row["Name"] = dgvAddressList.Rows[i].Cells["PersonName"].Value == null ? "" : dgvAddressList.Rows[i].Cells["PersonName"].Value.ToString();
                            row["MobileNo"] = strmobileno;
                            // Every row gets the same text from txtMessage and, below, the same
                            // group from cmbgroups.
                            row["Message"] = txtMessage.Text;
                            row["GroupName"] = cmbgroups.Text == null ? "" : cmbgroups.Text;
                            dtsendingList.Rows.Add(row);
                        }
                    }
                }
                // A new run starts from the first row; Pause and Stop keep the place in startindex.
                startindex = 0;
                // Pause and Stop read noofmessagessent as the index of the first unsent row, so it
                // must start at zero with the new list.
                noofmessagessent = 0;
                finishedstatus = false;
                // beforesendingsms tells Stop whether to rebuild the whole list from the grid
                // (true) or to queue only the rows from noofmessagessent onward (false); a new run
                // sets it true.
                beforesendingsms = true;
                sendbuttonstatus = true;
                // Shows the count after blocked numbers were dropped: for example, 5 grid rows
                // with 1 blocked show "Pending: 4".
                lblPending.Text = "Pending: " + dtsendingList.Rows.Count.ToString();
                txtMessage.Enabled = false;
                pbar.Visible = true;
                btnSend.Enabled = false;
                btnStop.Enabled = true;
                btnPause.Enabled = true;
                btnResume.Enabled = false;
                // When the worker is still busy from an earlier run, no new run is started here,
                // although the list, counters and buttons above have already been set for one.
                if (!workerforsmssending.IsBusy)
                {
                    workerforsmssending.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Information", "btnSend_Click", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// Ends a run: cancels the worker, puts the buttons back to the idle state, writes each row
        /// not yet sent into the pending store as type 'N', refreshes the pending grids and then
        /// clears the form through btnClear.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            objlog.InsertLogTable("Sending SMS", "Information", "btnStop_Click", "");
            try
            {

                // finishedstatus is raised before the cancel request; Send and Resume lower it
                // again.
                finishedstatus = true;
                // CancelAsync throws InvalidOperationException when the worker does not support
                // cancellation; the empty catch swallows it, so the button and list handling below
                // still runs.
                try
                {
                    workerforsmssending.CancelAsync();

                }
                catch { }
                btnStop.Enabled = false;
                btnSend.Enabled = true;
                btnPause.Enabled = false;
                btnResume.Enabled = false;
                pbar.Visible = false;

                // The common-message option is switched off and disabled, as btnClear also does,
                // and the message box becomes editable for the next run.
                chkEnableCommonMsg.Checked = false;
                chkEnableCommonMsg.Enabled = false;
                txtMessage.Enabled = true;


                // Before sending began, the whole grid is queued again from index 0; once sending
                // has begun, the table built by Send is kept and only its tail from
                // noofmessagessent is queued. Example: 10 rows with 3 sent give startindex 3 and
                // Pending 7, and rows 3 to 9 are written.
                if (beforesendingsms)
                {
                    startindex = 0;

                    // Same columns and blocked-number filter as btnSend, but the MobileNo read
                    // below is null-safe because Stop runs without Send's checks, so a row with an
                    // empty number is queued with an empty string.
                    dtsendingList = new DataTable();
                    dtsendingList.Columns.Add("Name");
                    dtsendingList.Columns.Add("Message");
                    dtsendingList.Columns.Add("MobileNo");
                    dtsendingList.Columns.Add("GroupName");
                    for (int i = 0; i < dgvAddressList.Rows.Count; i++)
                    {
                        if (!dgvAddressList.Rows[i].IsNewRow)
                        {

                            string strmobileno = dgvAddressList.Rows[i].Cells["MobileNo"].Value == null ? "" : dgvAddressList.Rows[i].Cells["MobileNo"].Value.ToString();
                            bool check = true;
                            for (int k = 0; k < btnRemoveDuplicatesforsendingsms.Items.Count; k++)
                            {
                                if (strmobileno == btnRemoveDuplicatesforsendingsms.Items[k].ToString())
                                { check = false; }
                            }
                            if (check)
                            {
                                DataRow row = dtsendingList.NewRow();
                                row["Name"] = dgvAddressList.Rows[i].Cells["PersonName"].Value == null ? "" : dgvAddressList.Rows[i].Cells["PersonName"].Value.ToString();
                                row["MobileNo"] = dgvAddressList.Rows[i].Cells["MobileNo"].Value == null ? "" : dgvAddressList.Rows[i].Cells["MobileNo"].Value.ToString();
                                row["Message"] = txtMessage.Text;
                                row["GroupName"] = cmbgroups.Text == null ? "" : cmbgroups.Text;
                                dtsendingList.Rows.Add(row);
                            }

                        }

                    }
                }
                else
                { startindex = noofmessagessent; }

                // One timestamp, taken before the loop, is given to every row of this batch, so
                // all rows queued by one Stop share the same DateTime.
                DateTime dt = DateTime.Now;
                // Pending counts the rows from startindex to the end, which is exactly the number
                // of rows the loop below writes.
                Pending = dtsendingList.Rows.Count - startindex;
                lblPending.Text = "Pending: " + Pending.ToString();
                for (int i = startindex; i < dtsendingList.Rows.Count; i++)
                {
                    // Each remaining row is inserted with type 'N'; displaypending shows these in
                    // the sending pending grid, while the scheduler pending grid reads its own
                    // rows.
                    objpending.insertPendingList(dt, dtsendingList.Rows[i]["GroupName"].ToString(), dtsendingList.Rows[i]["Name"].ToString(), dtsendingList.Rows[i]["MobileNo"].ToString(), 'N', dtsendingList.Rows[i]["Message"].ToString());

                }
                // Refreshed after the inserts so the newly queued rows appear.
                displaypending();
                // Clearing must come last: the rebuild above reads the grid, txtMessage and
                // cmbgroups, and btnClear empties all three.
                btnClear.PerformClick();

            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }


        }
        /// <summary>
        /// Pausing only records where to go on and cancels the worker; the sending list is kept.
        /// Example: 10 rows with 4 sent give nofofitems 6 and startindex 4. btnStop keeps its
        /// state, so a paused run can still be stopped.
        /// </summary>
        private void btnPause_Click(object sender, EventArgs e)
        {
            objlog.InsertLogTable("Sending SMS", "Information", "btnPause_Click", "");
            try
            {
                lblErrorMsg.Text = "";
                pbar.Visible = false;
                btnPause.Enabled = false;
                btnResume.Enabled = true;
                btnSend.Enabled = false;
                nofofitems = dtsendingList.Rows.Count - noofmessagessent;
                startindex = noofmessagessent;
                // This CancelAsync has no inner try as in btnStop; if it throws, the outer catch
                // logs it after the buttons above were already switched to the paused state.
                workerforsmssending.CancelAsync();
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Resume leaves startindex and dtsendingList as Pause set them; it only lowers
        /// finishedstatus and starts the worker again.
        /// </summary>
        private void btnResume_Click(object sender, EventArgs e)
        {
            objlog.InsertLogTable("Sending SMS", "Information", "btnResume_Click", "");
            try
            {
                lblErrorMsg.Text = "";
                txtStatus.Text = "";
                pbar.Visible = true;
                finishedstatus = false;
                btnStop.Enabled = true;
                btnResume.Enabled = false;
                btnPause.Enabled = true;
                btnSend.Enabled = false;
                // RunWorkerAsync throws if the worker is still busy. After a pause, the cancelled
                // worker may not have finished yet: then Resume stays to be clicked again.
                if (!workerforsmssending.IsBusy)
                {
                    workerforsmssending.RunWorkerAsync();
                }
                else
                {
                    btnResume.Enabled = true;
                    btnPause.Enabled = false;
                }


            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// status stays true while the import fills the grid, so CellValidating lets empty MobileNo
        /// cells through instead of cancelling; finally lowers it again even when the import
        /// throws.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            lblErrorMsg.Text = "";
            objlog.InsertLogTable("Sending SMS", "Information", "btnImport_Click", "");
            try
            {
                status = true;
                ImporterAndExporter.ImportExport objImport = new ImporterAndExporter.ImportExport();
                objImport.Import(dgvAddressList);
            }
            catch (Exception ex)
            {
                // A failed import is written only to the log table, not also through objclsLog as
                // in the other handlers.
                objlog.InsertLogTable("Sending SMS", "Information", "btnImport_Click", ex.StackTrace);

            }
            finally
            {
                status = false;
            }

        }
        /// <summary>
        /// Exports the address grid to a text or Excel file chosen in the save dialog.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            lblErrorMsg.Text = "";
            objlog.InsertLogTable("Sending SMS", "Information", "btnExport_Click", "");
            try
            {
                string path = "";
                ImporterAndExporter.ImportExport objExport = new ImporterAndExporter.ImportExport();
                // The filter only sets the extensions the dialog offers; the chosen file name is
                // passed to Export unchanged.
                saveFileDialog1.Filter = "Text Files|*.txt|Excel Files(xls)|*.xls|Excel Files(xlsx)|*.xlsx";

                if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {

                    path = saveFileDialog1.FileName;
                    if (path != "")
                    {
                        // The group name reaches the exporter through the static
                        // GlobalClass.groupname, so it is set right before the call.
                        ImporterAndExporter.GlobalClass.groupname = cmbgroups.Text;
                        objExport.Export(dgvAddressList, path);
                    }
                }


            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Information", "btnExport_Click", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                objlog.InsertLogTable("Sending SMS", "Information", "btnDelete_Click", "");
                lblErrorMsg.Text = "";
                if (dgvAddressList.SelectedRows.Count > 0)
                {
                    // Walks SelectedRows from the end, because each Remove takes that row out of
                    // the selection and shifts the later indexes. If the selection holds the
                    // uncommitted new row, Remove throws and the catch logs it; rows removed
                    // before that stay removed.
                    for (int i = dgvAddressList.SelectedRows.Count - 1; i >= 0; i--)
                    {
                        dgvAddressList.Rows.Remove(dgvAddressList.SelectedRows[i]);
                    }
                }
                else
                {
                    lblErrorMsg.Text = " Please Select The Row Before Deleting";
                }
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Information", "btnDelete_Click", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Resets the sending tab to an empty grid with the designed columns and zeroed counters;
        /// btnStop calls it after queuing the pending rows.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                objlog.InsertLogTable("Sending SMS", "Information", "btnClear_Click", "");
                txtStatus.Text = "";
                txtMessage.Text = "";
                // status ends false, so after a clear the cell check again rejects empty numbers.
                status = true;
                status = false;
                
                // Setting Text to null leaves the combo box showing no group.
                cmbgroups.Text = null;
                chkEnableCommonMsg.Checked = false;
                chkEnableCommonMsg.Enabled = false;
                txtMessage.Enabled = true;
                lblCount.Text = "Count:";
                // A list bound from the pending or failure list goes back to the designed columns,
                // which the cell check reads (Mono's Rows.Clear empties a bound list and keeps it).
                if (dgvAddressList.DataSource != null) { dgvAddressList.DataSource = null; dgvAddressList.Columns.Clear(); dgvAddressList.Columns.AddRange(new DataGridViewColumn[] { PersonName, MobileNo }); }
                dgvAddressList.Rows.Clear();
                lblSentMsg.Text = "Sent: ";
                lblFailedMsg.Text = "Failed: ";
                lblPending.Text = "Pending: ";
                lblSending.Text = "Sending: ";
                
                // The counter fields are zeroed along with their labels so the next run counts
                // from zero.
                Sent = 0;
                Pending = 0;
                Failed = 0;
                Sending = 0;
            }
            catch (Exception ex)
            {
                // If the reset fails, the grid is unbound and given two plain text columns named
                // PersonName and MobileNo, so Send and Stop can still find cells by those names.
                dgvAddressList.DataSource = null;
                dgvAddressList.Columns.Add("PersonName", "Name");
                dgvAddressList.Columns.Add("MobileNo", "Mobile No");
                objclsLog.Write(ex);
            }
        }
        #endregion This Code For Sending Buttons

        #region This Code For Validating Before Sending to Sent Btn
        /// <summary>
        /// Checks a MobileNo cell when focus leaves it: a non-empty value must be exactly ten
        /// characters, and an empty one is refused unless status is true. Setting e.Cancel keeps
        /// the focus in the cell until it is corrected. Example: "12345" shows "Please Enter Valid
        /// MobileNo" and the cell stays in edit.
        /// </summary>
        private void dgvAddressList_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                lblErrorMsg.Text = "";
                // After Escape, dgvAddressList_KeyDown sets cancelvalidatecell, so the next
                // validation is skipped and the flag is lowered, letting the user back out of a
                // bad entry.
                if (!cancelvalidatecell)
                {
                    if (e.ColumnIndex == MobileNo.Index)
                    {
                        // Mono: EndEdit here raised this event again without end (a stack overflow);
                        // the typed text is read from the event instead.
                        string strmobileno = e.FormattedValue == null ? "" : e.FormattedValue.ToString();
                        if (strmobileno != "")
                        {
                            // Only the length is checked, since tb_KeyPress already limits typing
                            // to digits; unlike btnSend, this check does not accept a leading '+'.
                            if (strmobileno.Length != 10)
                            {
                                lblErrorMsg.Text = " Please Enter Valid MobileNo";
                                e.Cancel = true;
                            }
                            else
                            {
                                lblErrorMsg.Text = "";
                            }
                        }
                        else { if (status == false) { lblErrorMsg.Text = " Please Enter MobileNo"; e.Cancel = true; } }
                    }
                }
                else
                {
                    // One Escape skips exactly one validation.
                    cancelvalidatecell = false;
                }
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Information", "dgvAddressList_CellValidating", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }
        #endregion

        #region This Code For Allowing only Numbers in Grid View
        /// <summary>
        /// The grid reuses one TextBox as the editing control across cells, so the handler is
        /// removed before it is added; otherwise each edit would attach it once more. Both columns
        /// share the same handler, which checks the current column on each key.
        /// </summary>
        private void dgvAddressList_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                // A null CurrentCell throws here, and the exception is only logged.
                if (dgvAddressList.CurrentCell.ColumnIndex == MobileNo.Index)
                {
                    if (e.Control is TextBox)
                    {
                        TextBox tb = e.Control as TextBox;

                        tb.KeyPress -= new KeyPressEventHandler(tb_KeyPress);
                        tb.KeyPress += new KeyPressEventHandler(tb_KeyPress);
                    }
                }
                if (dgvAddressList.CurrentCell.ColumnIndex == PersonName.Index)
                {
                    if (e.Control is TextBox)
                    {
                        TextBox tb = e.Control as TextBox;

                        tb.KeyPress -= new KeyPressEventHandler(tb_KeyPress);
                        tb.KeyPress += new KeyPressEventHandler(tb_KeyPress);
                    }
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Filters keys in the shared editing TextBox. In MobileNo only digits and control keys
        /// such as Backspace pass; in PersonName digits are dropped; in any other column every key
        /// passes. Setting Handled drops the character.
        /// </summary>
        void tb_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (dgvAddressList.CurrentCell.ColumnIndex == MobileNo.Index)
                {
                    if (!(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar))) e.Handled = true;
                }
                if (dgvAddressList.CurrentCell.ColumnIndex == PersonName.Index)
                {
                    if (char.IsDigit(e.KeyChar)) e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }

        }
        /// <summary>
        /// Records whether the last key was Escape; any other key lowers the flag, so only an
        /// Escape pressed just before validation skips it.
        /// </summary>
        private void dgvAddressList_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Escape)
                {
                    cancelvalidatecell = true;
                }
                else
                {
                    cancelvalidatecell = false;
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }
        #endregion

        //Add From Date to Date 
        public void addingdatetimepickerforsendingsms()
        {
            try
            {
                // Rebuilds the sending report toolbar: a from picker, a to picker, and the Add
                // Failure List, Clear Report, Remove Report and Cancel buttons. Items.Clear does
                // not detach the handlers added with +=, so each call attaches them again;
                // frmMain_Load calls this once.
                tsSendingSMS.Items.Clear();
                ToolStripLabel label1 = new ToolStripLabel();
                label1.Text = "Select From Date:";
                tsSendingSMS.Items.Add(label1);

                // Both pickers start at today, so the first report covers a single day.
                fromdate.Value = System.DateTime.Now;
                fromdate.Format = DateTimePickerFormat.Short;
                fromdate.Height = 20;
                fromdate.Width = 97;
                ToolStripControlHost control = new ToolStripControlHost(fromdate);
                tsSendingSMS.Items.Add(control);

                ToolStripLabel label2 = new ToolStripLabel();
                label2.Text = "Select To date:";
                tsSendingSMS.Items.Add(label2);
                todate.Value = System.DateTime.Now;
                todate.Format = DateTimePickerFormat.Short;
                todate.Height = 20;
                todate.Width = 97;

                ToolStripControlHost con = new ToolStripControlHost(todate);
                // Only the to picker reloads the report, on value change, mouse leave and
                // validation; a new from date takes effect at the next of those events.
                todate.ValueChanged += new EventHandler(todate_ValueChanged);
                todate.MouseLeave += new EventHandler(todate_MouseLeave);
                todate.Validating += new CancelEventHandler(todate_Validating);
                tsSendingSMS.Items.Add(con);

                //Add Handling related to Add Failure List

                btnfailurelist.Text = "Add Failure List";
                btnfailurelist.Click += new EventHandler(btnfailurelist_Click);
                tsSendingSMS.Items.Add(btnfailurelist);

                //Handle Click Evvent of Clear Report btn 13-08-2011
                btnClearReport.Text = "Clear Report";
                btnClearReport.Click += new EventHandler(btnClearReport_Click);
                tsSendingSMS.Items.Add(btnClearReport);

                //Handle Click Event for Remove Report
                btnRemoveReport.Text = "Remove Report";
                btnRemoveReport.Click += new EventHandler(btnRemoveReport_Click);
                tsSendingSMS.Items.Add(btnRemoveReport);
                // Remove and Cancel start hidden; Clear Report shows them, and they hide again
                // after a remove or a cancel.
                btnRemoveReport.Visible = false;
                btnCancelReport.Visible = false;

                //Handle Click Event for Cancel btn
                btnCancelReport.Text = "Cancel";
                btnCancelReport.Click += new EventHandler(btnCancelReport_Click);
                tsSendingSMS.Items.Add(btnCancelReport);
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Information", "addingdatetimepickerforsendingsms()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// Returns the toolbar to its resting state without deleting anything.
        /// </summary>
        private void btnCancelReport_Click(object sender, EventArgs e)
        {
            btnCancelReport.Visible = false;
            btnRemoveReport.Visible = false;
            btnClearReport.Visible = true;
        }

        /// <summary>
        /// Deletes the sent details in the chosen range, then reloads the report for the same
        /// range. Each bound is built by parsing the picker text, keeping only the date and
        /// appending a time: the start of the from day and 11:59 PM of the to day, so a record at
        /// 23:59:30 on that day lies after the upper bound.
        /// </summary>
        private void btnRemoveReport_Click(object sender, EventArgs e)
        {
            try
            {
                objreport.DeleteSentSMSDetails(DateTime.Parse(DateTime.Parse(fromdate.Text).ToShortDateString() + " 12:00 AM"), DateTime.Parse(DateTime.Parse(todate.Text).ToShortDateString() + " 11:59 PM"));
                MessageBox.Show("Successfully Deleted!!");
                try
                {
                    DataTable dt1 = objreport.getSMSSentDetails(DateTime.Parse(DateTime.Parse(fromdate.Text).ToShortDateString() + " 12:00 AM"), DateTime.Parse(DateTime.Parse(todate.Text).ToShortDateString() + " 11:59 PM"), 'N');
                    for (int i = 0; i < dt1.Rows.Count; i++)
                    {
                        // The Status column is overwritten with display text in the fetched table:
                        // "Y" becomes " Sent " and any other value, including null, becomes "
                        // Failed ".
                        dt1.Rows[i]["Status"] = dt1.Rows[i]["Status"].ToString() == "Y" ? " Sent " : " Failed ";
                    }
                    // Unbinding first makes the grid generate its columns again from the new
                    // table, so the header texts below can be set by column name.
                    dgvReport.DataSource = null;
                    dgvReport.DataSource = dt1;
                    dgvReport.Columns["PortName"].HeaderText = "Port Name";
                    dgvReport.Columns["PersonName"].HeaderText = "Person Name";
                    dgvReport.Columns["GroupName"].HeaderText = "Group Name";
                    dgvReport.Columns["MobileNo"].HeaderText = "Mobile No";
                }
                catch (Exception ex)
                {
                    objlog.InsertLogTable("Sending SMS", "Error", "todate_ValueChanged()", ex.StackTrace);
                }
                btnClearReport.Visible = true;
                btnRemoveReport.Visible = false;
                btnCancelReport.Visible = false;
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }
        private void btnClearReport_Click(object sender, EventArgs e)
        {
            // Deleting takes two clicks: this one only asks for the dates and shows Remove Report
            // and Cancel, and nothing is deleted until Remove Report is clicked.
            btnClearReport.Visible = false;
            MessageBox.Show("Select From Date and To Date!!");
            btnRemoveReport.Select();
            btnRemoveReport.Visible = true;
            btnCancelReport.Visible = true;

        }

        private void btnfailurelist_Click(object sender, EventArgs e)
        {
            try
            {

                // Rows come back for the chosen date range with type 'N'; only the failed ones
                // (Status 'N') are bound into the address grid, replacing whatever list was there.
                DataTable dt1 = objreport.getSMSSentDetails(DateTime.Parse(DateTime.Parse(fromdate.Text).ToShortDateString() + " 12:00 AM"), DateTime.Parse(DateTime.Parse(todate.Text).ToShortDateString() + " 11:59 PM"), 'N');
                dt1.DefaultView.RowFilter = "Status='N'";
                // Columns.Clear drops the designed columns; the bound table's columns are also
                // named PersonName and MobileNo, so Send and Stop still find their cells by name,
                // and btnClear later restores the designed ones.
                dgvAddressList.DataSource = null;
                dgvAddressList.Columns.Clear();
                // Binding a DataTable shows its DefaultView, so the Status='N' filter set above
                // decides which rows appear.
                dgvAddressList.DataSource = dt1;
                // Every column except the name and the number is hidden; the hidden ones remain in
                // the bound table.
                dgvAddressList.Columns["PortName"].Visible = false;
                dgvAddressList.Columns["Message"].Visible = false;
                dgvAddressList.Columns["DateTime"].Visible = false;
                dgvAddressList.Columns["GroupName"].Visible = false;
                dgvAddressList.Columns["Status"].Visible = false;
                dgvAddressList.Columns["PersonName"].HeaderText = "Name";
                dgvAddressList.Columns["MobileNo"].HeaderText = "Mobile No";
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Information", "btnfailurelist_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

        //Add From Date to Date
        public void addingdatetimepickerforScheduler()
        {
            try
            {

                // Builds the scheduler report toolbar the same way as the sending one, plus a
                // count label that the scheduler report reloads update. The same rule holds: each
                // call attaches the handlers again.
                tsScheduler.Items.Clear();
                ToolStripLabel label1 = new ToolStripLabel();
                label1.Text = "Select From Date:";
                tsScheduler.Items.Add(label1);

                Schedulerfromdate.Value = System.DateTime.Now;
                Schedulerfromdate.Format = DateTimePickerFormat.Short;
                Schedulerfromdate.Height = 20;
                Schedulerfromdate.Width = 97;
                ToolStripControlHost control = new ToolStripControlHost(Schedulerfromdate);
                tsScheduler.Items.Add(control);

                ToolStripLabel label2 = new ToolStripLabel();
                label2.Text = "Select To date:";
                tsScheduler.Items.Add(label2);

                Schedulertodate.Value = System.DateTime.Now;
                Schedulertodate.Format = DateTimePickerFormat.Short;
                Schedulertodate.Height = 20;
                Schedulertodate.Width = 97;

                ToolStripControlHost con = new ToolStripControlHost(Schedulertodate);
                Schedulertodate.ValueChanged += new EventHandler(Schedulertodate_ValueChanged);
                Schedulertodate.MouseLeave += new EventHandler(Schedulertodate_MouseLeave);
                Schedulertodate.Validating += new CancelEventHandler(Schedulertodate_Validating);
                tsScheduler.Items.Add(con);

                //Add Handling related to Add Failure List

                btnSchedulerFailureList.Text = "Add Failure List";
                btnSchedulerFailureList.Click += new EventHandler(btnSchedulerFailureList_Click);
                tsScheduler.Items.Add(btnSchedulerFailureList);

                lblschedulerreportcount.Text = "Count:";
                tsScheduler.Items.Add(lblschedulerreportcount);

                //Handle Click Evvent of Clear Report btn 13-08-2011
                btnClearSchedule.Text = "Clear Report";
                btnClearSchedule.Click += new EventHandler(btnClearSchedule_Click);
                tsScheduler.Items.Add(btnClearSchedule);

                //Handle Click Event for Remove Report
                btnRemoveSchedule.Text = "Remove Report";
                btnRemoveSchedule.Click += new EventHandler(btnRemoveSchedule_Click);
                tsScheduler.Items.Add(btnRemoveSchedule);
                btnRemoveSchedule.Visible = false;
                btnCancelSchedule.Visible = false;

                //Handle Click Event for Cancel btn
                btnCancelSchedule.Text = "Cancel";
                btnCancelSchedule.Click += new EventHandler(btnCancelSchedule_Click);
                tsScheduler.Items.Add(btnCancelSchedule);
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Scheduler", "Error", "addingdatetimepickerforScheduler()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

        private void btnCancelSchedule_Click(object sender, EventArgs e)
        {
            btnClearSchedule.Visible = true;
            btnRemoveSchedule.Visible = false;
            btnCancelSchedule.Visible = false;
        }

        /// <summary>
        /// Deletes scheduler report rows in the range, passing "S" as a string where the fetch
        /// below takes the char 'S', then resets the toolbar and reloads the report. The parsing
        /// and the delete run before the try.
        /// </summary>
        private void btnRemoveSchedule_Click(object sender, EventArgs e)
        {
            objreport.DeleteScheduleReport(DateTime.Parse(DateTime.Parse(Schedulerfromdate.Text).ToShortDateString() + " 12:00 AM"), DateTime.Parse(DateTime.Parse(Schedulertodate.Text).ToShortDateString() + " 11:59 PM"),"S");
            btnRemoveSchedule.Visible = false;
            btnClearSchedule.Visible = true;
            btnCancelSchedule.Visible = false;


            try
            {
                DataTable dt1 = objreport.getSMSSentDetails(DateTime.Parse(DateTime.Parse(Schedulerfromdate.Text).ToShortDateString() + " 12:00 AM"), DateTime.Parse(DateTime.Parse(Schedulertodate.Text).ToShortDateString() + " 11:59 PM"), 'S');
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    dt1.Rows[i]["Status"] = dt1.Rows[i]["Status"].ToString() == "Y" ? " Sent " : " Failed ";
                }
                dgvSchedulerReport.DataSource = null;
                dgvSchedulerReport.DataSource = dt1;
                dgvSchedulerReport.Columns["PortName"].HeaderText = "Port Name";
                dgvSchedulerReport.Columns["PersonName"].HeaderText = "Person Name";
                dgvSchedulerReport.Columns["GroupName"].HeaderText = "Group Name";
                dgvSchedulerReport.Columns["MobileNo"].HeaderText = "Mobile No";
                // The count covers all fetched rows, sent and failed.
                lblschedulerreportcount.Text = "Count:" + dt1.Rows.Count;
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);

            }
        }

        private void btnClearSchedule_Click(object sender, EventArgs e)
        {
            // Two-step delete, as on the sending tab: rows are deleted only when Remove Report is
            // clicked.
            btnClearSchedule.Visible = false;
            MessageBox.Show("Select the Date To Delete!!");
            btnRemoveSchedule.Visible = true;
            btnCancelSchedule.Visible = true;
        }

        private void btnSchedulerFailureList_Click(object sender, EventArgs e)
        {
            try
            {

                // As the sending tab's twin: only the failed rows (Status 'N').
                DataTable dt1 = objreport.getSMSSentDetails(DateTime.Parse(DateTime.Parse(Schedulerfromdate.Text).ToShortDateString() + " 12:00 AM"), DateTime.Parse(DateTime.Parse(Schedulertodate.Text).ToShortDateString() + " 11:59 PM"), 'S');
                dt1.DefaultView.RowFilter = "Status='N'";
                // The scheduler address grid is unbound and cleared the same way, and the table's
                // DefaultView supplies only the failed rows.
                dgvSchedulerMobileNos.DataSource = null;
                dgvSchedulerMobileNos.Columns.Clear();
                dgvSchedulerMobileNos.DataSource = dt1;
                dgvSchedulerMobileNos.Columns["PortName"].Visible = false;
                dgvSchedulerMobileNos.Columns["Message"].Visible = false;
                dgvSchedulerMobileNos.Columns["DateTime"].Visible = false;
                dgvSchedulerMobileNos.Columns["GroupName"].Visible = false;
                dgvSchedulerMobileNos.Columns["Status"].Visible = false;
                dgvSchedulerMobileNos.Columns["PersonName"].HeaderText = "Name";
                dgvSchedulerMobileNos.Columns["MobileNo"].HeaderText = "Mobile No";
                // Only the column Name changes; the binding goes by DataPropertyName, which still
                // points at PersonName and MobileNo, so the cells fill as before but are found
                // under the new names.
                dgvSchedulerMobileNos.Columns["PersonName"].Name = "SchedulerName";
                dgvSchedulerMobileNos.Columns["MobileNo"].Name = "SchedulerMobileNo";
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Scheduler", "Error", "btnSchedulerFailureList_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

        private void Schedulertodate_Validating(object sender, CancelEventArgs e)
        {
            // Validating and MouseLeave both rerun the scheduler reload; it reads neither sender
            // nor args, so null is passed. Each time the mouse leaves the picker, a new query
            // runs.
            Schedulertodate_ValueChanged(null, null);
        }

        private void Schedulertodate_MouseLeave(object sender, EventArgs e)
        {
            Schedulertodate_ValueChanged(null, null);
        }

        /// <summary>
        /// Reloads the scheduler report for the chosen days with type 'S', turns Status into
        /// display text and updates the count.
        /// </summary>
        private void Schedulertodate_ValueChanged(object sender, EventArgs e)
        {
            try
            {

                DataTable dt1 = objreport.getSMSSentDetails(DateTime.Parse(DateTime.Parse(Schedulerfromdate.Text).ToShortDateString() + " 12:00 AM"), DateTime.Parse(DateTime.Parse(Schedulertodate.Text).ToShortDateString() + " 11:59 PM"), 'S');
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    dt1.Rows[i]["Status"] = dt1.Rows[i]["Status"].ToString() == "Y" ? " Sent " : " Failed ";
                }
                dgvSchedulerReport.DataSource = null;
                dgvSchedulerReport.DataSource = dt1;
                dgvSchedulerReport.Columns["PortName"].HeaderText = "Port Name";
                dgvSchedulerReport.Columns["PersonName"].HeaderText = "Person Name";
                dgvSchedulerReport.Columns["GroupName"].HeaderText = "Group Name";
                dgvSchedulerReport.Columns["MobileNo"].HeaderText = "Mobile No";
                lblschedulerreportcount.Text = "Count:" + dt1.Rows.Count;
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Scheduler", "Error", "Schedulertodate_ValueChanged()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// The sending tab's counterpart of Schedulertodate_ValueChanged, with type 'N' and no
        /// count label.
        /// </summary>
        private void todate_ValueChanged(object sender, EventArgs e)
        {
            try
            {

                DataTable dt1 = objreport.getSMSSentDetails(DateTime.Parse(DateTime.Parse(fromdate.Text).ToShortDateString() + " 12:00 AM"), DateTime.Parse(DateTime.Parse(todate.Text).ToShortDateString() + " 11:59 PM"), 'N');
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    dt1.Rows[i]["Status"] = dt1.Rows[i]["Status"].ToString() == "Y" ? " Sent " : " Failed ";
                }
                dgvReport.DataSource = null;
                dgvReport.DataSource = dt1;
                dgvReport.Columns["PortName"].HeaderText = "Port Name";
                dgvReport.Columns["PersonName"].HeaderText = "Person Name";
                dgvReport.Columns["GroupName"].HeaderText = "Group Name";
                dgvReport.Columns["MobileNo"].HeaderText = "Mobile No";
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "todate_ValueChanged()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }


        /// <summary>
        /// Prepares the form: builds both toolbars, fills the port list, loads the pending,
        /// blocked, message and group data, starts the two background workers, and then looks for a
        /// port and connects.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            lblRowslatestsent.Visible = false;
            // Turns off the check that throws InvalidOperationException when a control is touched
            // from a thread other than its creator, which lets worker threads update controls
            // directly.
            Control.CheckForIllegalCrossThreadCalls = false;
            gboxclearlog.Visible = false;
            // Needs at least one item in cmbboxSpecialCharacter; it runs outside the try, so an
            // empty list would throw out of Load.
            cmbboxSpecialCharacter.SelectedIndex = 0;
            txtMessage.Text = "";
            tabstripreplymessages.SelectedItem = faTabStripItem1;

            try
            {
                lblErrorMsg.Text = "";
                // The toolbars are built once here, because each build attaches their handlers
                // again.
                addingdatetimepickerforsendingsms();
                addingdatetimepickerforScheduler();
                // Offers COM0 through COM100, 101 names, whether or not each port exists.
                for (int i = 0; i <= 100; i++)
                {
                    cmbPort.Items.Add("COM" + i);
                }

                displaypending();
                // displayblockedlist fills the list that btnSend filters against, so it has to run
                // before any send.
                displayblockedlist();
                showmessages();
                loadinggroups();
                // Each worker is started only if it is not already running, since RunWorkerAsync
                // throws on a busy worker.
                if (!workerforStates.IsBusy)
                {

                    workerforStates.RunWorkerAsync();

                }
                if (!workerforstatesandProviders.IsBusy)
                {

                    workerforstatesandProviders.RunWorkerAsync();

                }

            }

            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "frmMain_Load()", ex.StackTrace);
                objclsLog.Write(ex);

            }
            // Port detection has its own try, so a failure in the loading above does not skip
            // connecting, and a failure here is only logged.
            clsPortAvailable csports = new clsPortAvailable();
            try
            {
                // The found port becomes FinalPort, which timer2 polls, and is placed in the combo
                // box before Connect is clicked in code.
                FinalPort = csports.GetAvailablePort();
                cmbPort.Text = FinalPort;
                btnConnect.PerformClick();
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);

            }

        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            try
            {

                // Mono: a port is a device file that opens a second time while the library holds it
                // (Windows refuses that), and the AT and read below took the modem's replies from
                // the library; so only a port that is gone counts here, in Windows' words.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    if (System.IO.File.Exists(FinalPort)) return;
                    throw new System.IO.IOException("The port '" + FinalPort + "' does not exist.");
                }
                // Every tick opens the port, sends AT and closes it again. When the port name no
                // longer exists, this is taken to mean the device was unplugged.
                SerialPort _PORT = new SerialPort(FinalPort);
                _PORT.Open();
                _PORT.DiscardInBuffer();
                _PORT.DiscardOutBuffer();

                _PORT.Write("AT" + "\r");

                string Result = _PORT.ReadExisting();
                _PORT.Close();

                if (Result.Contains("OK"))
                {

                }
            }
            catch (Exception ex)
            {
                string disconnected = "does not exist";
                // Only a "does not exist" message counts as an unplug; other errors, such as
                // access denied while the connection holds the port, are only logged.
                if (ex.Message.Contains(disconnected))
                {

                    lblErrorMsg.Text = "Your Device Disconnected";
                    // btnStop queues the unsent rows as pending before the buttons are reset.
                    btnStop.PerformClick();
                    btnConnect.Enabled = true;
                    btnDisconnect.Enabled = false;
                    btnSend.Enabled = false;
                    // The timer stops before the modal message box, whose message loop would
                    // otherwise keep delivering ticks and raise more boxes.
                    timer2.Stop();
                    MessageBox.Show("Mobile DisConnected!!");

                }

                objclsLog.Write(ex);
            }
        }

        //Display Blocked List
        public void displayblockedlist()
        {
            try
            {
                // Loads all blocked numbers once and splits them by TypeofBlockedNumbers: 'N' goes
                // into the sending list that btnSend and btnStop compare against, and 'S' into the
                // scheduler list. Each filter is set on a fresh Copy, so one filter does not
                // narrow the other and dtblockedList's own view stays unfiltered.
                // DefaultView.ToTable() builds a new table on every call, in the loop test and in
                // the body alike.
                dtblockedList = new DataTable();
                dtblockedList = objblocked.getBlockedList();
                DataTable smsblockedlist = dtblockedList.Copy();
                smsblockedlist.DefaultView.RowFilter = "TypeofBlockedNumbers='N'";
                btnRemoveDuplicatesforsendingsms.Items.Clear();
                for (int i = 0; i < smsblockedlist.DefaultView.ToTable().Rows.Count; i++)
                {
                    btnRemoveDuplicatesforsendingsms.Items.Add(smsblockedlist.DefaultView.ToTable().Rows[i]["BlockedNumbers"].ToString());
                }

                smsblockedlist = dtblockedList.Copy();
                smsblockedlist.DefaultView.RowFilter = "TypeofBlockedNumbers='S'";
                lstSchedulerBlockedNumbers.Items.Clear();
                for (int i = 0; i < smsblockedlist.DefaultView.ToTable().Rows.Count; i++)
                {
                    lstSchedulerBlockedNumbers.Items.Add(smsblockedlist.DefaultView.ToTable().Rows[i]["BlockedNumbers"].ToString());
                }
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "displayblockedlist()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

        //Display Pending
        public void displaypending()
        {
            try
            {
              // Rebinds both pending grids from the pending store; btnStop calls this after
              // queuing rows. Hiding TypeofPendingNumbers needs the query to return that column;
              // otherwise the indexer gives null and the catch logs the exception.
              dtpendinglist = new DataTable();
                dtpendinglist = objpending.getPendingList();
                DGVPendingGroupName.DataSource = null;
                DGVPendingGroupName.DataSource = dtpendinglist;
                DGVPendingGroupName.Columns["GroupName"].HeaderText = "Group Name";
                DGVPendingGroupName.Columns["MobileNo"].HeaderText = "Mobile No";
                DGVPendingGroupName.Columns["TypeofPendingNumbers"].Visible = false;
                // The scheduler tab's pending grid shows the scheduler's own rows ('S').
                dgvSchedulerPending.DataSource = objpending.getSchedulerPending();
                dgvSchedulerPending.Columns["TypeofPendingNumbers"].Visible = false;
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "displaypending()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// MouseLeave, Validating and TextChanged all rerun the sending report reload with null
        /// arguments, which it does not read.
        /// </summary>
        private void todate_MouseLeave(object sender, EventArgs e)
        {
            todate_ValueChanged(null, null);
        }

        private void todate_Validating(object sender, CancelEventArgs e)
        {
            todate_ValueChanged(null, null);
        }

        private void todate_TextChanged(object sender, EventArgs e)
        {
            todate_ValueChanged(null, null);
        }

    }



}
