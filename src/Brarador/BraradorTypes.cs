using System;
using System.IO;

namespace Brarador
{
    // ////////////////////////////////////////////////////////////////////////
    //
    // Small types shared by the serial port and the diagnose classes
    //
    // ////////////////////////////////////////////////////////////////////////

    public enum RcvDataType
    {
        rcvDataUnknown,
        rcvDataString,
        rcvDataStream,
        rcvDataByteArray
    }

    public delegate void SerialRcvEventHandler(object sender, SerialRcvEventArgs e);

    public class TypeMemoryStream : MemoryStream
    {
        public TypeMemoryStream(byte[] buffer)
            : base(buffer)
        {
        }
    }

    /// <summary>
    /// Stored as int in the Settings row; the diagnose radio buttons carry these numbers as Tag.
    /// </summary>
    public enum VerboseLevel
    {
        Off = 0,
        Error = 1,
        Warning = 2,
        Info = 3
    }

    public enum DiagMsgType
    {
        Error,
        Warning,
        Info
    }

    public delegate void MessageHandler(object sender, string aMsg);

    public interface IDiagnoseRq
    {
        void Start();
        void Stop();
        void ReportError(string aMessage);
        void ReportWarning(string aMessage);
        void ReportInfo(string aMessage);
    }
}
