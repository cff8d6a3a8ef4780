using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using SMS_Library;
using Xunit;

namespace Tests.Account
{
    /// <summary>
    /// Starts stubs/smsservice at the library's default service address unless something already listens there,
    /// and stops it at the end. The admin login is read from the stand-in's seed file.
    /// </summary>
    public class SmsServiceFixture : IDisposable
    {
        public readonly string AdminName, AdminPassword;
        readonly Process standIn;

        public SmsServiceFixture()
        {
            string dir = Repo.Dir("stubs/smsservice");
            string admins = Path.Combine(dir, "admins.txt");
            string[] admin = File.ReadAllLines(admins)[0].Split(' ');
            AdminName = admin[0];
            AdminPassword = admin[1];
            if (Listening()) return;
            Run("build -nologo -v q -c Debug -nodeReuse:false -clp:NoSummary \"" + dir + "\"").WaitForExit();
            standIn = Run("\"" + Path.Combine(dir, "bin", "Debug", "net10.0", "SmsServiceStandIn.dll") + "\" \"" + admins + "\"");
            for (int i = 0; i < 300 && !Listening(); i++)
                if (standIn.WaitForExit(100)) throw new InvalidOperationException("smsservice stand-in exited: " + standIn.ExitCode);
        }

        static Process Run(string args)
        {
            return Process.Start(new ProcessStartInfo("dotnet", args) { UseShellExecute = false });
        }

        // The port of the library's WebService URL setting (http://127.0.0.1:18080/Service1.asmx).
        static bool Listening()
        {
            try { using (new TcpClient("127.0.0.1", 18080)) return true; }
            catch (SocketException) { return false; }
        }

        public void Dispose()
        {
            if (standIn != null && !standIn.HasExited) { standIn.Kill(); standIn.WaitForExit(); }
        }
    }

    public class AccountTests : IClassFixture<SmsServiceFixture>
    {
        readonly SmsServiceFixture service;

        public AccountTests(SmsServiceFixture service)
        {
            this.service = service;
        }

        // A fresh user for each test, so a stand-in that was already running keeps working.
        static string Register(string password)
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 10);
            new UserInfo().InsertNewUser("U" + id, "u" + id, password, "Asha", "Rao", 30, "F", "engineer", "1 Main Road", "Chennai", "TN",
                "India", "9" + id, "600001", id + "@example.org", "Acme", "2 Main Road", "0441234567", "lead", "", "Prepaid", DateTime.Today);
            return id;
        }

        [Fact]
        public void AdminLoginReturnsTheAdminRow()
        {
            DataTable t = new AdminDetails().checkLogin(service.AdminName, service.AdminPassword);
            Assert.Equal(service.AdminName, ((DataRow)Assert.Single(t.Rows))["username"]);
        }

        [Fact]
        public void RegisteredUserLogsIn()
        {
            string id = Register("secret");
            DataTable t = new UserInfo().checkLoginDetails("u" + id, "secret");
            Assert.Equal("U" + id, ((DataRow)Assert.Single(t.Rows))["userId"]);
        }

        [Fact]
        public void LoginWithWrongPasswordGetsNoRow()
        {
            string id = Register("secret");
            Assert.Empty(new UserInfo().checkLoginDetails("u" + id, "wrong").Rows);
        }

        [Fact]
        public void UpdatedPointsAddUp()
        {
            string id = Register("secret");
            UserPoints points = new UserPoints();
            points.updatepoints("U" + id, "SMS", 100, DateTime.Today, DateTime.Today.AddDays(30), true);
            points.updatepoints("U" + id, "SMS", 50, DateTime.Today, DateTime.Today.AddDays(30), true);
            Assert.Equal(150, ((DataRow)Assert.Single(points.getUserPoints("U" + id, "SMS").Rows))["Points"]);
        }

        [Fact]
        public void SendDetailsReachTheUsersReport()
        {
            string id = Register("secret");
            new UserSendDetails().InserUserSendDetails("u" + id, "secret", "9876543210", "Hello", 'S');
            DataRow row = (DataRow)Assert.Single(new UserReport().getUserReport("U" + id).Rows);
            Assert.Equal("9876543210", row["PhoneNo"]);
            Assert.Equal("Hello", row["Message"]);
        }

        [Fact]
        public void ReportByDateTimeKeepsOnlyTheRange()
        {
            string id = Register("secret");
            new UserSendDetails().InserUserSendDetails("u" + id, "secret", "9876543210", "Hello", 'S');
            UserReport report = new UserReport();
            Assert.Single(report.getReportByDateTime("U" + id, DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1)).Rows);
            Assert.Empty(report.getReportByDateTime("U" + id, DateTime.Now.AddDays(-2), DateTime.Now.AddDays(-1)).Rows);
        }
    }
}
