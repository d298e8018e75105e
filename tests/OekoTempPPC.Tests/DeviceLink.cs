/*
 * Builds a fresh setup for one test: a temp folder, a socat pty pair with ends A and B, and a copy
 * of a state file. When asked, it runs the OekoTempDevice program on end B against that state
 * file, and it hands out an OekoTempControl that opens end A. Tests either drive Control directly
 * and call SyncUntil in place of the form's event, or give PortA to the form. Dispose stops the
 * controller and the log before killing the processes, then removes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Brarador;

namespace OekoTempPPC.Tests
{
    /// <summary>
    /// A socat pty pair in a temp folder, with the device stand-in on end B when asked for, and no
    /// settings file left from before. PortA is the end the program opens; Control is a controller
    /// on it, made on first use.
    /// </summary>
    public sealed class DeviceLink : IDisposable
    {
        public static readonly string BinDir = Path.GetDirectoryName(typeof(DeviceLink).Assembly.Location);

        private Process socat;
        private Process device;
        private OekoTempControl control;

        public DeviceLink(bool withDevice, string stateText)
        {
            // A new GUID per link keeps each test's ports and state file apart.
            this.Dir = Path.Combine(Path.GetTempPath(), "oekoTemp" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.Dir);
            this.PortA = Path.Combine(this.Dir, "A");
            this.StateFile = Path.Combine(this.Dir, "state.txt");
            // With no stateText, the default state file next to the test binaries is copied, so
            // writes made by the device change only this copy.
            File.WriteAllText(this.StateFile, stateText ?? File.ReadAllText(Path.Combine(BinDir, "oekotemp-state.txt")));
            this.socat = Start("socat", "pty,raw,echo=0,link=" + this.PortA + " pty,raw,echo=0,link=" + Path.Combine(this.Dir, "B"));
            // socat makes its links in its own time, so this waits up to 50 × 100 ms for B to
            // appear before the device opens it.
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(this.Dir, "B")); i++)
            {
                Thread.Sleep(100);
            }
            if (withDevice)
            {
                this.device = Start("mono", Path.Combine(BinDir, "OekoTempDevice.exe") + " " + Path.Combine(this.Dir, "B") + " " + this.StateFile);
            }

            // Deleting the settings file and switching the log off make the controller start from
            // its defaults without starting a log.
            File.Delete(Path.Combine(BinDir, "oekoTempSettings.xml"));
            FileDiagnoseRq.Instance.VerboseLevel = VerboseLevel.Off;
        }

        public OekoTempControl Control
        {
            get
            {
                if (this.control == null)
                {
                    this.control = new OekoTempControl();
                    // DiagDir is set after construction, because the constructor takes DiagDir
                    // from the Settings row.
                    FileDiagnoseRq.Instance.DiagDir = this.Dir;
                    this.control.SerialPort.PortName = this.PortA;
                }
                return this.control;
            }
        }
        public string Dir { get; private set; }
        public string PortA { get; private set; }
        public string StateFile { get; private set; }

        public string[] FileParameters()
        {
            foreach (string line in File.ReadAllLines(this.StateFile))
            {
                if (line.StartsWith("P;"))
                {
                    return line.Substring(2).Split(';');
                }
            }
            return null;
        }

        /// <summary>Runs DoSyncWork as the form's event would, until the condition holds.</summary>
        public bool SyncUntil(Func<bool> condition, int milliseconds)
        {
            // Checks every 50 ms until the condition holds or the time runs out, and returns
            // whether it held.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                this.Control.DoSyncWork();
                if (condition())
                {
                    return true;
                }
                Thread.Sleep(50);
            }
            return false;
        }

        public void Dispose()
        {
            // The controller closes its port before socat and the device are killed.
            if (this.control != null)
            {
                this.control.Dispose();
            }
            FileDiagnoseRq.Instance.Dispose();
            foreach (Process p in new Process[] { this.device, this.socat })
            {
                if (p != null && !p.HasExited)
                {
                    p.Kill();
                    p.WaitForExit(2000);
                }
            }
            File.Delete(Path.Combine(BinDir, "oekoTempSettings.xml"));
            Directory.Delete(this.Dir, true);
        }

        private static Process Start(string file, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, arguments);
            info.UseShellExecute = false;
            return Process.Start(info);
        }
    }
}
