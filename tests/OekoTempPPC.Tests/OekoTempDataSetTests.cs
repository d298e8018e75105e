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
            first.Dispose();
            Assert.True(File.Exists(file));

            OekoTempControl second = new OekoTempControl();
            settings = second.OekoTempDataSet.Tables["Settings"].Rows[0];
            Assert.Equal("/tmp/ttyTest", settings["ComPort"]);
            Assert.Equal((int)VerboseLevel.Warning, settings["VerboseLevel"]);
            Assert.Equal(12, settings["FontSize"]);
            Assert.Equal(551, second.OekoTempDataSet.Tables["Parameter"].Rows.Count);
            second.Dispose();
            File.Delete(file);
        }
    }
}
