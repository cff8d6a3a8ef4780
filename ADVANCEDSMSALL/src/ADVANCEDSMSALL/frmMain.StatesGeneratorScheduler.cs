/*
 * Handles the main form's states-and-providers setup, a phone-number generator, the scheduler's
 * recipient grid and blocked lists, and pending-number lists. Edits go through
 * objstatesandprovider, then two BackgroundWorkers reload dtstates and dtstatesandprovider off the
 * UI thread and bind them when they finish. The cbostate, cboprovider, cbostartingno cascade
 * filters copies of dtstatesandprovider, so that table must be loaded before the generator has a
 * starting number to pick. Generated numbers collect in lstGenPhNos for a group or the address
 * grid; scheduler rows are validated, then saved as one message per unblocked number.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ADVANCEDSMSALL
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Adds a provider row for a state. It checks state, provider and starting number in that
        /// order and shows a message for the first one missing. On success it starts a grid reload
        /// and reports the save.
        /// </summary>
        private void btnAddforProvider_Click(object sender, EventArgs e)
        {
            try
            {
                // The state's id sent to the store comes from SelectedValue, not from this text.
                // If the text was typed and matches no item, SelectedValue can be null, ToString
                // throws, and the catch only logs it with no message to the user.
                if (cmbstateforProvider.Text != "" && cmbstateforProvider.Text != null)
                {
                    if (cmbProvider.Text != "" && cmbProvider.Text != null)
                    {
                        if (txtStartingNo.Text != "" && txtStartingNo.Text != null)
                        {

                            objlog.InsertLogTable("Generating Mobile Numbers", "Information", "btnAddforProvider_Click", "");
                            // Id 0 is the insert case; the Update handler passes
                            // stateidforprovider instead. The starting number is passed as raw
                            // text, with no check that it is numeric.
                            int i = objstatesandprovider.InsertStatesandProvider(0, int.Parse(cmbstateforProvider.SelectedValue.ToString()), cmbProvider.Text, txtStartingNo.Text);
                            if (i != -1)
                            {
                                // RunWorkerAsync throws InvalidOperationException on a busy
                                // worker, so a reload already running is left alone and no second
                                // one is queued.
                                if (workerforstatesandProviders.IsBusy != true)
                                {
                                    workerforstatesandProviders.RunWorkerAsync();
                                }
                                // Shown at once, before the reload finishes; the grid and provider
                                // combo change later, in
                                // workerforstatesandProviders_RunWorkerCompleted.
                                MessageBox.Show(" Saved Successfully");
                            }
                            else
                            {
                                MessageBox.Show(" Error in Updation");
                            }
                        }
                        else
                        {
                            MessageBox.Show(" Please Enter Starting No");
                        }
                    }
                    else
                    {
                        MessageBox.Show(" Please Select/Enter Provider Name");
                    }
                }
                else
                {
                    MessageBox.Show(" Please Select State Name");
                }
            }
            catch (Exception ex)
            {
                // Errors are logged under the "Sending SMS" category with the stack trace, and the
                // exception is also written through objclsLog.
                objlog.InsertLogTable("Sending SMS", "Error", "btnAddforProvider_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }

        }
        /// <summary>
        /// Returns the provider form to add mode: inputs are emptied, Add is enabled, Update is
        /// disabled and the remembered row id goes back to 0.
        /// </summary>
        private void btnclearforProvider_Click(object sender, EventArgs e)
        {
            objlog.InsertLogTable("Generating Mobile Numbers", "Information", "btnclearforProvider_Click", "");
            try
            {
                cmbProvider.Text = "";
                cmbstateforProvider.Text = null;
                cmbstateforProvider.Text = "";
                txtStartingNo.Text = "";
                btnAddforProvider.Enabled = true;
                btnUpdateforProvider.Enabled = false;
                // With the id at 0, an Update click would send the same id that Add sends.
                stateidforprovider = 0;
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "btnclearforProvider_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Same checks and messages as the Add handler, but it sends stateidforprovider as the row
        /// id, so it writes over the row whose id that field holds.
        /// </summary>
        private void btnUpdateforProvider_Click(object sender, EventArgs e)
        {
            try
            {
                if (cmbstateforProvider.Text != "" && cmbstateforProvider.Text != null)
                {
                    if (cmbProvider.Text != "" && cmbProvider.Text != null)
                    {
                        if (txtStartingNo.Text != "" && txtStartingNo.Text != null)
                        {

                            objlog.InsertLogTable("Generating Mobile Numbers", "Information", "btnUpdateforProvider_Click", "");
                            // A -1 return means failure, as in the Add handler; any other value
                            // counts as success.
                            int i = objstatesandprovider.InsertStatesandProvider(stateidforprovider, int.Parse(cmbstateforProvider.SelectedValue.ToString()), cmbProvider.Text, txtStartingNo.Text);
                            if (i != -1)
                            {
                                if (workerforstatesandProviders.IsBusy != true)
                                {
                                    workerforstatesandProviders.RunWorkerAsync();
                                }
                                MessageBox.Show(" Updated Successfully");
                            }
                            else
                            {
                                MessageBox.Show(" Error in Updation");
                            }
                        }
                        else
                        {
                            MessageBox.Show(" Please Enter Starting No");
                        }
                    }
                    else
                    {
                        MessageBox.Show(" Please Select/Enter Provider Name");
                    }
                }
                else
                {
                    MessageBox.Show(" Please Select State Name");
                }
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "btnUpdateforProvider_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Runs on a worker thread and only fills the field; the completion handler does the
        /// binding on the UI thread. Errors are swallowed here.
        /// </summary>
        private void workerforstatesandProviders_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // The empty table is assigned first, so if the fetch throws the field holds an
                // empty table with no columns rather than the previous data. The completion
                // handler then fails at Columns["StateId"], and that failure is logged.
                dtstatesandprovider = new DataTable();
                dtstatesandprovider = objstatesandprovider.getStatesandporvider();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Binds the reloaded providers to the grid and rebuilds the distinct provider list of the
        /// entry combo from the same data.
        /// </summary>
        private void workerforstatesandProviders_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Clearing DataSource first makes the grid drop its old columns and build them
                // again from the new table.
                dgvStatesandProvider.DataSource = null;
                dgvStatesandProvider.DataSource = dtstatesandprovider;
                // The id columns stay in the table for the grid's use and are only hidden from
                // view.
                dgvStatesandProvider.Columns["StateId"].Visible = false;
                dgvStatesandProvider.Columns["Id"].Visible = false;
                dgvStatesandProvider.Columns["ProviderName"].HeaderText = "Provider Name";
                dgvStatesandProvider.Columns["StartingNumber"].HeaderText = "Starting Number";
                dgvStatesandProvider.Columns["StateName"].HeaderText = "State Name";
                // The combo gets its own copy, so the view built from it is separate from the
                // table the grid shows.
                System.Data.DataTable dtproviders = dtstatesandprovider.Copy();
                cmbProvider.DataSource = null;
                // ToTable(true, ...) keeps distinct provider names: rows (StateA, P1), (StateB,
                // P1), (StateA, P2) give the list P1, P2.
                cmbProvider.DataSource = dtproviders.DefaultView.ToTable(true, new string[] { "ProviderName" });
                cmbProvider.ValueMember = "ProviderName";
                cmbProvider.DisplayMember = "ProviderName";
                // No provider stays preselected after rebinding; the combo also takes a typed
                // name, which the Add handler accepts.
                cmbProvider.Text = null;
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Adds a state by name only, then reloads the states through workerforStates unless that
        /// worker is already busy.
        /// </summary>
        private void btnAddingStates_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtStateName.Text != "" && txtStateName.Text != null)
                {
                    objlog.InsertLogTable("Generating Mobile Numbers", "Information", "btnAddingStates_Click", "");
                    // As for the providers: 0 inserts, and a return of -1 is treated as failure.
                    int i = objstatesandprovider.InsertStates(0, txtStateName.Text);
                    if (i != -1)
                    {
                        if (workerforStates.IsBusy != true)
                        {
                            workerforStates.RunWorkerAsync();
                        }
                        MessageBox.Show(" Saved Successfully");
                    }
                    else
                    {
                        MessageBox.Show(" Error in Updation");
                    }
                }
                else
                {
                    MessageBox.Show(" Please Enter State Name");
                }
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "btnAddingStates_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Returns the state form to add mode and resets the remembered state id to 0, so a later
        /// Update would send the insert id.
        /// </summary>
        private void btnClearStates_Click(object sender, EventArgs e)
        {
            objlog.InsertLogTable("Generating Mobile Numbers", "Information", "btnClearStates_Click", "");
            try
            {
                txtStateName.Text = "";
                btnAddingStates.Enabled = true;
                btnUpdatingStates.Enabled = false;
                stateidforstates = 0;
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "btnClearStates_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Renames the state whose id is in stateidforstates, then reloads both the states and the
        /// providers.
        /// </summary>
        private void btnUpdatingStates_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtStateName.Text != "" && txtStateName.Text != null)
                {
                    objlog.InsertLogTable("Generating Mobile Numbers", "Information", "btnUpdatingStates_Click", "");
                    // stateidforstates is the row clicked in the grid; Clear resets it to 0.
                    int i = objstatesandprovider.InsertStates(stateidforstates, txtStateName.Text);
                    if (i != -1)
                    {
                        if (workerforStates.IsBusy != true)
                        {
                            workerforStates.RunWorkerAsync();
                        }
                        // The providers' rows carry the state's name, which the generator filters on.
                        if (workerforstatesandProviders.IsBusy != true)
                        {
                            workerforstatesandProviders.RunWorkerAsync();
                        }
                        MessageBox.Show(" Updated Successfully");
                    }
                    else
                    {
                        MessageBox.Show(" Error in Updation");
                    }
                }
                else
                {
                    MessageBox.Show(" Please Enter State Name");
                }
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "btnUpdatingStates_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Errors are swallowed; as with the providers, a failed fetch leaves an empty table that
        /// the completion handler cannot bind, and that failure is logged there.
        /// </summary>
        private void workerforStates_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // As the providers' worker: only the field is filled here, off the UI thread.
                dtstates = new DataTable();
                dtstates = objstatesandprovider.getStates();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Binds the states grid and both state combos: cmbstateforProvider on the provider form
        /// and cbostate on the generator.
        /// </summary>
        private void workerforStates_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                dgvStates.DataSource = null;
                dgvStates.DataSource = dtstates;
                dgvStates.Columns["StateId"].Visible = false;
                dgvStates.Columns["StateName"].HeaderText = "State Name";
                // The provider handlers read the state's id from SelectedValue; the generator
                // filters the providers by the state's name (Text), from the first state on: the
                // members are set before the list, whose binding selects that state.
                foreach (ComboBox cmb in new ComboBox[] { cmbstateforProvider, cbostate })
                {
                    // Each combo gets a separate copy, so the two do not share one selection
                    // position through the form's BindingContext.
                    cmb.DataSource = null;
                    cmb.ValueMember = "StateId";
                    cmb.DisplayMember = "StateName";
                    cmb.DataSource = dtstates.Copy();
                }
                // Only the provider form's combo starts empty; cbostate keeps its first state,
                // which feeds the generator's provider list.
                cmbstateforProvider.SelectedIndex = -1;
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Builds numbers into lstGenPhNos. Unless chkADDwithExist is checked, the list is emptied
        /// first. A starting number must be chosen and the suffix must be six characters long;
        /// after a run the suffix, step and count go back to empty, 0 and 1.
        /// </summary>
        private void btnGenerate_Click(object sender, EventArgs e)
        {
            if (chkADDwithExist.Checked == false)
            {
                try
                {
                    objlog.InsertLogTable("Generating Mobile Numbers", "Information", "btnGenerate_Click", "");
                    // A ListBox's Items cannot be changed while DataSource is set, so the binding
                    // is dropped before clearing.
                    lstGenPhNos.DataSource = null;
                    lstGenPhNos.Items.Clear();

                }
                catch (Exception ex)
                {
                    objlog.InsertLogTable("Sending SMS", "Error", "btnGenerate_Click()", ex.StackTrace);
                }
            }
            // A blank country code is replaced with "91", and that value stays in the box for the
            // next run.
            if (cboGenContCode.Text.Trim().Length <= 0) cboGenContCode.Text = "91";
            try
            {
                if (cbostartingno.Text != "")
                {
                    // Only the length is checked; a six-character suffix with non-digits passes
                    // here and then fails in decimal.Parse in FastAddMoreNumbers, which logs it.
                    if (txtmobno.Text.Length == 6)
                    {
                        FastAddMoreNumbers();
                        txtmobno.Text = "";
                        nmrByNo.Value = 0;
                        nmrNoofNos.Value = 1;
                    }
                    else
                    {
                        MessageBox.Show("Please Enter SIX Digit!!");
                        txtmobno.Text = "";
                        // Returns before anything is added; the list may already have been cleared
                        // above.
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Select Starting No", Application.ProductName);
                }
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "btnGenerate_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Joins country code, starting number and suffix into one decimal and adds count numbers,
        /// each written with a leading "+". Example: "91" + "9876" + "543210" gives 919876543210;
        /// with Increment, step 5 and count 3 the list gets +919876543210, +919876543215 and
        /// +919876543220.
        /// </summary>
        private void FastAddMoreNumbers()
        {
            try
            {
                // decimal holds the twelve or more digits exactly, where int would overflow. The
                // parse runs for every operator, so a non-numeric part fails even in the default
                // case.
                decimal dcmStartNum = decimal.Parse(cboGenContCode.Text + cbostartingno.Text + txtmobno.Text); int i;
                switch (cboOperator.Text)
                {
                    // The loop runs nmrNoofNos.Value times; a count of 0 adds nothing, and a step
                    // of 0 repeats the same number.
                    case "Increment": for (i = 0; i < nmrNoofNos.Value; i++)
                        {
                            lstGenPhNos.Items.Add("+" + dcmStartNum.ToString());
                            dcmStartNum = dcmStartNum + nmrByNo.Value;
                        } break;
                    // Same as Increment but subtracting the step: start 919876543210, step 5 and
                    // count 2 give +919876543210 and +919876543205.
                    case "Decrement": for (i = 0; i < nmrNoofNos.Value; i++)
                        {
                            lstGenPhNos.Items.Add("+" + dcmStartNum.ToString());
                            dcmStartNum = dcmStartNum - nmrByNo.Value;
                        } break;
                    // Any other operator text adds the joined string unchanged, count times,
                    // without arithmetic.
                    default: for (i = 0; i < nmrNoofNos.Value; i++)
                        {
                            lstGenPhNos.Items.Add("+" + cboGenContCode.Text + cbostartingno.Text + txtmobno.Text);
                            lblNoCount.Text = lstGenPhNos.Items.Count.ToString();
                        }
                        break;
                }
                // The label shows the whole list, so when numbers are appended it includes the
                // earlier entries.
                lblNoCount.Text = lstGenPhNos.Items.Count.ToString();
            }
            catch (Exception ex)
            {
                // Errors here are logged under btnGenerate_Click's name.
                objlog.InsertLogTable("Sending SMS", "Error", "btnGenerate_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// Saves every generated number as a row of the chosen group, each with id 0 and an empty
        /// second field, then reloads the groups.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (cmbGroupname.Text != "" && cmbGroupname.Text != null)
                {
                    objlog.InsertLogTable("Generating Mobile Numbers", "Information", "btnSave_Click", "");
                    // An empty list still reports success. If an insert throws, the rows already
                    // inserted stay and the success message is skipped.
                    for (int i = 0; i < lstGenPhNos.Items.Count; i++)
                    {
                        objgroup.InsertGroupNames(0, cmbGroupname.Text, "", lstGenPhNos.Items[i].ToString());
                    }
                    loadinggroups();
                    MessageBox.Show(" Saved Successfully");
                }
                else
                {
                    MessageBox.Show(" Please Select/Enter groupName");
                }
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "btnSave_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }
        private void faTabStripItem6_Enter(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Copies the generated numbers into the MobileNo column of the address grid, one row each,
        /// then empties the list.
        /// </summary>
        private void btnAddToList_Click(object sender, EventArgs e)
        {
            objlog.InsertLogTable("Generating Mobile Numbers", "Information", "btnAddToList_Click", "");
            try
            {
                // Rows.Clear throws while the grid is data-bound, for example after the pending
                // list was loaded into it; the catch then unbinds it and adds the PersonName and
                // MobileNo columns the loop writes to.
                dgvAddressList.Rows.Clear();
            }
            catch
            {
                dgvAddressList.DataSource = null; dgvAddressList.Columns.Add("PersonName", "Name"); dgvAddressList.Columns.Add("MobileNo", "Mobile No");
            }

            try
            {
                for (int i = 0; i < lstGenPhNos.Items.Count; i++)
                {
                    dgvAddressList.Rows.Add();
                    // The grid was emptied first, so Rows[i] is the row just added for item i.
                    dgvAddressList.Rows[i].Cells["MobileNo"].Value = lstGenPhNos.Items[i].ToString();
                }
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "btnAddToList_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }
            // This is outside the try, so the list is emptied even if copying stopped partway.
            lstGenPhNos.Items.Clear();

            tabstripreplymessages.SelectedItem = faTabStripItem1;

        }
        private void faTabStripItem1_Changed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fills cboprovider with the distinct providers of the state shown in cbostate. If
        /// dtstatesandprovider has not been loaded yet, Copy throws on null and the error is
        /// logged.
        /// </summary>
        private void cbostate_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Filtering a copy keeps the row filter off dtstatesandprovider's own DefaultView,
                // which is what dgvStatesandProvider displays.
                System.Data.DataTable dt1 = dtstatesandprovider.Copy();
                // The name is placed inside quotes in the filter expression, so it has to match
                // the StateName column exactly.
                dt1.DefaultView.RowFilter = "StateName= '" + cbostate.Text + "'";

                System.Data.DataTable dt = dt1.DefaultView.ToTable().Copy();

                dt1 = dt.DefaultView.ToTable(true, new string[] { "ProviderName" });
                cboprovider.DataSource = null;
                cboprovider.DataSource = dt1;
                cboprovider.ValueMember = "ProviderName";
                cboprovider.DisplayMember = "ProviderName";
                cboprovider.Text = null;
                // Selecting index 0 picks the first provider and so drives
                // cboprovider_SelectedIndexChanged. A state with no providers leaves an empty
                // list; index 0 then throws ArgumentOutOfRangeException, which is logged.
                cboprovider.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "cbostate_SelectedIndexChanged()", ex.StackTrace);
                objclsLog.Write(ex);

            }
        }

        /// <summary>
        /// Lists every starting number stored for the chosen state and provider pair; unlike the
        /// provider list, duplicates are not removed.
        /// </summary>
        private void cboprovider_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                System.Data.DataTable dt1 = dtstatesandprovider.Copy();
                dt1.DefaultView.RowFilter = "StateName= '" + cbostate.Text + "' AND ProviderName='" + cboprovider.Text + "'";
                cbostartingno.DataSource = null;
                cbostartingno.DataSource = dt1.DefaultView.ToTable();
                cbostartingno.ValueMember = "StartingNumber";
                cbostartingno.DisplayMember = "StartingNumber";
                cbostartingno.Text = null;
                // Picking the first entry fills cbostartingno.Text, which btnGenerate_Click
                // requires to be non-empty.
                cbostartingno.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "cboprovider_SelectedIndexChanged()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Length counts characters, so a line break typed in a multiline box counts as its two
        /// characters.
        /// </summary>
        private void txtSchedulerMessage_TextChanged(object sender, EventArgs e)
        {
            lblSchedulerCount.Text = "Count:" + txtSchedulerMessage.Text.Length;
        }

        private void txtMessage_TextChanged(object sender, EventArgs e)
        {
            // As on the scheduler: characters, not message parts.
            lblCount.Text = "Count:" + txtMessage.Text.Length;
        }

        /// <summary>
        /// Opens the stored-messages dialog modally and reloads the messages through showmessages
        /// only when it closes with OK.
        /// </summary>
        private void btnschedulersmsstorage_Click(object sender, EventArgs e)
        {
            try
            {
                objlog.InsertLogTable("Scheduler", "Information", "btnschedulersmsstorage_Click", "");
                frmSMSStorage objframsmsstorage = new frmSMSStorage();
                DialogResult dr = objframsmsstorage.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    showmessages();
                }
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "btnschedulersmsstorage_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Same as the scheduler's button; only the log category differs.
        /// </summary>
        private void btnSMSStorage_Click(object sender, EventArgs e)
        {
            try
            {
                objlog.InsertLogTable("Sending SMS", "Information", "btnSMSStorage_Click", "");
                frmSMSStorage objframsmsstorage = new frmSMSStorage();
                DialogResult dr = objframsmsstorage.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    showmessages();
                }
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "btnSMSStorage_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Checks the scheduler form before saving: a scheduler name is required, then every row
        /// needs a mobile number and a message must be typed. Rows with no name only bring up a
        /// Yes/No prompt.
        /// </summary>
        private void btnSaveSchedulerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtScheduledName.Text != "" && txtScheduledName.Text != null)
                {
                    objlog.InsertLogTable("Scheduler", "Information", "btnSaveSchedulerSettings_Click", "");
                    bool blnIsName = true, blnIsMobileNo = true;
                    // Commits the cell still being edited, so its value is read below.
                    dgvSchedulerMobileNos.EndEdit();
                    // A count of 1 or less is treated as no numbers; the loop below skips the
                    // grid's blank new row.
                    if (dgvSchedulerMobileNos.Rows.Count > 1)
                    {
                        for (int i = 0; i < dgvSchedulerMobileNos.Rows.Count; i++)
                        {
                            if (!dgvSchedulerMobileNos.Rows[i].IsNewRow)
                            {
                                try
                                {
                                    // strname and strmobileno are fields reused for each row; one
                                    // row with an empty value clears its flag for the whole grid.
                                    strname = dgvSchedulerMobileNos.Rows[i].Cells["SchedulerName"].Value == null ? "" : dgvSchedulerMobileNos.Rows[i].Cells["SchedulerName"].Value.ToString();
                                    strmobileno = dgvSchedulerMobileNos.Rows[i].Cells["SchedulerMobileNo"].Value == null ? "" : dgvSchedulerMobileNos.Rows[i].Cells["SchedulerMobileNo"].Value.ToString();
                                }
                                catch (Exception ex)
                                {

                                    // Grids filled from a source that did not rename the columns
                                    // are read by position instead: column 0 for the name and
                                    // column 1 for the number.
                                    // Mono says "Column name SchedulerName cannot be found", .NET "Column named ...".
                                    if (ex.Message.Contains("SchedulerName cannot be found"))
                                    {
                                        strname = dgvSchedulerMobileNos.Rows[i].Cells[0].Value.ToString();
                                        strmobileno = dgvSchedulerMobileNos.Rows[i].Cells[1].Value.ToString();
                                    }
                                }
                                if (strname == "")
                                {
                                    blnIsName = false;
                                }
                                if (strmobileno == "")
                                {
                                    blnIsMobileNo = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        blnIsMobileNo = false;
                    }

                    // Order of checks: numbers first (shown in a label), then the message text,
                    // then the names prompt.
                    if (blnIsMobileNo)
                    {
                        if (txtSchedulerMessage.Text == "" || txtSchedulerMessage.Text == null)
                        {
                            MessageBox.Show("You must enter the message!!");
                            return;
                        }
                        if (blnIsName == false)
                        {
                            // Answering No saves nothing and shows no further message.
                            if (MessageBox.Show("Name not given.\r\nWould you like to continue?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly) == DialogResult.Yes)
                            {
                                saveScheduledMessage();
                            }
                        }
                        else
                        {
                            saveScheduledMessage();
                        }
                    }
                    else
                    {
                        lblScheduledErrorMsg.Text = "Please Enter MobileNo before Sending";
                    }
                }
                else
                {
                    MessageBox.Show(" Please Enter Scheduler Name ");
                }
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "btnSaveSchedulerSettings_Click()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Saves one scheduled message per grid row whose number is not in the scheduler's blocked
        /// list. Every call gets the same window, group, message text and scheduler name.
        /// </summary>
        public void saveScheduledMessage()
        {
            try
            {
                // The date picker gives the day and the time picker gives the time; each is turned
                // into text and parsed back as one DateTime under the same culture.
                DateTime fromdate = DateTime.Parse(DateTime.Parse(dtpScheduledFromDate.Text).ToShortDateString() + " " + DateTime.Parse(dtpScheduledFromTime.Text).ToShortTimeString()); 
                DateTime todate = DateTime.Parse(DateTime.Parse(dtpScheduledToDate.Text).ToShortDateString() + " " + DateTime.Parse(dtpScheduledToTime.Text).ToShortTimeString());
                // The group is optional and saved as an empty string when none is chosen.
                string strGroupname = cmbSchedulerGroupNames.Text == null ? "" : cmbSchedulerGroupNames.Text;
                string strMessage = txtSchedulerMessage.Text == null ? "" : txtSchedulerMessage.Text;
                string strScheduledname = txtScheduledName.Text;
                string strMobileNo = "", Name, MobileNo;

                // The blank new row is skipped; each other row is checked against the blocked list
                // before its insert.
                for (int i = 0; i < dgvSchedulerMobileNos.Rows.Count; i++)
                {
                    if (!dgvSchedulerMobileNos.Rows[i].IsNewRow)
                    {
                        try
                        {
                            strMobileNo = dgvSchedulerMobileNos.Rows[i].Cells["SchedulerMobileNo"].Value == null ? "" : dgvSchedulerMobileNos.Rows[i].Cells["SchedulerMobileNo"].Value.ToString();
                        }
                        catch (Exception ex)
                        {
                            // Mono says "Column name SchedulerMobileNo cannot be found", .NET "Column named ...".
                            if (ex.Message.Contains("SchedulerMobileNo cannot be found"))
                            {
                                strMobileNo = dgvSchedulerMobileNos.Rows[i].Cells[1].Value.ToString();
                            }
                        }
                        // blnIsAllowed true means the number is not blocked and will be saved. The
                        // match is an exact string comparison, so "+91..." and a bare ten-digit
                        // entry do not match each other.
                        bool blnIsAllowed = true;
                        // The loop does not stop at the first match; any match leaves blnIsAllowed
                        // false.
                        for (int j = 0; j < lstSchedulerBlockedNumbers.Items.Count; j++)
                        {
                            if (strMobileNo == lstSchedulerBlockedNumbers.Items[j].ToString())
                            {
                                blnIsAllowed = false;
                            }
                        }
                        if (blnIsAllowed)
                        {
                            try
                            {
                                // Name and number are read again by column name for the insert; a
                                // null cell is saved as an empty string.
                                Name = dgvSchedulerMobileNos.Rows[i].Cells["SchedulerName"].Value == null ? "" : dgvSchedulerMobileNos.Rows[i].Cells["SchedulerName"].Value.ToString();
                                MobileNo = dgvSchedulerMobileNos.Rows[i].Cells["SchedulerMobileNo"].Value == null ? "" : dgvSchedulerMobileNos.Rows[i].Cells["SchedulerMobileNo"].Value.ToString();
                                objscheduledmessages.InsertScheduledMessages(fromdate, todate, strGroupname, Name, MobileNo, strMessage, strScheduledname);
                            }
                            catch (Exception ex)
                            {
                                // Falls back to positional columns when the named column is
                                // missing, as in the validation step above.
                                // Mono says "Column name SchedulerName cannot be found", .NET "Column named ...".
                                if (ex.Message.Contains("SchedulerName cannot be found"))
                                {
                                    Name = dgvSchedulerMobileNos.Rows[i].Cells[0].Value.ToString();
                                    MobileNo = dgvSchedulerMobileNos.Rows[i].Cells[1].Value.ToString();
                                    objscheduledmessages.InsertScheduledMessages(fromdate, todate, strGroupname, Name, MobileNo, strMessage, strScheduledname);
                                }
                                else
                                    throw;
                            }
                        }
                    }
                }
                // This reports success even when rows were skipped as blocked; a failed insert
                // goes to the catch below instead.
                MessageBox.Show(" Saved Successfully");
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Error", "saveScheduledMessage()", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Imports a file into the scheduler grid, then renames the imported columns. The status
        /// flag is true for the whole import.
        /// </summary>
        private void btnSchedulerImport_Click(object sender, EventArgs e)
        {
            lblSchedulererrormsg.Text = "";
            try
            {
                objlog.InsertLogTable("Scheduler", "Information", "btnSchedulerImport_Click", "");
                status = true;

                ImporterAndExporter.ImportExport objImportExport = new ImporterAndExporter.ImportExport();
                objImportExport.Import(dgvSchedulerMobileNos);
                // The importer's columns (PersonName, MobileNo) are renamed to the Scheduler names
                // that the validation and save code look up by name.
                dgvSchedulerMobileNos.Columns["PersonName"].HeaderText = "Name";
                // If the import leaves no PersonName column, the lookup returns null, the rename
                // throws and the error is only logged.
                dgvSchedulerMobileNos.Columns["PersonName"].Name = "SchedulerName";
                dgvSchedulerMobileNos.Columns["MobileNo"].HeaderText = "Mobile No";
                dgvSchedulerMobileNos.Columns["MobileNo"].Name = "SchedulerMobileNo";
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
            finally
            {
                // Also after a cancelled import, which leaves no PersonName column to rename.
                status = false;
            }
        }
        /// <summary>
        /// Writes the scheduler grid to the file chosen in the save dialog; the filter offers text,
        /// xls and xlsx, and the chosen name with its extension is passed to Export.
        /// </summary>
        private void btnSchedulerExport_Click(object sender, EventArgs e)
        {
            lblSchedulererrormsg.Text = "";
            try
            {
                objlog.InsertLogTable("Scheduler", "Information", "btnSchedulerExport_Click", "");
                String filename = "";
                ImporterAndExporter.ImportExport objImportExport = new ImporterAndExporter.ImportExport();
                saveFileDialog1.Filter = "Text Files|*.txt|Excel Files(xls)|*.xls|Excel Files(xlsx)|*.xlsx";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    filename = saveFileDialog1.FileName;
                    if (filename != "")
                    {
                        objImportExport.Export(dgvSchedulerMobileNos, filename);
                    }
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Removes the selected rows from the grid only; nothing is saved or deleted elsewhere.
        /// </summary>
        private void btnSchedulerDelete_Click(object sender, EventArgs e)
        {
            try
            {
                objlog.InsertLogTable("Scheduler", "Information", "btnSchedulerDelete_Click", "");
                lblScheduledErrorMsg.Text = "";
                if (dgvSchedulerMobileNos.SelectedRows.Count > 0)
                {
                    // Walks backwards because SelectedRows shrinks as rows go: with three
                    // selected, indexes 2, 1 and 0 stay valid in turn.
                    for (int i = (dgvSchedulerMobileNos.SelectedRows.Count - 1); i >= 0; i--)
                    {
                        dgvSchedulerMobileNos.Rows.Remove(dgvSchedulerMobileNos.SelectedRows[i]);
                    }
                }
                else
                {
                    lblScheduledErrorMsg.Text = " Please Select The Row Before Deleting";
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// Resets the scheduler form and rebuilds the grid with the two named columns that the
        /// validation and save code look up.
        /// </summary>
        private void btnSchedulerClear_Click(object sender, EventArgs e)
        {
            try
            {
                objlog.InsertLogTable("Scheduler", "Information", "btnSchedulerClear_Click", "");
                txtSchedulerMobileNo.Text = "";
                txtSchedulerMessage.Text = "";
                // The status flag is true only while the group combos are reset.
                status = true;
                cmbSchedulerGroupNames.Text = null;
                cmbSchedulerGroupNameforPendingList.Text = null;
                lblSchedulerCount.Text = "Count:";
                status = false;
                // The grid is unbound before its columns are cleared and added again by hand.
                dgvSchedulerMobileNos.DataSource = null;
                dgvSchedulerMobileNos.Columns.Clear();
                dgvSchedulerMobileNos.Columns.Add("SchedulerName", "Name");
                dgvSchedulerMobileNos.Columns.Add("SchedulerMobileNo", "Mobile No");
                lblrows.Text = "Rows :";
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// Deletes each selected blocked number with type 'S', then removes it from the list,
        /// walking backwards over the selection.
        /// </summary>
        private void btnRemoveSchedulerMobileNo_Click(object sender, EventArgs e)
        {
            objlog.InsertLogTable("Scheduler", "Information", "btnRemoveSchedulerMobileNo_Click", "");
            try
            {
                lblScheduledErrorMsg.Text = "";
                if (lstSchedulerBlockedNumbers.SelectedItems.Count > 0)
                {
                    for (int i = (lstSchedulerBlockedNumbers.SelectedItems.Count - 1); i >= 0; i--)
                    {
                        objblocked.DeleteBlockedList(lstSchedulerBlockedNumbers.SelectedItems[i].ToString(), 'S');
                        // Remove takes the first item equal to the string; the add handler keeps
                        // duplicates out of the list.
                        lstSchedulerBlockedNumbers.Items.Remove(lstSchedulerBlockedNumbers.SelectedItems[i].ToString());
                    }
                }
                else
                {
                    lblScheduledErrorMsg.Text = " Please Select MobileNos before Deleting";
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Blocks a scheduler number. The only format check is a length of exactly 10 characters. A
        /// number already listed is not added or stored again, but the box is still cleared.
        /// </summary>
        private void btnAddSchedulerMobileNo_Click(object sender, EventArgs e)
        {
            objlog.InsertLogTable("Scheduler", "Information", "btnAddSchedulerMobileNo_Click", "");
            try
            {
                lblScheduledErrorMsg.Text = "";
                if (txtSchedulerMobileNo.Text != "")
                {
                    if (txtSchedulerMobileNo.Text.Length == 10)
                    {
                        bool blnIsNew = true;
                        for (int i = 0; i < lstSchedulerBlockedNumbers.Items.Count; i++)
                        {
                            if (lstSchedulerBlockedNumbers.Items[i].ToString() == txtSchedulerMobileNo.Text)
                            {
                                blnIsNew = false;
                            }
                        }

                        if (blnIsNew)
                        {
                            lstSchedulerBlockedNumbers.Items.Add(txtSchedulerMobileNo.Text);
                            // The list and the stored blocked list get the same text, which
                            // saveScheduledMessage compares against exactly.
                            objblocked.InsertBlockedList(txtSchedulerMobileNo.Text, 'S');
                        }
                        txtSchedulerMobileNo.Text = "";
                    }
                    else
                    {
                        lblScheduledErrorMsg.Text = "Enter Valid MobileNo";
                    }
                }
                else
                {
                    lblScheduledErrorMsg.Text = "Enter MobileNo";
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// Deletes the selected numbers from the sending screen's blocked list with type 'N',
        /// walking backwards over the selection.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            objlog.InsertLogTable("Sending SMS", "Information", "btnRemove_Click", "");
            try
            {
                lblErrorMsg.Text = "";
                if (btnRemoveDuplicatesforsendingsms.SelectedItems.Count > 0)
                {
                    // As the scheduler's twin, for the sending screen's numbers ('N').
                    for (int i = (btnRemoveDuplicatesforsendingsms.SelectedItems.Count - 1); i >= 0; i--)
                    {
                        objblocked.DeleteBlockedList(btnRemoveDuplicatesforsendingsms.SelectedItems[i].ToString(), 'N');
                        btnRemoveDuplicatesforsendingsms.Items.Remove(btnRemoveDuplicatesforsendingsms.SelectedItems[i].ToString());
                    }
                }
                else
                {
                    lblErrorMsg.Text = " Please Select MobileNos before Deleting";
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Blocks a number for the sending screen with type 'N', using the same length rule and
        /// duplicate check as the scheduler's add button.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            objlog.InsertLogTable("Sending SMS", "Information", "btnAdd_Click", "");
            try
            {
                lblErrorMsg.Text = "";
                if (txtMobileNo.Text != "")
                {
                    if (txtMobileNo.Text.Length == 10)
                    {
                        bool blnIsNew = true;
                        for (int i = 0; i < btnRemoveDuplicatesforsendingsms.Items.Count; i++)
                        {
                            if (btnRemoveDuplicatesforsendingsms.Items[i].ToString() == txtMobileNo.Text)
                            {
                                blnIsNew = false;
                            }
                        }
                        if (blnIsNew)
                        {
                            btnRemoveDuplicatesforsendingsms.Items.Add(txtMobileNo.Text);
                            objblocked.InsertBlockedList(txtMobileNo.Text, 'N');
                        }
                        txtMobileNo.Text = "";
                    }
                    else
                    {
                        lblErrorMsg.Text = "Enter Valid MobileNo";
                    }
                }
                else
                {
                    lblErrorMsg.Text = "Enter MobileNo";
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// Loads the sending screen's pending rows ('N') of the chosen dates into the address list
        /// and removes them from the pending list, as the scheduler's date-wise twin does.
        /// </summary>
        private void btnPendingList_Click(object sender, EventArgs e)
        {
            // Errors from this handler are logged under the Information category.
            objlog.InsertLogTable("Sending SMS", "Information", "btnPendingList_Click", "");
            try
            {
                // The range covers whole days, from the start date at 12:00 AM to the end date at
                // 11:59 PM.
                DateTime from = DateTime.Parse(DateTime.Parse(dtpfromdateforpending.Text).ToShortDateString() + " 12:00 AM");
                DateTime to = DateTime.Parse(DateTime.Parse(dtpTodateforPending.Text).ToShortDateString() + " 11:59 PM");
                // The status flag is true only while the address grid is unbound and its columns
                // are cleared.
                status = true;
                dgvAddressList.DataSource = null;
                dgvAddressList.Columns.Clear();
                status = false;
                // Filtering a copy leaves dtpendinglist's own view unfiltered.
                System.Data.DataTable dt = dtpendinglist.Copy();
                dt.DefaultView.RowFilter = "DateTime >='" + from + "' AND DateTime <= '" + to + "' AND TypeofPendingNumbers='N'";
                // Called with the same range and type before the grid is bound, so it has already
                // run if a later step throws.
                objpending.DeletePendingList_DateWise(from, to, 'N');
                dgvAddressList.DataSource = dt.DefaultView.ToTable();
                dgvAddressList.Columns["GroupName"].Visible = false;
                dgvAddressList.Columns["DateTime"].Visible = false;
                dgvAddressList.Columns["TypeofPendingNumbers"].Visible = false;
                // Named as the designed columns, which Send, Stop and the duplicate remover read.
                dgvAddressList.Columns["Name"].Name = "PersonName";
                dgvAddressList.Columns["PersonName"].HeaderText = "Name";
                dgvAddressList.Columns["MobileNo"].HeaderText = "Mobile No";
                displaypending();
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Sending SMS", "Information", "btnPendingList_Click", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// Loads the scheduler's pending rows ('S') of the chosen dates into the scheduler grid and
        /// calls DeletePendingList_DateWise for the same range.
        /// </summary>
        private void btnAddSchedulerPendingDateWise_Click(object sender, EventArgs e)
        {
            objlog.InsertLogTable("Scheduler", "Information", "btnAddSchedulerPendingDateWise_Click", "");
            try
            {
                status = true;
                dgvSchedulerMobileNos.DataSource = null;
                dgvSchedulerMobileNos.Columns.Clear();
                status = false;
                System.Data.DataTable dt = dtpendinglist.Copy();
                // The from and to bounds are built from the pickers here and again on the next
                // line, in the same way as the sending screen's pending list.
                dt.DefaultView.RowFilter = "DateTime >='" + DateTime.Parse(DateTime.Parse(dtpSchedulerFromDate.Text).ToShortDateString() + " 12:00 AM") + "' AND DateTime <= '" + DateTime.Parse(DateTime.Parse(dtpSchedulerTodate.Text).ToShortDateString() + " 11:59 PM") + "'AND TypeofPendingNumbers='S'";
                objpending.DeletePendingList_DateWise(DateTime.Parse(DateTime.Parse(dtpSchedulerFromDate.Text).ToShortDateString() + " 12:00 AM"), DateTime.Parse(DateTime.Parse(dtpSchedulerTodate.Text).ToShortDateString() + " 11:59 PM"), 'S');
                dgvSchedulerMobileNos.DataSource = null;
                dgvSchedulerMobileNos.DataSource = dt.DefaultView.ToTable();
                dgvSchedulerMobileNos.Columns["GroupName"].Visible = false;
                dgvSchedulerMobileNos.Columns["DateTime"].Visible = false;
                dgvSchedulerMobileNos.Columns["TypeofPendingNumbers"].Visible = false;
                // Only the name column is renamed; the number column stays MobileNo, so a lookup
                // of SchedulerMobileNo by name finds no column.
                dgvSchedulerMobileNos.Columns["Name"].Name = "SchedulerName";
                dgvSchedulerMobileNos.Columns["SchedulerName"].HeaderText = "Name";
                displaypending();
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Loads the scheduler's pending rows ('S') of one group into the scheduler grid. Unlike
        /// the date-wise load, it calls no delete and does not set the status flag. An empty group
        /// name does nothing and shows no message.
        /// </summary>
        private void btnAddSchedulerPendingGroupWise_Click(object sender, EventArgs e)
        {
            objlog.InsertLogTable("Scheduler", "Information", "btnAddSchedulerPendingGroupWise_Click", "");
            try
            {
                if (cmbSchedulerGroupNameforPendingList.Text != "" && cmbSchedulerGroupNameforPendingList.Text != null)
                {
                    dgvSchedulerMobileNos.DataSource = null;
                    dgvSchedulerMobileNos.Columns.Clear();
                    System.Data.DataTable dt = dtpendinglist.Copy();
                    // The group name is placed inside quotes in the filter, so it has to match the
                    // GroupName column exactly.
                    dt.DefaultView.RowFilter = "GroupName='" + cmbSchedulerGroupNameforPendingList.Text + "' AND TypeofPendingNumbers='S'";

                    dgvSchedulerMobileNos.DataSource = null;
                    dgvSchedulerMobileNos.DataSource = dt.DefaultView.ToTable();
                    dgvSchedulerMobileNos.Columns["GroupName"].Visible = false;
                    dgvSchedulerMobileNos.Columns["DateTime"].Visible = false;
                    dgvSchedulerMobileNos.Columns["TypeofPendingNumbers"].Visible = false;
                    dgvSchedulerMobileNos.Columns["Name"].Name = "SchedulerName";
                    dgvSchedulerMobileNos.Columns["SchedulerName"].HeaderText = "Name";
                    displaypending();
                }
            }
            catch (Exception ex)
            {
                objlog.InsertLogTable("Scheduler", "Information", "btnAddSchedulerPendingGroupWise_Click", ex.StackTrace);
                objclsLog.Write(ex);
            }
        }

    }
}
