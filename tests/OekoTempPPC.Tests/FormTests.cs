/*
 * Runs the real main form and checks it through the events a user's click or key would raise.
 * Private controls and the controller are reached by reflection through Field, and protected On...
 * methods are invoked in place of clicks and keys. Pump runs Application.DoEvents so that work
 * posted from the controller's threads gets handled. Tests that talk to the device use a
 * DeviceLink, and every test ends with Exit so the settings are saved and the controller and log
 * stop.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Brarador;
using Xunit;

namespace OekoTempPPC.Tests
{
    /// <summary>
    /// The form itself, shown on the X display (xvfb-run); handlers run through the events a user's
    /// click or key would raise.
    /// </summary>
    public class FormTests
    {
        [Fact]
        public void TableMenuSwitchesTheGridAndEnablesParameterMenusOnlyForParameter()
        {
            Form form = NewForm();
            BindingSource binding = Field<BindingSource>(form, "bdsOekoTemp");
            Field<MenuItem>(form, "mnuParam").PerformClick();
            Assert.Equal("Parameter", binding.DataMember);
            Assert.True(Field<MenuItem>(form, "mnuParameter").Enabled);
            Assert.True(Field<MenuItem>(form, "mnuFile").Enabled);

            Field<MenuItem>(form, "mnuDigiOut").PerformClick();
            Assert.Equal("DigiOut", binding.DataMember);
            Assert.False(Field<MenuItem>(form, "mnuParameter").Enabled);
            Assert.False(Field<MenuItem>(form, "mnuFile").Enabled);

            // Settings is reached through the Select menu, and choosing it gives the data tab its
            // German title.
            MenuItem setting = Field<MenuItem>(form, "mnuSetting");
            Assert.True(Field<MenuItem>(form, "mnuSelect").MenuItems.Contains(setting));
            setting.PerformClick();
            Assert.Equal("Settings", binding.DataMember);
            Assert.Equal("Einstellungen", Field<TabPage>(form, "tbpgDataSet").Text);
            Exit(form);
        }

        [Fact]
        public void FontSize12ReachesEveryControlAndSticksAfterRestart()
        {
            Form form = NewForm();
            Click(Field<RadioButton>(form, "rbFontSize12"));
            AssertFontSize(12, form);
            Exit(form);

            // The settings file is not deleted this time, so the new form reads what Exit saved.
            form = new global::OekoTempPPC.OekoTempPPC();
            form.Show();
            Assert.True(Field<RadioButton>(form, "rbFontSize12").Checked);
            AssertFontSize(12, form);
            Exit(form);
        }

        [Fact]
        public void EditModeAndEnterWriteTheEditBoxIntoTheCurrentCell()
        {
            using (DeviceLink link = new DeviceLink(true, null))
            {
            Form form = StartWithDevice(link);
            Field<MenuItem>(form, "mnuParam").PerformClick();
            Field<MenuItem>(form, "mnuEditTab").PerformClick();
            DataGrid grid = Field<DataGrid>(form, "dgOekoTemp");
            // DataGridCell takes the row first: row 3, column 2. The click then opens the edit box
            // over that cell with the cell's text.
            grid.CurrentCell = new DataGridCell(3, 2);
            Click(grid);
            TextBox edit = Field<TextBox>(form, "txtGridEdit");
            Assert.True(edit.Visible);
            Assert.Equal("21", edit.Text);

            edit.Text = "1234";
            // Pressing Enter in the box closes it and writes its text into the cell.
            Raise(edit, "OnKeyUp", new KeyEventArgs(Keys.Enter));
            Assert.False(edit.Visible);
            DataTable parameters = Field<OekoTempControl>(form, "oekoTempCtrl").OekoTempDataSet.Tables["Parameter"];
            // The Parameter table holds UInt16 values, as ParseAnswer and the OekoTempParameter
            // setter store them, so the expected value is a ushort.
            Assert.Equal((ushort)1234, parameters.Rows.Find(3)["Value"]);
            Exit(form);
            }
        }

        [Fact]
        public void DiagLevelClickStartsTheLogAndOffStopsIt()
        {
            Form form = NewForm();
            string dir = Path.Combine(Path.GetTempPath(), "oekoTempDiag" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            FileDiagnoseRq.Instance.DiagDir = dir;
            string file = Path.Combine(dir, "Diag_" + DateTime.Now.ToShortDateString() + ".log");

            // Any level other than Off starts the log. The file appears only once something is
            // written, so the reports go on until it exists.
            Click(Field<RadioButton>(form, "rbDiagErrorWarningInfo"));
            Assert.Equal(VerboseLevel.Info, FileDiagnoseRq.Instance.VerboseLevel);
            Assert.True(Pump(() =>
            {
                FileDiagnoseRq.Instance.ReportInfo("while on");
                return File.Exists(file);
            }, 5000));

            Click(Field<RadioButton>(form, "rbDiagOff"));
            FileDiagnoseRq.Instance.ReportError("after off");
            Exit(form);
            string log = File.ReadAllText(file);
            Assert.Contains("-I:while on", log);
            Assert.DoesNotContain("after off", log);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void PartyAndOnOffClicksOnHK3ReachTheDeviceAndUnlockTheTabs()
        {
            using (DeviceLink link = new DeviceLink(true, null))
            {
                Form form = StartWithDevice(link);
                Control tabs = Field<Control>(form, "tbctrlMain");
                // HK3 is hk index 2, so party is parameter 140 + 20 + 2 = 162 and on/off is 163.
                // FileParameters reads both from the P line of the state file.
                Click(Field<RadioButton>(form, "rbHk3"));
                Click(Field<RadioButton>(form, "rbParty_Night"));
                // The tabs stay disabled while the write is under way, and the wait below expects
                // them enabled again once the device holds the new value.
                Assert.False(tabs.Enabled);
                Assert.True(Pump(() => tabs.Enabled && link.FileParameters()[162] == "2", 5000));

                Click(Field<RadioButton>(form, "rbOnOff_AlwaysOn"));
                Assert.False(tabs.Enabled);
                Assert.True(Pump(() => tabs.Enabled && link.FileParameters()[163] == "3", 5000));
                Exit(form);
            }
        }

        // ################################################ Helpers ##
        private static Form NewForm()
        {
            // With no settings file, the form starts from its defaults.
            File.Delete(Path.Combine(DeviceLink.BinDir, "oekoTempSettings.xml"));
            Form form = new global::OekoTempPPC.OekoTempPPC();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>"Start" on the stand-in's port, then waits for the parameters it reads.</summary>
        private static Form StartWithDevice(DeviceLink link)
        {
            Form form = NewForm();
            Field<ComboBox>(form, "cbxComPort").Text = link.PortA;
            Field<Button>(form, "btnStart").PerformClick();
            OekoTempControl control = Field<OekoTempControl>(form, "oekoTempCtrl");
            // Parameter 138 reading 3 shows that the P answer has been taken into the table.
            Assert.True(Pump(() => control.Parameter[138] == 3, 5000));
            return form;
        }

        /// <summary>"Beenden": saves the settings and ends the controller and the log.</summary>
        private static void Exit(Form form)
        {
            Field<MenuItem>(form, "mnuExit").PerformClick();
            Application.DoEvents();
        }

        private static T Field<T>(object owner, string name)
        {
            // Reads a private instance field by name; with a wrong name GetField returns null and
            // the call throws.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void Raise(Control control, string method, EventArgs e)
        {
            // Calls a protected Control method such as OnKeyUp with the given event arguments.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        /// <summary>A mouse click: a radio button checks itself, then Click is raised.</summary>
        private static void Click(Control control)
        {
            // OnClick is looked up on the control's own type, so an override such as RadioButton's
            // runs.
            control.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Handles pending window messages, including events posted with BeginInvoke, every 20 ms
        /// until the condition holds or the time runs out.
        /// </summary>
        private static bool Pump(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (condition())
                {
                    return true;
                }
                Thread.Sleep(20);
            }
            return false;
        }

        /// <summary>
        /// Checks the control and then, recursively, every child it holds.
        /// </summary>
        private static void AssertFontSize(float size, Control control)
        {
            Assert.Equal(size, control.Font.Size);
            foreach (Control child in control.Controls)
            {
                AssertFontSize(size, child);
            }
        }
    }
}
