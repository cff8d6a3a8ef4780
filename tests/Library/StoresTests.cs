using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SMS_Library;
using Xunit;

namespace Tests.Library
{
    [Collection("Library files")]
    public class StoresTests
    {
        [Fact]
        public void BlockedListTakesOnlyNewInternationalNumbersAndKeepsThemInItsFile()
        {
            string file = AppDomain.CurrentDomain.BaseDirectory + "BlockedNumbers/BlockedNumbers.txt";
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            ListBox lst = new ListBox();
            BlockedListStorage.RemoveAllNumbersFromListBox(lst);

            Assert.True(BlockedListStorage.AddInBlockedList(lst, "+910000000001"));
            Assert.False(BlockedListStorage.AddInBlockedList(lst, "+910000000001"));   // already there
            Assert.False(BlockedListStorage.AddInBlockedList(lst, "+9100000000"));     // under 13
            Assert.False(BlockedListStorage.AddInBlockedList(lst, "9100000000012"));   // no "+"
            Assert.False(BlockedListStorage.AddInBlockedList(lst, "+91000000000x"));   // not numeric
            Assert.True(BlockedListStorage.AddInBlockedList(lst, "+910000000002"));
            Assert.True(BlockedListStorage.CheckIsItThere("+910000000002"));
            Assert.Equal(new[] { "+910000000001", "+910000000002" }, File.ReadAllLines(file));

            lst.SelectionMode = SelectionMode.MultiExtended;
            lst.SetSelected(0, true);
            BlockedListStorage.RemoveNumbersFromListBox(lst);
            Assert.Equal(new[] { "+910000000002" }, File.ReadAllLines(file));
            BlockedListStorage.RemoveAllNumbersFromListBox(lst);
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void MissedCallsAreStoredAfterAStartThatCouldNotReadTheirFile()
        {
            // The store reads its file once per AppDomain, so a domain of its own starts it here.
            string file = AppDomain.CurrentDomain.BaseDirectory + "MissedCalls";
            File.WriteAllText(file, "not a table");
            AppDomain domain = AppDomain.CreateDomain("MissedCalls", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    domain.DoCallBack(LoadMissedCalls);
                domain.DoCallBack(StoreMissedCall);
                Assert.Equal(1, (int)domain.GetData("rows"));
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(file);
            }
        }

        static void LoadMissedCalls()
        {
            MissedCallsStorage.GetMissedCalls();
        }

        static void StoreMissedCall()
        {
            MissedCallsStorage.StoreCall(new CService("COM9", 1, "", ""), new MissedCallEventArgs(DateTime.Now, "+919812345676"));
            AppDomain.CurrentDomain.SetData("rows", MissedCallsStorage.GetMissedCalls().Rows.Count);
        }

        [Fact]
        public void LoggerWritesOnlyLevelsFromItsOwnUpWithTheirTags()
        {
            string file = Path.GetTempFileName();
            CLogger log = new CLogger();
            log.SetStream(file);
            log.Level = CLogger.LogLevel.LOG_WARNING;
            log.Log(CLogger.LogLevel.LOG_INFO, "quiet");
            log.Log(CLogger.LogLevel.LOG_ERROR, "loud");
            log.Log(CLogger.LogLevel.LOG_SPLINFO, "special");
            string text;
            using (StreamReader reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                text = reader.ReadToEnd();
            Assert.DoesNotContain("quiet", text);
            Assert.Contains(">> ERROR: ", text);
            Assert.Contains(" loud", text);
            Assert.Contains(">> SPLINFO: ", text);
        }

        [Fact]
        public void ReportIsSavedAndReadBack()
        {
            DateTime when = new DateTime(2026, 12, 13, 10, 30, 0);
            CService.AllReport = new List<SmsReportModel> {
                new SmsReportModel("COM4", "Asha", "+910000000001", when, true, "hello"),
                new SmsReportModel("COM4", "", "+910000000002", when, false, "hi") };
            SmsReportModel.SaveReport();
            CService.AllReport = new List<SmsReportModel>();

            List<SmsReportModel> report = SmsReportModel.ReadReport();
            Assert.Equal(2, report.Count);
            Assert.Equal("Asha", report[0].PersonName);
            Assert.True(report[0].Status);
            Assert.False(report[1].Status);
            Assert.Equal("+910000000002", report[1].Destination);
            Assert.Equal(when, report[1].datetime);
            Assert.Null(SmsReportModel.ReadReport(Path.Combine(Path.GetTempPath(), "no-such-report")));
        }
    }
}
