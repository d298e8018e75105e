/*
 * Checks the file log singleton: which levels reach the day's file, and that reports from several
 * threads all arrive while Active is on and none arrive after it is off. It also checks how the
 * file name is built from DiagDir and the date. Each test points DiagDir at its own folder and
 * ends with Dispose, because the singleton lives on from one test to the next.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Brarador;
using Xunit;

namespace OekoTempPPC.Tests
{
    public class FileDiagnoseRqTests
    {
        [Fact]
        public void AtWarningErrorsAndWarningsReachTheDaysFileButNoInfo()
        {
            string dir = Path.Combine(Path.GetTempPath(), "oekoTempDiag" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            FileDiagnoseRq log = FileDiagnoseRq.Instance;
            log.DiagDir = dir;
            log.VerboseLevel = VerboseLevel.Warning;
            log.Start();
            // Gives the started log time before the reports are made.
            Thread.Sleep(500);
            log.ReportError("error one");
            log.ReportWarning("warning one");
            log.ReportInfo("info one");
            // The file is read only after Dispose, and the test expects every report to be in it
            // by then.
            log.Dispose();

            string text = File.ReadAllText(Path.Combine(dir, "Diag_" + DateTime.Now.ToShortDateString() + ".log"));
            Assert.Contains("-E:error one", text);
            Assert.Contains("-W:warning one", text);
            Assert.DoesNotContain("info one", text);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ActiveStartsAndStopsAndReportsFromSeveralThreadsAllReachTheFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "oekoTempDiag" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            FileDiagnoseRq log = FileDiagnoseRq.Instance;
            log.DiagDir = dir;
            log.VerboseLevel = VerboseLevel.Error;
            log.Active = true;
            Thread[] writers = new Thread[4];
            for (int t = 0; t < writers.Length; t++)
            {
                // 4 threads each make 5000 reports, which gives the 20000 lines checked below.
                writers[t] = new Thread(() => { for (int i = 0; i < 5000; i++) log.ReportError("x"); });
                writers[t].Start();
            }
            foreach (Thread writer in writers)
            {
                writer.Join();
            }
            log.Active = false;
            Assert.False(log.Active);
            // This report comes after Active is false, so it must not reach the file.
            log.ReportError("after stop");

            string file = Path.Combine(dir, "Diag_" + DateTime.Now.ToShortDateString() + ".log");
            int lines = 0;
            // The file may lag behind the reports, so the line count is polled for up to 50 × 100
            // ms.
            for (int wait = 0; wait < 50 && lines < 20000; wait++)
            {
                Thread.Sleep(100);
                lines = File.ReadAllLines(file).Length;
            }
            Assert.Equal(20000, lines);
            Assert.DoesNotContain("after stop", File.ReadAllText(file));
            log.Dispose();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void TheDaysFileStaysInDiagDirWhenTheShortDateHasSlashes()
        {
            FileDiagnoseRq log = FileDiagnoseRq.Instance;
            log.DiagDir = "/tmp/diag";
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // en-US short dates contain slashes, which in a file name would point into subfolders.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                // The expected name has the date with dots in M.d.yyyy order, joined to DiagDir
                // with a backslash.
                Assert.Equal(@"/tmp/diag\Diag_" + DateTime.Now.ToString("M.d.yyyy", CultureInfo.InvariantCulture) + ".log", log.DiagFile);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                log.Dispose();
            }
        }
    }
}
