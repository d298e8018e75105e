using System;
using System.Windows.Forms;
using System.Xml.XPath;
using System.IO.Ports;

namespace OekoTempPPC
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Application.Run blocks until the main form closes.
            Application.Run(new OekoTempPPC());
        }
    }

}
