using System;
using System.Data;
using System.IO;
using System.Linq;
using ADVANCEDSMSALL;
using Xunit;

namespace Tests.Program
{
    /// <summary>
    /// The program's data classes through the SQL Server stand-in (started beforehand on 127.0.0.1:14330,
    /// as tests/run.sh does), each as the form uses it.
    /// </summary>
    [Collection("Program database")]
    public class DataTests
    {
        static readonly Random random = new Random();
        static readonly DateTime dayStart = DateTime.Today, dayEnd = DateTime.Today.AddDays(1).AddMinutes(-1);

        internal static string Number() { lock (random) return "9" + random.Next(100000000, 999999999); }

        [Fact]
        public void PendingList_keeps_both_kinds_and_deletes_one_kind_by_date()
        {
            PendingList pending = new PendingList();
            string sending = Number(), scheduler = Number();
            pending.insertPendingList(DateTime.Now, "", "Asha", sending, 'N', "hello");
            pending.insertPendingList(DateTime.Now, "Friends", "Ravi", scheduler, 'S', "later");

            DataTable dt = pending.getPendingList();
            Assert.Equal(DBNull.Value, dt.Select("MobileNo='" + sending + "'").Single()["GroupName"]);
            dt.DefaultView.RowFilter = "TypeofPendingNumbers='S'";
            DataTable onlyS = dt.DefaultView.ToTable();
            Assert.Single(onlyS.Select("MobileNo='" + scheduler + "'"));
            Assert.Empty(onlyS.Select("MobileNo='" + sending + "'"));

            pending.DeletePendingList_DateWise(dayStart, dayEnd, 'S');
            dt = pending.getPendingList();
            Assert.Empty(dt.Select("MobileNo='" + scheduler + "'"));
            Assert.Single(dt.Select("MobileNo='" + sending + "'"));
        }

        [Fact]
        public void Groups_lists_each_group_once_and_deletes_members_and_groups()
        {
            Groups groups = new Groups();
            string group = "G" + Number();
            groups.InsertGroupNames(0, group, "Asha", Number());
            groups.InsertGroupNames(0, group, "Ravi", Number());

            Assert.Single(groups.getgroups().Select("GroupName='" + group + "'"));
            DataRow[] members = groups.getGroupNames().Select("GroupName='" + group + "'");
            Assert.Equal(new[] { "Asha", "Ravi" }, members.Select(r => r["PersonName"].ToString()).OrderBy(n => n));

            DataTable left = groups.DeleteGroupNames(int.Parse(members[0]["Id"].ToString()));
            Assert.Single(left.Select("GroupName='" + group + "'"));
            Assert.Empty(groups.DeleteGroups(group).Select("GroupName='" + group + "'"));
        }

        [Fact]
        public void Log_reads_the_day_back_and_clears_it()
        {
            Log log = new Log();
            string module = "M" + Number();
            log.InsertLogTable(module, "Information", "btnTest_Click", "ref");

            DataRow row = log.getLogTableDetails(dayStart, dayEnd).Select("Module='" + module + "'").Single();
            Assert.Equal("ref", row["UpdateReference"]);

            log.DeleteLogDetails(dayStart, dayEnd);
            Assert.Empty(log.getLogTableDetails(dayStart, dayEnd).Select("Module='" + module + "'"));
        }

        [Fact]
        public void SMSStorage_adds_with_id_0_updates_by_id_and_deletes()
        {
            SMSStorage storage = new SMSStorage();
            string title = "T" + Number();
            storage.InsertSMSStorage(0, title, "first");
            int id = int.Parse(storage.getSMSStorage().Select("Title='" + title + "'").Single()["ID"].ToString());

            storage.InsertSMSStorage(id, title, "second");
            DataTable dt = storage.getSMSStorage();
            dt.DefaultView.RowFilter = "ID=" + id;
            Assert.Equal("second", dt.DefaultView.ToTable().Rows.Cast<DataRow>().Single()["Message"]);

            storage.DeleteSMSStorage(id);
            Assert.Empty(storage.getSMSStorage().Select("Title='" + title + "'"));
        }

        [Fact]
        public void BlockedList_keeps_sending_and_scheduler_numbers_apart()
        {
            BlockedList blocked = new BlockedList();
            string number = Number();
            blocked.InsertBlockedList(number, 'N');

            DataTable dt = blocked.getBlockedList();
            Assert.Single(dt.Select("TypeofBlockedNumbers='N' AND BlockedNumbers='" + number + "'"));
            Assert.Empty(dt.Select("TypeofBlockedNumbers='S' AND BlockedNumbers='" + number + "'"));

            blocked.DeleteBlockedList(number, 'S');
            Assert.Single(blocked.getBlockedList().Select("BlockedNumbers='" + number + "'"));
            blocked.DeleteBlockedList(number, 'N');
            Assert.Empty(blocked.getBlockedList().Select("BlockedNumbers='" + number + "'"));
        }

