using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ADVANCEDSMSALL;
using Tests.Library;
using Xunit;

namespace Tests.Program
{
    /// <summary>
    /// The sending tab (connect, send, single SMS, report, blocked and pending numbers) through
    /// frmMain's handlers, with the GSM modem and SQL Server stand-ins running.
    /// </summary>
    [Collection("Program database")]
    public class SendingTests : IClassFixture<SendingForm>
    {
        static readonly DateTime dayStart = DateTime.Today, dayEnd = DateTime.Today.AddDays(1).AddMinutes(-1);
        readonly SendingForm ui;

        public SendingTests(SendingForm ui) { this.ui = ui; }

        internal static T Field<T>(frmMain form, string name)
        {
            return (T)typeof(frmMain).GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Clicks as the user does: nothing happens unless the button is shown and enabled.
        /// </summary>
        internal static void Click(frmMain form, string button)
        {
            object b = Field<object>(form, button);
            if (b is Button) ((Button)b).PerformClick(); else ((ToolStripItem)b).PerformClick();
        }

        internal static bool Wait(Func<bool> condition, int seconds = 30)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end && !condition(); )
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        static void Rows(frmMain f, params string[] numbers)
        {
            DataGridView grid = Field<DataGridView>(f, "dgvAddressList");
            foreach (string number in numbers)
                grid.Rows.Add("N" + number, number);
        }

        static string[] Sent(SendingForm ui) { return ui.Modem.Outbox().Select(l => l[0]).ToArray(); }

        static string[] GridNumbers(frmMain f)
        {
            return Field<DataGridView>(f, "dgvAddressList").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells["MobileNo"].Value.ToString()).ToArray();
        }

        [Fact]
        public void Disconnect_and_Connect_drive_the_label_and_the_buttons()
        {
            ui.Run(f =>
            {
                Click(f, "btnDisconnect");
                Assert.True(Wait(() => Field<Control>(f, "lblErrorMsg").Text == "Device Disconnected" && Field<Button>(f, "btnConnect").Enabled));
                Assert.False(Field<Button>(f, "btnSend").Enabled);
                Assert.False(Field<Button>(f, "btnDisconnect").Enabled);
                ui.Connect(f);
                Assert.False(Field<Button>(f, "btnConnect").Enabled);
                // The sending queue is made once per connection, not on every tick of timer1.
                DataTable queue = Field<DataTable>(f, "dtresultTableforSMSSending");
                Wait(() => false, 2);
                Assert.Same(queue, Field<DataTable>(f, "dtresultTableforSMSSending"));
            });
        }

        [Fact]
        public void Send_skips_the_blocked_number_and_reports_each_message_with_its_group()
        {
            string a = DataTests.Number(), b = DataTests.Number(), blocked = DataTests.Number(), group = "G" + DataTests.Number();
            ui.Run(f =>
            {
                Field<ListBox>(f, "btnRemoveDuplicatesforsendingsms").Items.Add(blocked);
                Rows(f, a, blocked, b);
                Field<ComboBox>(f, "cmbgroups").Text = group;
                Field<TextBox>(f, "txtMessage").Text = "Hello " + group;
                Click(f, "btnSend");
                Assert.True(Wait(() => Sent(ui).Contains(b) && Field<Button>(f, "btnSend").Enabled));
                Field<ListBox>(f, "btnRemoveDuplicatesforsendingsms").Items.Remove(blocked);

                Assert.DoesNotContain(blocked, Sent(ui));
                Assert.Single(Sent(ui), a);
                Assert.Equal("Sent : 2", Field<Label>(f, "lblSentMsg").Text);
                DataTable report = new SMSReport().getSMSSentDetails(dayStart, dayEnd, 'N');
                foreach (string number in new[] { a, b })
                {
                    DataRow row = report.Select("MobileNo='" + number + "'").Single();
                    Assert.Equal(group, row["GroupName"]);
                    Assert.Equal("Y", row["Status"]);
                    Assert.Equal("N" + number, row["PersonName"]);
                    Assert.Single(new ClsStoreSentSMS().GetStoreSMS().Select("MobileNo='" + number + "'"));
                }
                Assert.Empty(report.Select("MobileNo='" + blocked + "'"));
                Assert.Contains("Sent To " + b, Field<TextBox>(f, "txtStatus").Text);
                Assert.Contains(Application.OpenForms.Cast<Form>(), o => o.GetType().Name == "BalloonWindow" && o.Text.Contains("Sent To " + b));
            });
        }

