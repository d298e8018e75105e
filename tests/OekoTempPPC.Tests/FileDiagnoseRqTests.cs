using System;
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
            Thread.Sleep(500);
            log.ReportError("error one");
            log.ReportWarning("warning one");
            log.ReportInfo("info one");
            log.Dispose();

            string text = File.ReadAllText(Path.Combine(dir, "Diag_" + DateTime.Now.ToShortDateString() + ".log"));
            Assert.Contains("-E:error one", text);
            Assert.Contains("-W:warning one", text);
            Assert.DoesNotContain("info one", text);
            Directory.Delete(dir, true);
        }
    }
}
