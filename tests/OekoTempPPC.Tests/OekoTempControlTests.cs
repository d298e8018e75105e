/*
 * Exercises OekoTempControl against a DeviceLink, whose first argument decides whether a device
 * answers and whose second can replace the device's answers with given text. Each test calls
 * Start, queues a read or write task, hooks its OnDoneEvent and waits with SyncUntil under a time
 * limit before checking the DataSet tables and Parameter. FileParameters gives the device's
 * parameter values as strings, so writes are checked on the device side. The last two tests check
 * the diagnose log for errors and warnings.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using Brarador;
using Xunit;

namespace OekoTempPPC.Tests
{
    public class OekoTempControlTests
    {
        [Fact]
        public void PollFillsTemperaturesAndOutputsFromTheDevice()
        {
            using (DeviceLink link = new DeviceLink(true, null))
            {
                DataSet data = link.Control.OekoTempDataSet;
                link.Control.Start();
                // Waits until the device's value for row 15 shows up, so the other temperature
                // rows can be checked after the same poll.
                Assert.True(link.SyncUntil(() => (double)data.Tables["Temperatures"].Rows.Find(15)["Value"] == 22.25, 5000));
                Assert.Equal(-3.5, data.Tables["Temperatures"].Rows.Find(12)["Value"]);
                // Outputs may arrive after temperatures, so they get their own wait instead of
                // being asserted right away.
                Assert.True(link.SyncUntil(() => (bool)data.Tables["DigiOut"].Rows.Find(0)["Value"], 2000));
                Assert.Equal(false, data.Tables["DigiOut"].Rows.Find(1)["Value"]);
                Assert.Equal(true, data.Tables["DigiOut"].Rows.Find(15)["Value"]);
            }
        }

        [Fact]
        public void ReadParameterFillsTheTableAndRaisesDone()
        {
            using (DeviceLink link = new DeviceLink(true, null))
            {
                link.Control.Start();
                bool done = false;
                link.Control.ReadParameter().OnDoneEvent += delegate { done = true; };
                Assert.True(link.SyncUntil(() => done, 5000));
                // Parameter values stay raw, so 65533 in row 141 stays unsigned, while
                // GetDayOffset(0) turns the same value into -3 (65536 − 3).
                Assert.Equal(7, link.Control.Parameter[1]);
                Assert.Equal(3, link.Control.Parameter[138]);
                Assert.Equal(65533, link.Control.Parameter[141]);
                Assert.Equal(-3, link.Control.GetDayOffset(0));
                Assert.Equal(25, link.Control.GetOnOffSetting(1));
                Assert.True(link.Control.GetVacationSetting(2));
            }
        }

        [Fact]
        public void WriteParameterPutsTheTableIntoTheDevice()
        {
            using (DeviceLink link = new DeviceLink(true, null))
            {
                link.Control.Start();
                link.Control.Parameter[5] = 4242;
                link.Control.Parameter[550] = 65535;
                bool done = false;
                link.Control.WriteParameter().OnDoneEvent += delegate { done = true; };
                Assert.True(link.SyncUntil(() => done, 5000));
                // Every one of the 551 parameters reaches the device, including untouched ones
                // such as row 138, which stays "0".
                string[] values = link.FileParameters();
                Assert.Equal(551, values.Length);
                Assert.Equal("4242", values[5]);
                Assert.Equal("65535", values[550]);
                Assert.Equal("0", values[138]);
            }
        }

        [Fact]
        public void NegativeDayOffsetGoesOutAsTwosComplementAndComesBack()
        {
            using (DeviceLink link = new DeviceLink(true, null))
            {
                link.Control.Start();
                bool written = false;
                link.Control.SetDayOffset(1, -3).OnDoneEvent += delegate { written = true; };
                Assert.True(link.SyncUntil(() => written, 5000));
                // Shows -3 written as the 16-bit two's complement 65536 − 3 = 65533 in parameter
                // 151.
                Assert.Equal("65533", link.FileParameters()[151]);

                // Clears the local copy first, so the -3 read back below can only come from the
                // device.
                link.Control.Parameter[151] = 0;
                bool read = false;
                link.Control.ReadParameter().OnDoneEvent += delegate { read = true; };
                Assert.True(link.SyncUntil(() => read, 5000));
                Assert.Equal(-3, link.Control.GetDayOffset(1));
            }
        }

        [Fact]
        public void WithoutDeviceATaskChangesNothingButIsDoneAndLogsTheError()
        {
            using (DeviceLink link = new DeviceLink(false, null))
            {
                // FileDiagnoseRq is shared by all tests, so its level is set here to make sure
                // errors reach the log.
                FileDiagnoseRq.Instance.VerboseLevel = VerboseLevel.Error;
                link.Control.Parameter[7] = 77;
                link.Control.Start();
                bool done = false;
                link.Control.ReadParameter().OnDoneEvent += delegate { done = true; };
                // Waits longer than the other tests, since the task has to give up on a missing
                // answer before it is done.
                Assert.True(link.SyncUntil(() => done, 8000));
                // The value set before the read survives because no answer came.
                Assert.Equal(77, link.Control.Parameter[7]);
                Assert.Equal(0.0, link.Control.OekoTempDataSet.Tables["Temperatures"].Rows.Find(0)["Value"]);
                // The logger is stopped before the log file is read back.
                FileDiagnoseRq.Instance.Stop();

                string log = File.ReadAllText(Path.Combine(link.Dir, "Diag_" + DateTime.Now.ToShortDateString() + ".log"));
                Assert.Contains("-E:No answer to P", log);
            }
        }

        [Fact]
        public void WrongAnswersAreWarnedAndLeaveTheTablesAsTheyWere()
        {
            // Each answer is malformed: the sixteenth temperature is "warm", the D line has 15
            // values and the P line only 2 of 551.
            string state = "T;1;2;3;4;5;6;7;8;9;10;11;12;13;14;15;warm\nD;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1\nP;1;2\n";
            using (DeviceLink link = new DeviceLink(true, state))
            {
                FileDiagnoseRq.Instance.VerboseLevel = VerboseLevel.Warning;
                link.Control.Start();
                bool done = false;
                link.Control.ReadParameter().OnDoneEvent += delegate { done = true; };
                Assert.True(link.SyncUntil(() => done, 5000));
                // Gives polling time to ask for T and D as well, then DoSyncWork handles what came
                // back before the checks.
                Thread.Sleep(1500);
                link.Control.DoSyncWork();
                FileDiagnoseRq.Instance.Stop();

                DataSet data = link.Control.OekoTempDataSet;
                Assert.Equal(0.0, data.Tables["Temperatures"].Rows.Find(0)["Value"]);
                Assert.Equal(false, data.Tables["DigiOut"].Rows.Find(0)["Value"]);
                Assert.Equal(0, link.Control.Parameter[0]);
                string log = File.ReadAllText(Path.Combine(link.Dir, "Diag_" + DateTime.Now.ToShortDateString() + ".log"));
                Assert.Contains("-W:Wrong answer to P", log);
                Assert.Contains("-W:Wrong answer to T", log);
                Assert.Contains("-W:Wrong answer to D", log);
            }
        }
    }
}