        [Fact]
        public void The_cell_check_refuses_a_nine_digit_number()
        {
            ui.Run(f =>
            {
                DataGridView grid = Field<DataGridView>(f, "dgvAddressList");
                Control label = Field<Control>(f, "lblErrorMsg");
                grid.Focus();
                grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells["MobileNo"];
                // A key typed in the grid arms the check (Escape disarms it once).
                typeof(frmMain).GetField("cancelvalidatecell", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, false);
                grid.BeginEdit(true);
                grid.EditingControl.Text = "981234567";
                Assert.False(grid.EndEdit());
                Assert.Equal(" Please Enter Valid MobileNo", label.Text);
                grid.EditingControl.Text = "9812345678";
                Assert.True(grid.EndEdit());
                Assert.Equal("", label.Text);
            });
        }

        [Fact]
        public void Pause_holds_the_run_Resume_goes_on_and_Stop_puts_the_unsent_rows_in_the_pending_list()
        {
            string[] numbers = Enumerable.Range(0, 6).Select(i => DataTests.Number()).ToArray();
            ui.Run(f =>
            {
                Rows(f, numbers);
                Field<TextBox>(f, "txtMessage").Text = "Run";
                Click(f, "btnSend");
                Assert.True(Wait(() => Sent(ui).Intersect(numbers).Any()));
                Click(f, "btnPause");
                Assert.True(Field<Button>(f, "btnResume").Enabled);
                Wait(() => false, 3);
                int paused = Sent(ui).Intersect(numbers).Count();
                Wait(() => false, 2);
                Assert.Equal(paused, Sent(ui).Intersect(numbers).Count());

                Click(f, "btnResume");
                Assert.True(Field<Button>(f, "btnPause").Enabled);
                Assert.False(Field<Button>(f, "btnSend").Enabled);
                Assert.True(Wait(() => Sent(ui).Intersect(numbers).Count() > paused));
                Click(f, "btnStop");
                Assert.Empty(GridNumbers(f));
                Wait(() => false, 3);
                string[] sent = Sent(ui).Intersect(numbers).ToArray();
                DataTable pending = new PendingList().getPendingList();
                string[] queued = numbers.Where(n => pending.Select("MobileNo='" + n + "' AND TypeofPendingNumbers='N'").Length == 1).ToArray();
                Assert.NotEmpty(queued);
                Assert.Equal(numbers, sent.Concat(queued).OrderBy(n => Array.IndexOf(numbers, n)));
            });
        }

        [Fact]
        public void Delete_rows_Remove_duplicates_and_Clear_edit_the_address_list()
        {
            string a = DataTests.Number(), b = DataTests.Number(), c = DataTests.Number();
            ui.Run(f =>
            {
                DataGridView grid = Field<DataGridView>(f, "dgvAddressList");
                Rows(f, a, b, a, c);
                grid.ClearSelection();
                grid.Rows[3].Selected = true;
                Click(f, "btnDelete");
                Assert.Equal(new[] { a, b, a }, GridNumbers(f));
                Click(f, "btnRevDuplicates");
                Assert.Equal(new[] { a, b }, GridNumbers(f));
                Field<TextBox>(f, "txtMessage").Text = "Hello";
                Assert.Equal("Count:5", Field<Label>(f, "lblCount").Text);
                Click(f, "btnClear");
                Assert.Empty(GridNumbers(f));
                Assert.Equal("", Field<TextBox>(f, "txtMessage").Text);
                Assert.Equal("Count:", Field<Label>(f, "lblCount").Text);
            });
        }

        [Fact]
        public void Send_Single_SMS_reaches_the_modem_and_asks_for_both_fields()
        {
            string number = DataTests.Number();
            ui.Run(f =>
            {
                ui.Boxes.Clear();
                Click(f, "btnSendSingle");
                Assert.Equal(new[] { "Please Enter the Mobile no and message!!" }, ui.Boxes);
                Field<TextBox>(f, "txtmobilenosingle").Text = number;
                Field<TextBox>(f, "txtmsgSingle").Text = "Just one";
                Click(f, "btnSendSingle");
                Assert.Equal("Sent", ui.Boxes.Last());
                Assert.Contains(ui.Modem.Outbox(), l => l[0] == number && l[3] == "Just one");
                Click(f, "btnClearSingle");
            });
        }

