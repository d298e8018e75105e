/*
 * Checks how OekoTempControl loads and saves its settings DataSet in oekoTempSettings.xml next to
 * the assembly, with defaults when the file is missing. Dispose writes the file and a new instance
 * reads it back. Test parallelization is switched off because both tests share that one file.
 */
using System;
using System.Data;
using System.IO;
using Brarador;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OekoTempPPC.Tests
{
    public class OekoTempDataSetTests
    {
        [Fact]
        public void SettingsSavedByDisposeComeBackInANewInstance()
        {
            // Deleting the file first makes the control start from its defaults.
            string file = Path.Combine(Path.GetDirectoryName(typeof(OekoTempControl).Assembly.Location), "oekoTempSettings.xml");
            File.Delete(file);

            OekoTempControl first = new OekoTempControl();
            DataSet data = first.OekoTempDataSet;
            DataRow settings = data.Tables["Settings"].Rows[0];
            Assert.Equal("Com1", settings["ComPort"]);
            Assert.Equal(19200, settings["BaudRate"]);
            Assert.Equal(9, settings["FontSize"]);
            Assert.Equal(16, data.Tables["Temperatures"].Rows.Count);
            Assert.Equal(16, data.Tables["DigiOut"].Rows.Count);
            Assert.Equal(551, data.Tables["Parameter"].Rows.Count);

            settings["ComPort"] = "/tmp/ttyTest";
            settings["VerboseLevel"] = VerboseLevel.Warning;
            settings["FontSize"] = 12;
            first.Dispose();
            // A second Dispose must not throw.
            first.Dispose();
            Assert.True(File.Exists(file));

            OekoTempControl second = new OekoTempControl();
            settings = second.OekoTempDataSet.Tables["Settings"].Rows[0];
            Assert.Equal("/tmp/ttyTest", settings["ComPort"]);
            // After reloading, VerboseLevel comes back as an int and not as the enum.
            Assert.Equal((int)VerboseLevel.Warning, settings["VerboseLevel"]);
            Assert.Equal(12, settings["FontSize"]);
            Assert.Equal(551, second.OekoTempDataSet.Tables["Parameter"].Rows.Count);
            second.Dispose();
            File.Delete(file);
        }

        [Fact]
        public void TablesOfAnotherRowCountInTheFileAreRefilledWithTheirIDs()
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(OekoTempControl).Assembly.Location), "oekoTempSettings.xml");
            // The file holds only two temperatures, one output and one parameter, so loading must
            // top up each table to its full row count.
            File.WriteAllText(file, "<OekoTempDataSet>"
                + "<Settings><ID>0</ID><ComPort>/tmp/ttyTest</ComPort><BaudRate>19200</BaudRate></Settings>"
                + "<Temperatures><ID>0</ID><Name>T0</Name><Value>1.5</Value></Temperatures>"
                + "<Temperatures><ID>1</ID><Name>T1</Name><Value>2.5</Value></Temperatures>"
                + "<DigiOut><ID>0</ID><Name>Ausgang 0</Name><Value>true</Value></DigiOut>"
                + "<Parameter><ID>0</ID><Name>Parameter 0</Name><Value>7</Value></Parameter>"
                + "</OekoTempDataSet>");

            OekoTempControl control = new OekoTempControl();
            DataSet data = control.OekoTempDataSet;
            Assert.Equal(16, data.Tables["Temperatures"].Rows.Count);
            Assert.Equal("T15", data.Tables["Temperatures"].Rows.Find(15)["Name"]);
            Assert.Equal(16, data.Tables["DigiOut"].Rows.Count);
            Assert.Equal("Ausgang 15", data.Tables["DigiOut"].Rows.Find(15)["Name"]);
            Assert.Equal(551, data.Tables["Parameter"].Rows.Count);
            // Parameter rows added to fill the gap start at 0.
            Assert.Equal(0, control.Parameter[550]);
            control.Dispose();
            File.Delete(file);
        }
    }
}
