using System;
using System.Diagnostics;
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
    /// The program's tests share the database, and the form's start connects a CService (whose
    /// Connect sets static flags other connections read): they run on their own, after the rest.
    /// </summary>
    [CollectionDefinition("Program database", DisableParallelization = true)]
    public class ProgramCollection { }

    [Collection("Program database")]
    public class FormTests
    {
        static T Field<T>(frmMain form, string name)
        {
            return (T)typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void frmMain_shows_the_pending_list_and_the_sending_blocked_numbers()
        {
            string pending = DataTests.Number(), schedulerPending = DataTests.Number(), blocked = DataTests.Number(), schedulerBlocked = DataTests.Number();
            new PendingList().insertPendingList(DateTime.Now, "Friends", "Asha", pending, 'N', "hello");
            new PendingList().insertPendingList(DateTime.Now, "Evening", "Ravi", schedulerPending, 'S', "hi");
            new BlockedList().InsertBlockedList(blocked, 'N');
            new BlockedList().InsertBlockedList(schedulerBlocked, 'S');

            // On a thread of its own, so the Windows Forms synchronization context the form
            // installs stays off the test runner's threads.
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    using (frmMain form = new frmMain())
                    {
                        form.Show();
                        Application.DoEvents();
                        DataGridView grid = Field<DataGridView>(form, "DGVPendingGroupName");
                        Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => !r.IsNewRow && (string)r.Cells["MobileNo"].Value == pending);
                        Assert.False(grid.Columns["TypeofPendingNumbers"].Visible);
                        DataGridView scheduler = Field<DataGridView>(form, "dgvSchedulerPending");
                        Assert.Contains(scheduler.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["MobileNo"].Value == schedulerPending);
                        Assert.DoesNotContain(scheduler.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["MobileNo"].Value == pending);
                        string[] list = Field<ListBox>(form, "btnRemoveDuplicatesforsendingsms").Items.Cast<object>().Select(o => o.ToString()).ToArray();
                        Assert.Contains(blocked, list);
                        Assert.DoesNotContain(schedulerBlocked, list);
                        form.Close();
                    }
                }
                catch (Exception e) { failure = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) throw new Exception("frmMain", failure);
        }

        [Fact]
        public void The_port_scan_finds_the_modem_on_the_first_port_and_closes_the_others()
        {
            using (Modem modem = new Modem())
            {
                // A port that opens but does not answer OK: a pty whose other end echoes.
                string echoing = Path.Combine(modem.State, "COM8");
                Process socat = Process.Start("socat", "PTY,link=" + echoing + ",raw,echo=0 EXEC:cat");
                try
                {
                    Assert.True(Modem.WaitFor(() => File.Exists(echoing), 5));
                    // The machine's ports as the class reads them once, the modem's first.
                    typeof(ClsConnectionAuomation).GetField("PortAll", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new[] { modem.Port, echoing });
                    string found = null;
                    Thread thread = new Thread(() =>
                    {
                        // Its message box is answered from the box's own loop.
                        System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
                        answer.Tick += (s, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray()) box.Close(); };
                        answer.Start();
                        found = new ClsConnectionAuomation().Connection();
                        answer.Dispose();
                    });
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    thread.Join();
                    Assert.Equal(modem.Port, found);
                    Assert.DoesNotContain(ClsConnectionAuomation.port, p => p.IsOpen);
                }
                finally { socat.Kill(); }
            }
        }
    }
}