        [Fact]
        public void The_report_shows_a_refused_number_as_failed_loads_it_again_and_is_removed()
        {
            string good = DataTests.Number(), refused = DataTests.Number();
            ui.Modem.Refuse(refused);
            ui.Run(f =>
            {
                Rows(f, refused, good);
                Field<TextBox>(f, "txtMessage").Text = "Report";
                Click(f, "btnSend");
                Assert.True(Wait(() => Sent(ui).Contains(good) && Field<Button>(f, "btnSend").Enabled));
                Assert.Equal("Failed : 1", Field<Label>(f, "lblFailedMsg").Text);
                DataGridView report = Field<DataGridView>(f, "dgvReport");
                Func<string, string> status = n => report.Rows.Cast<DataGridViewRow>().Single(r => !r.IsNewRow && r.Cells["MobileNo"].Value.ToString() == n).Cells["Status"].Value.ToString();
                Assert.Equal(" Failed ", status(refused));
                Assert.Equal(" Sent ", status(good));

                Click(f, "btnfailurelist");
                Assert.Contains(refused, GridNumbers(f));
                Assert.DoesNotContain(good, GridNumbers(f));

                ui.Boxes.Clear();
                Click(f, "btnClearReport");
                Click(f, "btnRemoveReport");
                Assert.Equal(new[] { "Select From Date and To Date!!", "Successfully Deleted!!" }, ui.Boxes);
                Assert.Empty(new SMSReport().getSMSSentDetails(dayStart, dayEnd, 'N').Select("MobileNo='" + refused + "'"));
                Assert.DoesNotContain(report.Rows.Cast<DataGridViewRow>(), r => !r.IsNewRow && r.Cells["MobileNo"].Value.ToString() == good);
            });
        }

        [Fact]
        public void Blocked_numbers_are_added_and_removed_for_each_screen_and_kept()
        {
            string number = DataTests.Number(), scheduled = DataTests.Number();
            ui.Run(f =>
            {
                ListBox list = Field<ListBox>(f, "btnRemoveDuplicatesforsendingsms"), schedulerList = Field<ListBox>(f, "lstSchedulerBlockedNumbers");
                TabControl tabs = Field<TabControl>(f, "tabstripreplymessages");
                Field<TextBox>(f, "txtMobileNo").Text = number;
                Click(f, "btnAdd");
                tabs.SelectedTab = Field<TabPage>(f, "faTabStripItem2");
                Field<TextBox>(f, "txtSchedulerMobileNo").Text = scheduled;
                Click(f, "btnAddSchedulerMobileNo");
                Assert.Single(new BlockedList().getBlockedList().Select("BlockedNumbers='" + number + "' AND TypeofBlockedNumbers='N'"));
                // What the start reads: the stored lists.
                f.displayblockedlist();
                Assert.Equal(new[] { true, false }, new[] { number, scheduled }.Select(n => list.Items.Contains(n)));
                Assert.Equal(new[] { false, true }, new[] { number, scheduled }.Select(n => schedulerList.Items.Contains(n)));

                schedulerList.SelectedItem = scheduled;
                Click(f, "btnRemoveSchedulerMobileNo");
                tabs.SelectedTab = Field<TabPage>(f, "faTabStripItem1");
                list.SelectedItem = number;
                Click(f, "btnRemove");
                f.displayblockedlist();
                Assert.DoesNotContain(number, list.Items.Cast<string>());
                Assert.DoesNotContain(scheduled, schedulerList.Items.Cast<string>());
            });
        }

        [Fact]
        public void Pending_rows_are_exported_and_loaded_into_the_address_list()
        {
            string sending = DataTests.Number(), scheduler = DataTests.Number();
            new PendingList().insertPendingList(DateTime.Now, "Friends", "Asha", sending, 'N', "later");
            new PendingList().insertPendingList(DateTime.Now, "Friends", "Ravi", scheduler, 'S', "later");
            ui.SavePath = Path.Combine(Path.GetTempPath(), "pending-" + sending + ".txt");
            ui.Run(f =>
            {
                f.displaypending();
                Click(f, "btnExportPending");
                Assert.Contains(sending, File.ReadAllText(ui.SavePath));

                Click(f, "btnPendingList");
                DataGridView grid = Field<DataGridView>(f, "dgvAddressList");
                Assert.Contains(sending, GridNumbers(f));
                Assert.DoesNotContain(scheduler, GridNumbers(f));
                Assert.Equal("Asha", grid.Rows.Cast<DataGridViewRow>().Single(r => !r.IsNewRow && r.Cells["MobileNo"].Value.ToString() == sending).Cells["PersonName"].Value);
                DataTable pending = new PendingList().getPendingList();
                Assert.Empty(pending.Select("MobileNo='" + sending + "'"));
                Assert.Single(pending.Select("MobileNo='" + scheduler + "'"));
            });
            File.Delete(ui.SavePath);
        }
    }
}
