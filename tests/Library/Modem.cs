using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Tests.Library
{
    /// <summary>
    /// One GSM modem stand-in (stubs/gsm-modem) on a pty of its own, with a fresh state folder.
    /// The test process needs LD_PRELOAD of the pty shim (tests/run.sh sets it).
    /// </summary>
    sealed class Modem : IDisposable
    {
        public readonly string Port, State;
        readonly string pid;

        public Modem(string options = "")
        {
            State = Path.Combine(Path.GetTempPath(), "modem-" + Guid.NewGuid().ToString("N"));
            Port = Path.Combine(State, "COM9");
            Directory.CreateDirectory(State);
            Process start = Process.Start(new ProcessStartInfo("sh", Repo.Dir("stubs/gsm-modem") + "/start.sh " + Port + " " + State + " " + options)
                { UseShellExecute = false, RedirectStandardOutput = true });
            pid = start.StandardOutput.ReadLine();
            start.WaitForExit();
        }

        /// <summary>
        /// Lines of the outbox: recipient, flash|normal, 7bit|8bit|ucs2, text.
        /// </summary>
        public string[][] Outbox()
        {
            string file = Path.Combine(State, "outbox.txt");
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToArray() : new string[0][];
        }

        public void Inject(string content)
        {
            File.WriteAllText(Path.Combine(State, "spool", Guid.NewGuid().ToString("N")), content);
        }

        public void Refuse(string number)
        {
            File.AppendAllText(Path.Combine(State, "refuse.txt"), number + "\n");
        }

        public static bool WaitFor(Func<bool> condition, int seconds = 30)
        {
            for (int i = 0; i < seconds * 10 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }

        public void Dispose()
        {
            Process.Start("kill", pid).WaitForExit();
        }
    }
}
