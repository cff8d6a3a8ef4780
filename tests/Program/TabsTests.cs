using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ADVANCEDSMSALL;
using Xunit;

namespace Tests.Program
{
    /// <summary>
    /// The other tabs (templates, groups, states and providers, the number generator, the
    /// scheduler, the log, backup) through frmMain's handlers, with the GSM modem
    /// and SQL Server stand-ins running.
    /// </summary>
    [Collection("Program database")]
    public class TabsTests : IClassFixture<SendingForm>
    {
        readonly SendingForm ui;

        public TabsTests(SendingForm ui) { this.ui = ui; }

        static T Field<T>(frmMain form, string name) { return SendingTests.Field<T>(form, name); }

        static void Click(frmMain form, string button) { SendingTests.Click(form, button); }

        /// <summary>
        /// A control or field of a dialog.
        /// </summary>
        static T Of<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Clicks a button of a dialog, also the wizard's painted ones (plain controls).
        /// </summary>
        static void Press(object owner, string name)
        {
            Control c = Of<Control>(owner, name);
            if (c is Button) ((Button)c).PerformClick();
            else typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        static void CellClick(DataGridView grid, string column, int row)
        {
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns[column].Index, row) });
        }

        static string[] Cells(DataGridView grid, string column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        static int Row(DataGridView grid, string column, string value)
        {
            return Array.IndexOf(Cells(grid, column), value);
        }

        static void Select(DataGridView grid, string column, string value)
        {
            grid.ClearSelection();
            grid.Rows[Row(grid, column, value)].Selected = true;
        }

        static string[] Items(ComboBox combo)
        {
            return combo.Items.Cast<object>().Select(combo.GetItemText).ToArray();
        }

        static void Choose(ComboBox combo, string text)
        {
            combo.SelectedIndex = Array.IndexOf(Items(combo), text);
        }

        /// <summary>
        /// Shows a tab: buttons on the others are not shown, and clicks on them do nothing.
        /// </summary>
        static void Show(frmMain f, string tab)
        {
            Field<TabControl>(f, "tabstripreplymessages").SelectedTab = Field<TabPage>(f, tab);
        }

        /// <summary>
        /// Picks today in a date picker, so that its ValueChanged handler runs.
        /// </summary>
        static void Today(DateTimePicker picker)
        {
            picker.Value = DateTime.Today;
            picker.Value = DateTime.Now;
        }

        static int Provider(DataGridView grid, string state, string provider)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow && Convert.ToString(r.Cells["StateName"].Value) == state && Convert.ToString(r.Cells["ProviderName"].Value) == provider)
                .Select(r => r.Index).DefaultIfEmpty(-1).Single();
        }

        static void Reload(frmMain f, string worker)
        {
            BackgroundWorker w = Field<BackgroundWorker>(f, worker);
            Assert.True(SendingTests.Wait(() => !w.IsBusy));
            w.RunWorkerAsync();
            Assert.True(SendingTests.Wait(() => !w.IsBusy));
        }

        [Fact]
        public void Templates_added_in_the_dialog_fill_the_message_on_each_tab_and_a_deleted_one_goes()
        {
            string meeting = "T" + DataTests.Number(), greeting = "T" + DataTests.Number();
            ui.Run(f =>
            {
                ui.Dialogs.Enqueue(d =>
                {
                    foreach (string[] t in new[] { new[] { meeting, "Meeting at five" }, new[] { greeting, "Happy new year" } })
                    {
                        Of<TextBox>(d, "txtTitle").Text = t[0];
                        Of<TextBox>(d, "txtMessage").Text = t[1];
                        Press(d, "btnAdd");
                    }
                    Press(d, "btnOK");
                });
                Click(f, "btnSMSStorage");
                ComboBox messages = Field<ComboBox>(f, "cmbMessages"), schedulerMessages = Field<ComboBox>(f, "cmbSchedulerMessages");
                Choose(messages, meeting);
                Assert.Equal("Meeting at five", Field<TextBox>(f, "txtMessage").Text);
                Choose(schedulerMessages, greeting);
                Assert.Equal("Happy new year", Field<TextBox>(f, "txtSchedulerMessage").Text);

                ui.Dialogs.Enqueue(d =>
                {
                    Select(Of<DataGridView>(d, "dgvTemplates"), "Title", meeting);
                    Press(d, "btnDelete");
                    Press(d, "btnOK");
                });
                Show(f, "faTabStripItem2");
                Click(f, "btnschedulersmsstorage");
                Assert.DoesNotContain(meeting, Items(messages));
                Assert.Contains(greeting, Items(schedulerMessages));
            });
        }

        [Fact]
        public void A_group_saved_from_the_generator_fills_both_lists_and_the_upkeep_dialog_edits_and_deletes_it()
        {
            string group = "G" + DataTests.Number(), first = "+91" + DataTests.Number(), second = "+91" + DataTests.Number(), added = DataTests.Number();
            ui.Run(f =>
            {
                Show(f, "faTabStripItem6");
                Field<ListBox>(f, "lstGenPhNos").Items.AddRange(new object[] { first, second });
                Field<ComboBox>(f, "cmbGroupname").Text = group;
                Click(f, "btnSave");
                Show(f, "faTabStripItem1");
                Choose(Field<ComboBox>(f, "cmbgroups"), group);
                Assert.Equal(new[] { first, second }, Cells(Field<DataGridView>(f, "dgvAddressList"), "MobileNo"));

                ui.Dialogs.Enqueue(d =>
                {
                    Of<ComboBox>(d, "cmbGroup").Text = group;
                    Of<TextBox>(d, "txtName").Text = "Asha";
                    Of<TextBox>(d, "txtMobileNo").Text = added;
                    Press(d, "btnAddMember");
                    Select(Of<DataGridView>(d, "dgvMembers"), "MobileNo", first);
                    Press(d, "btnDeleteMember");
                    Press(d, "btnClose");
                });
                Click(f, "btnGroup");
                // The combos were reloaded with the stored members.
                Choose(Field<ComboBox>(f, "cmbSchedulerGroupNames"), group);
                Assert.Equal(new[] { second, added }, Cells(Field<DataGridView>(f, "dgvSchedulerMobileNos"), "SchedulerMobileNo"));

                ui.Dialogs.Enqueue(d =>
                {
                    Of<ComboBox>(d, "cmbGroup").Text = group;
                    Press(d, "btnDeleteGroup");
                    Press(d, "btnClose");
                });
                Show(f, "faTabStripItem2");
                Click(f, "button6");
                Assert.DoesNotContain(group, Items(Field<ComboBox>(f, "cmbgroups")));
                Assert.Empty(new Groups().getGroupNames().Select("GroupName='" + group + "'"));
            });
        }

        [Fact]
        public void States_are_added_and_renamed_and_a_clicked_provider_row_is_updated_by_its_own_id()
        {
            string state = "S" + DataTests.Number(), renamed = state + "R";
            ui.Run(f =>
            {
                DataGridView states = Field<DataGridView>(f, "dgvStates"), providers = Field<DataGridView>(f, "dgvStatesandProvider");
                TextBox name = Field<TextBox>(f, "txtStateName");
                Show(f, "faTabStripItem6");
                ui.Boxes.Clear();
                Click(f, "btnAddingStates");
                Assert.Equal(new[] { " Please Enter State Name" }, ui.Boxes);

                name.Text = state;
                Click(f, "btnAddingStates");
                Assert.True(SendingTests.Wait(() => Cells(states, "StateName").Contains(state)));
                Assert.Contains(state, Items(Field<ComboBox>(f, "cbostate")));
                CellClick(states, "StateName", Row(states, "StateName", state));
                Assert.Equal(state, name.Text);
                name.Text = renamed;
                Click(f, "btnUpdatingStates");
                Assert.True(SendingTests.Wait(() => Cells(states, "StateName").Contains(renamed)));
                Assert.DoesNotContain(state, Cells(states, "StateName"));
                Click(f, "btnClearStates");
                Assert.False(Field<ToolStripButton>(f, "btnUpdatingStates").Enabled);

                // Two providers of the state; the second one's row is clicked and updated.
                foreach (string[] p in new[] { new[] { "Airtel", "98450" }, new[] { "Vodafone", "98860" } })
                {
                    Choose(Field<ComboBox>(f, "cmbstateforProvider"), renamed);
                    Field<ComboBox>(f, "cmbProvider").Text = p[0];
                    Field<TextBox>(f, "txtStartingNo").Text = p[1];
                    Click(f, "btnAddforProvider");
                    Assert.True(SendingTests.Wait(() => Provider(providers, renamed, p[0]) != -1));
                }
                CellClick(providers, "ProviderName", Provider(providers, renamed, "Vodafone"));
                Field<TextBox>(f, "txtStartingNo").Text = "98800";
                Click(f, "btnUpdateforProvider");
                Assert.True(SendingTests.Wait(() => Convert.ToString(providers.Rows[Provider(providers, renamed, "Vodafone")].Cells["StartingNumber"].Value) == "98800"));
                DataTable stored = new StatesandProvider().getStatesandporvider();
                stored.DefaultView.RowFilter = "StateName='" + renamed + "'";
                stored.DefaultView.Sort = "ProviderName";
                Assert.Equal(new[] { "98450", "98800" }, stored.DefaultView.ToTable().Rows.Cast<DataRow>().Select(r => r["StartingNumber"].ToString()));
            });
        }

        [Fact]
        public void The_generator_steps_from_the_starting_number_wants_six_digits_and_adds_to_the_list()
        {
            string state = "S" + DataTests.Number();
            StatesandProvider data = new StatesandProvider();
            data.InsertStates(0, state);
            data.InsertStatesandProvider(0, int.Parse(data.getStates().Select("StateName='" + state + "'").Single()["StateId"].ToString()), "Airtel", "9845");
            ui.Run(f =>
            {
                Show(f, "faTabStripItem6");
                Reload(f, "workerforstatesandProviders");
                Reload(f, "workerforStates");
                Choose(Field<ComboBox>(f, "cbostate"), state);
                Assert.Equal("Airtel", Field<ComboBox>(f, "cboprovider").Text);
                Assert.Equal("9845", Field<ComboBox>(f, "cbostartingno").Text);
                ListBox numbers = Field<ListBox>(f, "lstGenPhNos");
                TextBox digits = Field<TextBox>(f, "txtmobno");

                ui.Boxes.Clear();
                digits.Text = "54321";
                Click(f, "btnGenerate");
                Assert.Equal(new[] { "Please Enter SIX Digit!!" }, ui.Boxes);
                Assert.Empty(numbers.Items);

                digits.Text = "543210";
                Field<NumericUpDown>(f, "nmrByNo").Value = 5;
                Field<NumericUpDown>(f, "nmrNoofNos").Value = 3;
                Choose(Field<ComboBox>(f, "cboOperator"), "Increment");
                Click(f, "btnGenerate");
                Field<CheckBox>(f, "chkADDwithExist").Checked = true;
                digits.Text = "999999";
                Field<NumericUpDown>(f, "nmrByNo").Value = 2;
                Field<NumericUpDown>(f, "nmrNoofNos").Value = 2;
                Choose(Field<ComboBox>(f, "cboOperator"), "Decrement");
                Click(f, "btnGenerate");
                string[] expected = { "+919845543210", "+919845543215", "+919845543220", "+919845999999", "+919845999997" };
                Assert.Equal(expected, numbers.Items.Cast<string>());
                Assert.Equal("5", Field<Label>(f, "lblNoCount").Text);

                Click(f, "btnAddToList");
                Show(f, "faTabStripItem6");
                Assert.Equal(expected, Cells(Field<DataGridView>(f, "dgvAddressList"), "MobileNo"));
                Assert.Empty(numbers.Items);
                Field<CheckBox>(f, "chkADDwithExist").Checked = false;
                Click(f, "btnClearGenerate");
                Assert.Equal(1m, Field<NumericUpDown>(f, "nmrNoofNos").Value);
            });
        }

        [Fact]
        public void A_due_schedule_is_sent_once_as_type_S_skipping_blocked_numbers_and_its_failures_are_listed_and_removed()
        {
            string name = "E" + DataTests.Number(), sent = DataTests.Number(), blocked = DataTests.Number(), refused = DataTests.Number();
            DateTime now = DateTime.Now, dayStart = DateTime.Today, dayEnd = DateTime.Today.AddDays(1).AddMinutes(-1);
            ScheduledMessages schedules = new ScheduledMessages();
            ui.Modem.Refuse(refused);
            Func<string[]> outbox = () => ui.Modem.Outbox().Select(l => l[0]).ToArray();
            ui.Run(f =>
            {
                Show(f, "faTabStripItem2");
                Click(f, "btnSchedulerClear");
                Field<TextBox>(f, "txtSchedulerMobileNo").Text = blocked;
                Click(f, "btnAddSchedulerMobileNo");
                // What the start reads; the worker checks the stored list.
                f.displayblockedlist();
                // A row saved before its number was blocked.
                schedules.InsertScheduledMessages(now, now.AddMinutes(10), "", "Blocked", blocked, "Meeting", name);

                Field<TextBox>(f, "txtScheduledName").Text = name;
                Field<DateTimePicker>(f, "dtpScheduledFromDate").Value = now;
                Field<DateTimePicker>(f, "dtpScheduledFromTime").Value = now;
                Field<DateTimePicker>(f, "dtpScheduledToDate").Value = now.AddMinutes(10);
                Field<DateTimePicker>(f, "dtpScheduledToTime").Value = now.AddMinutes(10);
                DataGridView grid = Field<DataGridView>(f, "dgvSchedulerMobileNos");
                grid.Rows.Add("Sent", sent);
                grid.Rows.Add("Blocked", blocked);
                grid.Rows.Add("Refused", refused);
                Field<TextBox>(f, "txtSchedulerMessage").Text = "Meeting";
                ui.Boxes.Clear();
                Click(f, "btnSaveSchedulerSettings");
                Assert.Equal(new[] { " Saved Successfully" }, ui.Boxes);

                Func<DataTable> report = () => new SMSReport().getSMSSentDetails(dayStart, dayEnd, 'S');
                Assert.True(SendingTests.Wait(() => report().Select("MobileNo IN ('" + sent + "','" + refused + "')").Length == 2));
                // Later passes of the worker.
                SendingTests.Wait(() => false, 3);
                Assert.Single(outbox(), sent);
                Assert.DoesNotContain(blocked, outbox());
                DataRow row = report().Select("MobileNo='" + sent + "'").Single();
                Assert.Equal(name, row["GroupName"]);
                Assert.Equal("Y", row["Status"]);

                Today(Field<DateTimePicker>(f, "Schedulertodate"));
                DataGridView reportGrid = Field<DataGridView>(f, "dgvSchedulerReport");
                Assert.Equal(" Failed ", reportGrid.Rows[Row(reportGrid, "MobileNo", refused)].Cells["Status"].Value);
                Field<ToolStripButton>(f, "btnSchedulerFailureList").PerformClick();
                Assert.Contains(refused, Cells(grid, "SchedulerMobileNo"));
                Assert.DoesNotContain(sent, Cells(grid, "SchedulerMobileNo"));

                ui.Boxes.Clear();
                Field<ToolStripButton>(f, "btnClearSchedule").PerformClick();
                Field<ToolStripButton>(f, "btnRemoveSchedule").PerformClick();
                Assert.Equal(new[] { "Select the Date To Delete!!" }, ui.Boxes);
                Assert.Empty(report().Select("MobileNo IN ('" + sent + "','" + refused + "')"));
                Assert.Equal(-1, Row(reportGrid, "MobileNo", sent));

                // The skipped row stays due: it is marked here, so no later form sends it.
                schedules.UpdateScheduledMessages_IDWise(int.Parse(schedules.getScheduledMessages(dayStart, dayEnd).Select("MobileNo='" + blocked + "'").Single()["ID"].ToString()));
                new BlockedList().DeleteBlockedList(blocked, 'S');
            });
        }

        [Fact]
        public void The_scheduler_list_is_cleaned_exported_and_imported_back_under_the_names_the_save_reads()
        {
            string a = DataTests.Number(), b = DataTests.Number();
            ui.SavePath = Path.Combine(Path.GetTempPath(), "scheduler-" + a + ".txt");
            ui.Run(f =>
            {
                DataGridView grid = Field<DataGridView>(f, "dgvSchedulerMobileNos");
                Show(f, "faTabStripItem2");
                Click(f, "btnSchedulerClear");
                grid.Rows.Add("Asha", a);
                grid.Rows.Add("Asha", a);
                grid.Rows.Add("Bala", b);
                Click(f, "btnRemoveDuplicates");
                Assert.Equal(new[] { a, b }, Cells(grid, "SchedulerMobileNo"));
                Click(f, "btnSchedulerExport");
                Assert.Equal("Asha," + a + "\r\nBala," + b + "\r\n", File.ReadAllText(ui.SavePath));

                grid.ClearSelection();
                Click(f, "btnSchedulerDelete");
                Assert.Equal(" Please Select The Row Before Deleting", Field<Control>(f, "lblSchedulererrormsg").Text);
                Select(grid, "SchedulerMobileNo", b);
                Click(f, "btnSchedulerDelete");
                Assert.Equal(new[] { a }, Cells(grid, "SchedulerMobileNo"));
                Click(f, "btnSchedulerClear");
                Assert.Empty(Cells(grid, "SchedulerMobileNo"));

                // The wizard: a text file, the name in column 1 and the number in column 2.
                ui.Dialogs.Enqueue(d =>
                {
                    Of<RadioButton>(d, "rdoText").Checked = true;
                    ui.Dialogs.Enqueue(t =>
                    {
                        Of<NumericUpDown>(t, "nmrTgtPos").Value = 2;
                        Press(t, "btnOK");
                    });
                    Press(d, "btnNext");
                });
                Click(f, "btnSchedulerImport");
                Assert.Equal(new[] { "Name", "Mobile No" }, new[] { grid.Columns["SchedulerName"].HeaderText, grid.Columns["SchedulerMobileNo"].HeaderText });
                Assert.Equal(new[] { a, b }, Cells(grid, "SchedulerMobileNo"));
                Assert.Equal(new[] { "Asha", "Bala" }, Cells(grid, "SchedulerName"));
            });
            File.Delete(ui.SavePath);
        }

        [Fact]
        public void Scheduler_pending_rows_of_the_chosen_dates_are_loaded_and_leave_the_pending_list()
        {
            string pending = DataTests.Number();
            new PendingList().insertPendingList(DateTime.Now, "Friends", "Ravi", pending, 'S', "later");
            ui.Run(f =>
            {
                f.displaypending();
                Show(f, "faTabStripItem2");
                // The sending tab's pickers on another day do not matter.
                Field<DateTimePicker>(f, "dtpfromdateforpending").Value = DateTime.Today.AddDays(-3);
                Field<DateTimePicker>(f, "dtpTodateforPending").Value = DateTime.Today.AddDays(-2);
                Click(f, "btnAddSchedulerPendingDateWise");
                DataGridView grid = Field<DataGridView>(f, "dgvSchedulerMobileNos");
                Assert.Equal("Ravi", grid.Rows[Row(grid, "MobileNo", pending)].Cells["SchedulerName"].Value);
                Assert.Empty(new PendingList().getPendingList().Select("MobileNo='" + pending + "'"));
                Assert.DoesNotContain(pending, Cells(Field<DataGridView>(f, "DGVPendingGroupName"), "MobileNo"));
            });
        }

        [Fact]
        public void The_log_shows_todays_entries_clears_a_range_and_lists_the_latest_sent_SMS()
        {
            string number = DataTests.Number();
            ui.Run(f =>
            {
                DataGridView log = Field<DataGridView>(f, "dgvlogdetails");
                Show(f, "faTabStripItem6");
                Click(f, "btnClearStates");
                Show(f, "faTabStripItem3");
                Today(Field<DateTimePicker>(f, "dtptodateforlogtable"));
                Assert.Contains("btnClearStates_Click", Cells(log, "Event"));

                Click(f, "btnClearLog");
                Assert.True(Field<GroupBox>(f, "gboxclearlog").Visible);
                ui.Boxes.Clear();
                Click(f, "btnRemoveLog");
                Assert.Equal(new[] { "Sucessfully Deleted!!" }, ui.Boxes);
                Assert.DoesNotContain("btnClearStates_Click", Cells(log, "Event"));
                Assert.Empty(new Log().getLogTableDetails(DateTime.Today, DateTime.Now).Select("Event='btnClearStates_Click'"));

                // What srv_MessageProcessed stores for each sent SMS.
                new ClsStoreSentSMS().StoreSMS("Asha", number, "hello", Convert.ToString(DateTime.Now));
                Click(f, "btnviewLatestSentsms");
                Assert.Equal(number, Cells(log, "MobileNo")[0]);
            });
        }

        [Fact]
        public void Backup_lists_its_bak_file_and_Restore_from_the_list_brings_the_earlier_data_back()
        {
            string folder = Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N")), before = DataTests.Number(), after = DataTests.Number();
            Directory.CreateDirectory(folder);
            BlockedList blocked = new BlockedList();
            blocked.InsertBlockedList(before, 'N');
            ui.Run(f =>
            {
                DataGridView files = Field<DataGridView>(f, "dgvFileList");
                Show(f, "faTabStripItem4");
                Field<FolderBrowserDialog>(f, "folderBrowserDialog1").SelectedPath = folder;
                Click(f, "btnBackupbrowse");
                Assert.Equal(folder, Field<TextBox>(f, "txtlocation").Text);
                Assert.Equal(0, files.Rows.Count);

                ui.Boxes.Clear();
                Click(f, "btnbackup");
                Assert.Equal(new[] { "Successfully backup created" }, ui.Boxes);
                string file = Cells(files, "fileName").Single();
                Assert.EndsWith(".bak", file);

                blocked.InsertBlockedList(after, 'N');
                ui.Boxes.Clear();
                CellClick(files, "restore", 0);
                Assert.Equal(new[] { file + " File Restored successfully", "Restart the System" }, ui.Boxes);
                Assert.True(ui.ExitAsked);
            });
            DataTable dt = blocked.getBlockedList();
            Assert.Single(dt.Select("BlockedNumbers='" + before + "'"));
            Assert.Empty(dt.Select("BlockedNumbers='" + after + "'"));
            blocked.DeleteBlockedList(before, 'N');
            Directory.Delete(folder, true);
        }
    }
}