        [Fact]
        public void SMSReport_reads_by_type_and_clears_only_the_sending_report()
        {
            SMSReport report = new SMSReport();
            string sent = Number(), failed = Number();
            report.InsertUserSentDetails("COM4", "Asha", DateTime.Now, "hello", sent, true, 'N', "Friends");
            report.InsertUserSentDetails("COM4", "Ravi", DateTime.Now, "later", failed, false, 'S', "Evening");

            Assert.Equal("Y", report.getSMSSentDetails(dayStart, dayEnd, 'N').Select("MobileNo='" + sent + "'").Single()["Status"]);
            DataRow row = report.getSMSSentDetails(dayStart, dayEnd, 'S').Select("MobileNo='" + failed + "'").Single();
            Assert.Equal("N", row["Status"]);
            Assert.Equal("Evening", row["GroupName"]);

            report.DeleteSentSMSDetails(dayStart, dayEnd);
            Assert.Empty(report.getSMSSentDetails(dayStart, dayEnd, 'N').Select("MobileNo='" + sent + "'"));
            Assert.Single(report.getSMSSentDetails(dayStart, dayEnd, 'S').Select("MobileNo='" + failed + "'"));
            report.DeleteScheduleReport(dayStart, dayEnd, "S");
            Assert.Empty(report.getSMSSentDetails(dayStart, dayEnd, 'S').Select("MobileNo='" + failed + "'"));
        }

        [Fact]
        public void StatesandProvider_gives_the_generator_its_starting_numbers()
        {
            StatesandProvider states = new StatesandProvider();
            string state = "S" + Number();
            states.InsertStates(0, state);
            int stateId = int.Parse(states.getStates().Select("StateName='" + state + "'").Single()["StateId"].ToString());
            states.InsertStatesandProvider(0, stateId, "Airtel", "98450");

            DataTable dt = states.getStatesandporvider();
            dt.DefaultView.RowFilter = "StateName= '" + state + "' AND ProviderName='Airtel'";
            DataRow row = dt.DefaultView.ToTable().Rows.Cast<DataRow>().Single();
            Assert.Equal("98450", row["StartingNumber"]);

            states.InsertStatesandProvider(int.Parse(row["Id"].ToString()), stateId, "Airtel", "98451");
            Assert.Equal("98451", states.getStatesandporvider().Select("StateName='" + state + "'").Single()["StartingNumber"]);
        }

        [Fact]
        public void ScheduledMessages_returns_todays_rows_until_marked()
        {
            ScheduledMessages scheduled = new ScheduledMessages();
            string number = Number();
            scheduled.InsertScheduledMessages(DateTime.Now.AddMinutes(-1), DateTime.Now.AddHours(1), "Friends", "Asha", number, "Meeting", "Evening");

            DataRow row = scheduled.getScheduledMessages(dayStart, dayEnd).Select("MobileNo='" + number + "'").Single();
            Assert.Equal("Evening", row["SchedulerName"]);
            Assert.True(DateTime.Parse(row["Fromdate"].ToString()) <= DateTime.Now && DateTime.Now <= DateTime.Parse(row["Todate"].ToString()));

            scheduled.UpdateScheduledMessages_IDWise(int.Parse(row["ID"].ToString()));
            Assert.Empty(scheduled.getScheduledMessages(dayStart, dayEnd).Select("MobileNo='" + number + "'"));
        }

        [Fact]
        public void ClsStoreSentSMS_lists_the_latest_sent_first()
        {
            ClsStoreSentSMS store = new ClsStoreSentSMS();
            string number = Number();
            store.StoreSMS("Asha", number, "hello", Convert.ToString(DateTime.Now));

            DataRow row = store.GetStoreSMS().Rows[0];
            Assert.Equal(number, row["MobileNo"]);
            Assert.Equal("hello", row["Message"]);
        }

        [Fact]
        public void Backup_writes_a_bak_file_that_restore_brings_back()
        {
            backup objbackup = new backup();
            BlockedList blocked = new BlockedList();
            string folder = Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string before = Number(), after = Number();
            blocked.InsertBlockedList(before, 'N');

            objbackup.Backup_Database(folder);
            string file = Directory.GetFiles(folder).Single(f => f.Contains(".bak"));
            blocked.InsertBlockedList(after, 'N');
            objbackup.Restore_Database(file);

            DataTable dt = blocked.getBlockedList();
            Assert.Single(dt.Select("BlockedNumbers='" + before + "'"));
            Assert.Empty(dt.Select("BlockedNumbers='" + after + "'"));
            Directory.Delete(folder, true);
        }
    }
}
