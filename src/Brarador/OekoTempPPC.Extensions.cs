/*
 * Holds the device settings, sixteen temperatures, sixteen digital outputs and 551 parameters in
 * one DataSet that is read from an XML file beside the calling assembly when constructed and
 * written back on Dispose. LoadFromFile rebuilds any table whose row count is off with default
 * rows, so callers can index rows by position. A serial port wrapper reads incoming data as a
 * string, stream or byte array, chosen by RcvMode, and raises OnRcvEvent, marshalled through
 * Invoke onto a control's thread when one is given. A diagnostic base class runs a worker thread;
 * its file singleton queues formatted messages under a lock, wakes the worker with an
 * AutoResetEvent, and the worker appends them to a per-day log file and forwards them through
 * OnDiagMessage. Most failures are shown in a MessageBox and not rethrown.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Collections;

namespace Brarador
{

    // ////////////////////////////////////////////////////////////////////////
    //
    // OekoTemp Dataset Extended 
    //
    // Contains TypedDataTable in a System.Data.DataSet Class
    // Constains Methods to store data to an XML file
    // 
    // ////////////////////////////////////////////////////////////////////////

    public class OekoTempDataSet : DataSet
    {
        /// <summary>
        /// Guards Dispose so that the save to file and the base disposal run only on the first
        /// call.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Full path of the XML file, built in the constructor from filePath and a backslash.
        /// </summary>
        private string fileName;
        /// <summary>
        /// Directory of the assembly that called the constructor; it holds the XML file and is the
        /// default diagnostic directory.
        /// </summary>
        private string filePath;
        /// <summary>
        /// The four table fields are set by the Create methods and read by LoadFromFile; a field is
        /// null if its table could not be created.
        /// </summary>
        private DataTable tDigiOut;
        private DataTable tParameter;
        private DataTable tSettings;
        private DataTable tTemperatures;

        // ################################################ Private Methods ##
        private DataTable CreateTableDigiOut()
        {
            DataTable retVal;
            try
            {
                // Adding the table to this.Tables under the name "DigiOut" lets ReadXml find it by
                // that name when the file is loaded.
                retVal = this.Tables.Add("DigiOut");
                // ID is non-null and auto-incrementing, so rows added without an ID still get a
                // unique one.
                this.addCol(retVal, "ID", typeof(System.Int32), true, true, null);
                this.addCol(retVal, "Name", typeof(System.String), false, false, null);
                this.addCol(retVal, "Value", typeof(System.Boolean), false, false, null);
                // The ID key makes IDs unique; LoadFromFile writes each row's index into it, so a
                // row's ID matches its position.
                retVal.PrimaryKey = new DataColumn[] { retVal.Columns["ID"] };
            }
            catch (System.Exception Ex)
            {
                // The error is shown and null returned; LoadFromFile then fails when it reaches
                // the null field, and its own catch shows that error and empties the dataset.
                System.Windows.Forms.MessageBox.Show(Ex.Message);
                retVal = null;
            }
            return retVal;
        }

        private DataTable CreateTableParameter()
        {
            DataTable retVal;
            try
            {
                retVal = this.Tables.Add("Parameter");
                this.addCol(retVal, "ID", typeof(System.Int32), true, true, null);
                this.addCol(retVal, "Name", typeof(System.String), false, false, null);
                // Parameter values are UInt16, so only 0 to 65535 fit in this column.
                this.addCol(retVal, "Value", typeof(System.UInt16), false, false, null);
                retVal.PrimaryKey = new DataColumn[] { retVal.Columns["ID"] };
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message);
                retVal = null;
            }
            return retVal;
        }

        private DataTable CreateTableSettings()
        {
            DataTable retVal;
            try
            {
                // Settings is meant to hold one row, which LoadFromFile creates with defaults when
                // the file has none.
                retVal = this.Tables.Add("Settings");
                this.addCol(retVal, "ID", typeof(System.Int32), true, true, null);
                this.addCol(retVal, "ComPort", typeof(System.String), false, false, null);
                this.addCol(retVal, "BaudRate", typeof(int), false, false, null);
                this.addCol(retVal, "DiagDir", typeof(System.String), false, false, null);
                this.addCol(retVal, "DiagPrefix", typeof(System.String), false, false, null);
                this.addCol(retVal, "VerboseLevel", typeof(int), false, false, null);
                // The default of 9 fills FontSize in any new row, such as the one LoadFromFile
                // adds when the settings table is empty.
                this.addCol(retVal, "FontSize", typeof(int), false, false, 9);
                retVal.PrimaryKey = new DataColumn[] { retVal.Columns["ID"] };
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message);
                retVal = null;
            }
            return retVal;
        }

        private DataTable CreateTableTemperatures()
        {
            DataTable retVal;
            try
            {
                retVal = this.Tables.Add("Temperatures");
                this.addCol(retVal, "ID", typeof(System.Int32), true, true, null);
                this.addCol(retVal, "Name", typeof(System.String), false, false, null);
                // Temperatures are stored as double; LoadFromFile sets each default row to 0.0.
                this.addCol(retVal, "Value", typeof(System.Double), false, false, null);
                retVal.PrimaryKey = new DataColumn[] { retVal.Columns["ID"] };
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message);
                retVal = null;
            }
            return retVal;
        }


        private void SetConstraints()
        {
            try
            {
                // With constraints enforced, the unique ID keys and non-null columns are checked
                // as rows are added or changed.
                this.EnforceConstraints = true;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// NotNull is inverted into AllowDBNull; a DefVal of null leaves the column without a
        /// default. Example: FontSize passes 9, so a new row starts with FontSize 9.
        /// </summary>
        private void addCol(DataTable t, string name, System.Type type, bool NotNull, bool AutoInc, object DefVal)
        {
            DataColumn dc = t.Columns.Add(name, type);
            dc.AutoIncrement = AutoInc;
            dc.AllowDBNull = !NotNull;
            if (DefVal != null)
            {
                dc.DefaultValue = DefVal;
            }
        }

        // ################################################################ Ctor
        public OekoTempDataSet()
            : base()
        {
            try
            {
                // The tables are created before LoadFromFile because ReadXml and the default fill
                // both need them and their column types.
                this.disposed = false;
                this.DataSetName = "OekoTempDataSet";
                // String comparisons inside the dataset ignore case.
                this.CaseSensitive = false;
                // Uses the directory of the assembly whose code called this constructor, not the
                // working directory.
                this.filePath = System.IO.Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
                // For a directory \Programs\App the file becomes
                // \Programs\App\oekoTempSettings.xml.
                this.fileName = this.filePath + @"\oekoTempSettings.xml";
                this.tSettings = this.CreateTableSettings();
                this.tTemperatures = this.CreateTableTemperatures();
                this.tDigiOut = this.CreateTableDigiOut();
                this.tParameter = this.CreateTableParameter();
                this.SetConstraints();
                this.LoadFromFile();
            }
            catch (System.Exception ex)
            {
                // A failure anywhere above is only shown; the object still exists, possibly with
                // some tables missing.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }


        // ################################################ Public Methods ##
        public new void Dispose()
        {
            // Being declared with new, this runs only when called through an OekoTempDataSet
            // reference; calls through DataSet or IDisposable reach the base method and do not
            // save.
            if (this.disposed == true)
            {
                return;
            }
            // Saving comes before the base disposal so the tables still hold their data when
            // written.
            this.SaveToFile();
            this.disposed = true;
            base.Dispose(true);
            return;
        }

        public void LoadFromFile()
        {
            try
            {
                // Clear empties every table but keeps the schema, so loading replaces the current
                // rows instead of adding to them.
                this.Clear();
                FileInfo fi = new FileInfo(this.fileName);
                // With no file, nothing is read and the checks below fill every table with
                // defaults.
                if (fi.Exists == true)
                {
                    // Rows in the file go into the tables created in the constructor, matched by
                    // table name.
                    this.ReadXml(this.fileName);
                }

                // An empty settings table gets one row; its ID comes from auto-increment and
                // FontSize from the column default of 9.
                if (this.tSettings.Rows.Count == 0)
                {
                    this.tSettings.Rows.Add(this.tSettings.NewRow());
                    this.tSettings.Rows[0]["DiagDir"] = this.filePath;
                    this.tSettings.Rows[0]["DiagPrefix"] = "Diag_";
                    this.tSettings.Rows[0]["ComPort"] = "Com1";
                    this.tSettings.Rows[0]["BaudRate"] = 19200;
                    this.tSettings.Rows[0]["VerboseLevel"] = VerboseLevel.Off;
                }
                // A count other than exactly 16 triggers the fill. The rows read from the file are
                // removed first, and each new row gets its index as ID, as the lookups by ID expect.
                if (this.tTemperatures.Rows.Count != 16)
                {
                    this.tTemperatures.Clear();
                    for (int x = 0; x < 16; x++)
                    {
                        this.tTemperatures.Rows.Add(this.tTemperatures.NewRow());
                        // Because the table was emptied first, Rows[x] is the row just added, and
                        // x is written over its auto-increment ID, giving IDs 0 to 15.
                        this.tTemperatures.Rows[x]["ID"] = x;
                        this.tTemperatures.Rows[x]["Name"] = "T" + x.ToString();
                        this.tTemperatures.Rows[x]["Value"] = 0.0;
                    }
                }
                // Same rule as the temperatures: a file with 15 or 17 digital outputs loses them
                // all and gets 16 new rows named "Ausgang 0" to "Ausgang 15", all false.
                if (this.tDigiOut.Rows.Count != 16)
                {
                    this.tDigiOut.Clear();
                    for (int x = 0; x < 16; x++)
                    {
                        this.tDigiOut.Rows.Add(this.tDigiOut.NewRow());
                        this.tDigiOut.Rows[x]["ID"] = x;
                        this.tDigiOut.Rows[x]["Name"] = "Ausgang " + x.ToString();
                        this.tDigiOut.Rows[x]["Value"] = false;
                    }
                }
                // The parameter table must hold exactly 551 entries; the same clear-and-fill
                // rule as the temperatures applies.
                if (this.tParameter.Rows.Count != 551)
                {
                    this.tParameter.Clear();
                    for (int x = 0; x < 551; x++)
                    {
                        this.tParameter.Rows.Add(this.tParameter.NewRow());
                        // IDs run from 0 to 550, one per row.
                        this.tParameter.Rows[x]["ID"] = x;
                        this.tParameter.Rows[x]["Name"] = "Parameter " + x.ToString();
                        this.tParameter.Rows[x]["Value"] = 0;
                    }
                }
                // Accepting the changes makes the loaded and default rows the unchanged base
                // state, with no pending edits.
                this.AcceptChanges();
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message);
                // After a failure every table is empty, and the default fill above does not run
                // again until the next LoadFromFile.
                this.Clear();
            }
        }

        public void SaveToFile()
        {
            try
            {
                // WriteXml overwrites the file with the data only; the column types come back from
                // the schema built in the constructor when it is read.
                this.WriteXml(this.fileName);
            }
            catch (System.Exception Ex)
            {
                // A failed write is only shown, so Dispose goes on to release the dataset anyway.
                System.Windows.Forms.MessageBox.Show(Ex.Message);
            }
        }
    }

    // ////////////////////////////////////////////////////////////////////////
    //
    // OekoTemp Serial Port Class
    //
    // Enhance the System.IO.Serial.Port with some more Functionality
    //
    // - ByteArr Send and Receive
    // - TypeMemoryStream Send
    // - Synchronisation ControlSync for Send, Receive
    // - OnRcv Event 
    //
    // ////////////////////////////////////////////////////////////////////////
    
    public class SerialRcvEventArgs : EventArgs
    {
        /// <summary>
        /// Only the field that matches rcvDataType is set by the receive handler; the others stay
        /// null.
        /// </summary>
        private byte[] rcvByteArrData;
        private RcvDataType rcvDataType;
        private TypeMemoryStream rcvStreamData;
        private string rcvStringData;

        public SerialRcvEventArgs()
        {
            // Stays unknown until the receive handler sets the type of the data it read.
            this.rcvDataType = RcvDataType.rcvDataUnknown;
        }

        public byte[] RcvByteArrData
        {
            get
            {
                return this.rcvByteArrData;
            }
            set
            {
                // For arrays and streams this compares references, not contents.
                if (this.rcvByteArrData != value)
                {
                    this.rcvByteArrData = value;
                }
            }
        }

        public RcvDataType RcvDataType
        {
            get
            {
                return this.rcvDataType;
            }
            set
            {
                if (this.rcvDataType != value)
                {
                    this.rcvDataType = value;
                }
            }
        }

        public TypeMemoryStream RcvStreamData
        {
            get
            {
                return this.rcvStreamData;
            }
            set
            {
                if (this.rcvStreamData != value)
                {
                    this.rcvStreamData = value;
                }
            }
        }

        public string RcvStringData
        {
            get
            {
                return this.rcvStringData;
            }
            set
            {
                if (this.rcvStringData != value)
                {
                    this.rcvStringData = value;
                }
            }
        }
    }

    public class SerialPortQtr : MarshalByRefObject
    {
        /// <summary>
        /// Created in the constructor; the properties below read and write its settings directly.
        /// </summary>
        private SerialPort serialPort;
        /// <summary>
        /// When not null, OnRcvEvent runs on this control's thread through Invoke; otherwise it
        /// runs on the port's event thread.
        /// </summary>
        private Control syncControl;
        /// <summary>
        /// Chooses how serialPort_DataReceived reads the buffered data; starts as string mode.
        /// </summary>
        private RcvDataType rcvMode;


        // ######################################################### Events ##
        public event SerialRcvEventHandler OnRcvEvent;

        // ############################################# Event - Handler ##
        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Runs on the thread SerialPort uses for DataReceived, not the UI thread; one event
            // args object is filled per call.
            SerialRcvEventArgs receiveArgs = new SerialRcvEventArgs();

            int len = 0;
            switch (this.rcvMode)
            {
                case RcvDataType.rcvDataString:
                    receiveArgs.RcvDataType = RcvDataType.rcvDataString;
                    // ReadExisting decodes the buffered bytes with the port's encoding; the event
                    // is raised even if the string is empty.
                    receiveArgs.RcvStringData = this.serialPort.ReadExisting();
                    break;
                case RcvDataType.rcvDataStream:
                    // BytesToRead is taken once; if nothing is buffered the method returns without
                    // raising the event.
                    len = this.serialPort.BytesToRead;
                    if (len == 0)
                    {
                        return;
                    }
                    byte[] dataRcvBytes;
                    dataRcvBytes = new byte[len];
                    receiveArgs.RcvDataType = RcvDataType.rcvDataStream;
                    this.serialPort.Read(dataRcvBytes, 0, len);

                    // The bytes read are wrapped in a TypeMemoryStream for the handler.
                    receiveArgs.RcvStreamData = new TypeMemoryStream(dataRcvBytes);
                    break;
                case RcvDataType.rcvDataByteArray:
                    len = this.serialPort.BytesToRead;
                    if (len == 0)
                    {
                        return;
                    }
                    byte[] dataRcv = new byte[len];
                    int data_byte;

                    receiveArgs.RcvDataType = RcvDataType.rcvDataByteArray;
                    // Each of the len bytes is read singly from BaseStream and converted from the
                    // int that ReadByte returns.
                    for (int i = 0; i < len; i++)
                    {
                        data_byte = this.serialPort.BaseStream.ReadByte();
                        dataRcv[i] = Convert.ToByte(data_byte);
                    }
                    receiveArgs.RcvByteArrData = dataRcv;
                    break;
            }
            // With no subscriber the data has been read from the port and is dropped.
            if (this.OnRcvEvent != null)
            {
                if (this.syncControl != null)
                {
                    // Invoke is synchronous, so this receive handler waits until the handler on
                    // the control's thread has returned.
                    this.syncControl.Invoke(this.OnRcvEvent, new object[] { this, receiveArgs });
                }
                else
                {
                    // Without a sync control the handler runs on the port's event thread and must
                    // not touch controls directly.
                    this.OnRcvEvent(this, receiveArgs);
                }
            }
        }

        // ################################################################ ctor ##

        public SerialPortQtr(Control aSyncControl)
            : base()
        {
            // Defaults are COM1, 19200 baud, 8 data bits, no parity, one stop bit, no handshake;
            // the port is not opened here, so Open must be called before data flows.
            this.rcvMode = RcvDataType.rcvDataString;
            this.syncControl = aSyncControl;
            this.serialPort = new SerialPort("COM1");
            this.serialPort.BaudRate = 19200;
            this.serialPort.DataBits = 8;
            this.serialPort.Handshake = Handshake.None;
            this.serialPort.Parity = Parity.None;
            this.serialPort.StopBits = StopBits.One;

            // The receive handler is attached once, here, for the whole life of the object.
            this.serialPort.DataReceived += new SerialDataReceivedEventHandler(this.serialPort_DataReceived);
        }

        // ############################################################ Public Methods ##
        public void Close()
        {
            try
            {
                // Errors are shown and not rethrown; callers can check IsOpen afterwards.
                this.serialPort.Close();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Exception in SerialPortQtr.Close: " + ex, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        public string[] GetPortNames()
        {
            return SerialPort.GetPortNames();
        }
        public void Open()
        {
            try
            {
                // A failed open, such as a missing or busy port, is only shown, and IsOpen stays
                // false.
                this.serialPort.Open();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Exception in SerialPortQtr.Open: " + ex, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        public string ReadExisting()
        {
            return this.serialPort.ReadExisting();
        }

        public void Write(string aString)
        {
            try
            {
                this.serialPort.Write(aString);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Exception in SerialPortQtr.Write: " + ex, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        public void Write(byte[] aByteArr)
        {
            try
            {
                // Sends the whole array; a null array or a closed port raises an exception that is
                // shown here.
                this.serialPort.Write(aByteArr, 0, aByteArr.Length);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Exception in SerialPortQtr.Write: " + ex, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        public void Write(TypeMemoryStream s)
        {
            // Copies the whole stream from position 0, whatever its position was, and leaves the
            // position at its end.
            byte[] buff = new byte[s.Length];
            s.Position = 0;
            s.Read(buff, 0, Convert.ToInt32(s.Length));
            Write(buff);
        }


        // ################################################################ Properties ##

        public int BaudRate
        {
            get
            {
                return this.serialPort.BaudRate;
            }
            set 
            {
                // Only the listed rates are accepted; any other value, such as 4800, throws
                // ArgumentException instead of showing a message like the other setters.
                switch (value)
                {
                    case 9600:
                    case 14400:
                    case 19200:
                    case 28800:
                    case 38400:
                    case 56000:
                    case 57600:
                    case 115200:
                    case 128000:
                    case 256000:
                        this.serialPort.BaudRate=value;
                        break;
                    default:
                        throw new System.ArgumentException("Baudrate is invalid");
                }
            }
        }

        public int DataBits
        {
            get
            {
                return this.serialPort.DataBits;
            }
            set
            {
                try
                {
                    // Only assigns when the value differs from the port's current data bits.
                    if (this.serialPort.DataBits != value)
                    {
                        this.serialPort.DataBits = value;
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Exception in SerialPortQtr.set.DataBits: " + ex, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
        }

        public Handshake Handshake
        {
            get
            {
                return this.serialPort.Handshake;
            }
            set
            {
                try
                {
                    this.serialPort.Handshake = value;
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Exception in SerialPortQtr.set.Handshake: " + ex, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
        }

        public bool IsOpen
        {
            get
            {
                return this.serialPort.IsOpen;
            }
        }

        public Parity Parity
        {
            get
            {
                return this.serialPort.Parity;
            }
            set
            {
                try
                {
                    this.serialPort.Parity = value;
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Exception in SerialPortQtr.set.Parity: " + ex, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
        }

        public string PortName
        {
            get
            {
                return this.serialPort.PortName;
            }
            set
            {
                try
                {
                    // SerialPort refuses a new name while the port is open; that exception is
                    // shown here.
                    this.serialPort.PortName = value;
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Exception in SerialPortQtr.set.PortName: " + ex, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// A new mode takes effect on the next DataReceived call.
        /// </summary>
        public RcvDataType RcvMode
        {
            get
            {
                return this.rcvMode;
            }
            set
            {
                if (this.rcvMode != value)
                {
                    this.rcvMode = value;
                }
            }
        }

        public StopBits StopBits
        {
            get
            {
                return this.serialPort.StopBits;
            }
            set
            {
                try
                {
                    this.serialPort.StopBits = value;
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Exception in SerialPortQtr.set.StopBits: " + ex, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
        }
    }

    // ENDE

    // ////////////////////////////////////////////////////////////////////////
    //
    // DiagnoseRq Class 
    //
    // Writes Diagnose Messages to defined files
    //
    // ////////////////////////////////////////////////////////////////////////
    
    public abstract class DiagnoseRq : MarshalByRefObject, IDiagnoseRq, IDisposable
    {
        /// <summary>
        /// Worker thread running Execute; null before Start and after Stop.
        /// </summary>
        protected Thread diagThread;
        protected bool disposed;
        /// <summary>
        /// Set true by Start before the thread runs and cleared by Execute as it ends; the Report
        /// methods and Stop's wait both read it.
        /// </summary>
        protected bool running;
        /// <summary>
        /// Set by Stop and polled by the Execute loop as its signal to finish.
        /// </summary>
        protected bool terminated;
        /// <summary>
        /// Milliseconds the worker waits for a new message per loop, and the unit of Stop's abort
        /// timeout.
        /// </summary>
        protected int waitOneTimeout;
        /// <summary>
        /// Mirrors whether Start or Stop ran last; read and written by the Active property.
        /// </summary>
        private bool active;
        protected internal string diagDir;
        protected internal string diagFilePrefix;
        private Control syncControl;
        protected internal VerboseLevel verboseLevel;

        /// <summary>
        /// The worker loop; it must clear running when it ends, or Stop keeps waiting and aborting.
        /// </summary>
        protected abstract void Execute();

        /// <summary>
        /// Shaped as an event handler so it can be attached to an event that should stop
        /// diagnostics.
        /// </summary>
        protected void ForceStop(object Sender, EventArgs e)
        {
            this.Dispose();
        }

        protected virtual string PrepareDiagMessage(DiagMsgType aDiagMsgType, string aMsg)
        {
            string retVal = "";
            string timePrefix;
            DateTime now = DateTime.Now;

            // ToLongTimeString follows the device culture; the milliseconds come from a second
            // read of the clock. A time of 14:03:07 and 45 ms gives "14:03:07:045-E:" before an
            // error message.
            timePrefix = now.ToLongTimeString();
            timePrefix += string.Format(":{0:000}", DateTime.Now.Millisecond);

            switch (aDiagMsgType)
            {
                case DiagMsgType.Error:
                    retVal = timePrefix + "-E:" + aMsg;
                    break;
                case DiagMsgType.Warning:
                    retVal = timePrefix + "-W:" + aMsg;
                    break;
                case DiagMsgType.Info:
                    retVal = timePrefix + "-I:" + aMsg;
                    break;
                default:
                    // An unknown type still yields a line, tagged as an error, with the original
                    // message appended.
                    retVal = timePrefix + "-E: unknown Message type! Message=" + aMsg;
                    break;
            }

            return retVal;
        }

        // ######################################################### Events ##
        public event MessageHandler OnDiagMessage;


        // ################################################# Private Methods ##
        protected virtual void Report(string aMsg)
        {
            // Without subscribers, messages are only written to the file.
            if (this.OnDiagMessage != null)
            {
                if (this.syncControl != null)
                {
                    // BeginInvoke does not wait, so the writer thread continues while the
                    // control's thread runs the handler.
                    this.syncControl.BeginInvoke(this.OnDiagMessage, new object[] { this, aMsg });
                }
                else
                {
                    this.OnDiagMessage(this, aMsg);
                }
            }
        }



        // ################################################################## ctor ##
        public DiagnoseRq()
        {
            // Defaults: calling assembly's directory, prefix "Diag_", one-second wait, Info level
            // so errors, warnings and infos all pass.
            this.diagDir = Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
            this.diagFilePrefix = "Diag_";
            this.disposed = false;
            this.waitOneTimeout = 1000;
            this.verboseLevel = VerboseLevel.Info;
            this.running = false;
        }

        // ################################################### Public Methods ##
        public virtual void Dispose()
        {
            // Only the first call stops the worker; later calls return at once.
            if (this.disposed)
            {
                return;
            }
            this.Stop();
            this.disposed = true;
        }
        public virtual void Start()
        {
            // A second Start while the thread runs creates no new thread; after Stop the field is
            // null, so Start builds a fresh thread.
            if (this.diagThread != null && this.running)
            {
                // theThread was already started => No Start
                return;
            }
            
            this.diagThread = new Thread(new ThreadStart(this.Execute));
            this.terminated = false;
            // Set before the thread runs, so the Report methods take this first message.
            this.running = true;
            this.diagThread.Start();
            // Whether this message is queued depends on the verbose level; Info or higher is
            // needed.
            this.ReportInfo("Diagnose Started");
            this.active = true;

        }
        public virtual void Stop()
        {
            if (this.diagThread != null)
            {
                // The stop message is queued before terminated is set, so the worker's final drain
                // writes it to the file.
                this.ReportInfo("Diagnose gestopped");
                this.terminated = true;
                int waitTime = 0;
                // Polls every 100 ms. With waitOneTimeout 1000, Abort is first called once
                // waitTime exceeds 3000, at 3100 ms, and again every poll until running turns
                // false.
                while (this.running)
                {
                    Thread.Sleep(100);
                    waitTime += 100;
                    if (this.running == true && waitTime > 3 * this.waitOneTimeout)
                    {
                        this.diagThread.Abort();
                    }
                }
            }
            // Clearing the reference lets a later Start create a new thread.
            this.diagThread = null;
            this.active = false;
        }

        public abstract void ReportError(string aMessage);
        public abstract void ReportInfo(string aMessage);
        public abstract void ReportWarning(string aMessage);


        // ############################################################ Properties ##
        public bool Active
        {
            get
            {
                return this.active;
            }
            // Assigning true calls Start and false calls Stop, but only when the value differs
            // from active.
            set
            {
                if (this.active != value)
                {
                    if (value)
                    {
                        this.Start();
                    }
                    else
                    {
                        this.Stop();
                    }
                }
            }
        }
        public string DiagDir
        {
            get
            {
                return this.diagDir;
            }
            set
            {
                diagDir = value;
            }
        }

        /// <summary>
        /// Built anew on each read, so the worker writes to a new file once the day changes;
        /// changing DiagDir or DiagFilePrefix moves the next batch too.
        /// </summary>
        public string DiagFile
        {
            get
            {
                string dateStr;
                DateTime now = DateTime.Now;

                // The date comes from the device culture's short date format, so one file is made
                // per day; slashes in that format are replaced so the name stays in diagDir.
                dateStr = now.ToShortDateString().Replace('/', '.');
                return this.diagDir + @"\" + this.diagFilePrefix + dateStr + ".log";
            }
        }

        public string DiagFilePrefix
        {
            get
            {
                return this.diagFilePrefix;
            }
            set
            {
                this.diagFilePrefix = value;
            }
        }

        /// <summary>
        /// When set, OnDiagMessage is raised on this control's thread through BeginInvoke.
        /// </summary>
        public Control SyncControl
        {
            get
            {
                return this.syncControl;
            }
            set
            {
                this.syncControl = value;
            }
        }

        /// <summary>
        /// Read by the Report methods under lock to decide which messages are queued; changes apply
        /// to the next message.
        /// </summary>
        public VerboseLevel VerboseLevel
        {
            get
            {
                return this.verboseLevel;
            }
            set
            {
                this.verboseLevel = value;
            }
        }
    }

    // ENDE

    // ////////////////////////////////////////////////////////////////////////
    //
    // DiagnoseRq File Class 
    //
    // Writes Diagnose Messages to defined files 
    //
    //  Part of a generic Diagnose Message System
    // 
    // ////////////////////////////////////////////////////////////////////////
    
    public class FileDiagnoseRq : DiagnoseRq
    {
        /// <summary>
        /// Formatted lines waiting for the worker; both adding and removing happen under
        /// lock(this).
        /// </summary>
        private ArrayList FMessageQueue;
        /// <summary>
        /// Set once per queued message; it wakes the worker and resets after one wait, so several
        /// messages may be handled in one batch.
        /// </summary>
        private AutoResetEvent FNewDiagMsgEvent;
        /// <summary>
        /// Opened and closed for each batch in ProcessNewMessages, so the log file is not kept open
        /// between batches.
        /// </summary>
        private StreamWriter FStreamWriter;
        /// <summary>
        /// The one shared instance; Dispose clears it, so the next Instance read builds a fresh
        /// object.
        /// </summary>
        private static FileDiagnoseRq instance;

        /// <summary>
        /// Protected, so callers get the object through Instance.
        /// </summary>
        protected FileDiagnoseRq()
            : base()
        {
            this.FStreamWriter = null;
            this.FNewDiagMsgEvent = new AutoResetEvent(false);
            this.FMessageQueue = new ArrayList();
        }

        // ################################################ override Methods ##
        protected override void Execute()
        {
            try
            {
                this.running = true;
                while ((this.terminated) == false)
                {
                    // have NewMessage-Event ?
                    if (this.FNewDiagMsgEvent.WaitOne(this.waitOneTimeout, false))
                    {
                        this.ProcessNewMessages();
                    }
                }
                // running is cleared before the final drain, so the Report methods reject new
                // messages and only those already queued, including Stop's message, are written.
                this.running = false;
                this.ProcessNewMessages();

            }
            catch (ThreadAbortException tex)
            {
                // On abort the message is added directly, bypassing the running check and the
                // verbose level, then written with the rest of the queue.
                this.FMessageQueue.Add(this.PrepareDiagMessage(DiagMsgType.Info, "Diagnose Stopped!" + tex.Message));
                this.ProcessNewMessages();
                this.running = false;
            }
        }

        // ################################################# Private Methods ##
        protected virtual void ProcessNewMessages()
        {
            // AppendText creates the day's file if it is missing and appends to it otherwise.
            this.FStreamWriter = File.AppendText(this.DiagFile);
            // Messages added while the loop runs are written in the same batch.
            while (this.FMessageQueue.Count > 0)
            {
                // The queue is read under the lock that the Report methods hold while adding.
                string CurrentDiagMsg;
                lock (this)
                {
                    CurrentDiagMsg = (string)this.FMessageQueue[0];
                    this.FMessageQueue.RemoveAt(0);
                }
                this.FStreamWriter.WriteLine(CurrentDiagMsg);
                // Each written line is also passed to OnDiagMessage subscribers.
                this.Report(CurrentDiagMsg);
            }
            this.FStreamWriter.Close();
        }

        // ################################################### Public Methods ##
        public override void Dispose()
        {
            // Disposed all Resources
            base.Dispose();
            // After base.Dispose has stopped the worker, the singleton is dropped so Instance
            // creates a new one.
            FileDiagnoseRq.instance = null;
        }


        /// <summary>
        /// Errors pass at every level except Off.
        /// </summary>
        public override void ReportError(string aMessage)
        {
            // Messages sent while not running are silently dropped.
            if (!this.running)
            {
                return;
            }
            lock (this)
            {
                if (this.VerboseLevel == VerboseLevel.Off)
                {
                    return;
                }
                this.FMessageQueue.Add(this.PrepareDiagMessage(DiagMsgType.Error, aMessage));
                this.FNewDiagMsgEvent.Set();
                return;
            }
        }
        public override void ReportInfo(string aMessage)
        {
            if (!this.running)
            {
                return;
            }
            lock (this)
            {
                // Infos pass only at levels other than Off, Error and Warning.
                switch (this.VerboseLevel)
                {
                    case VerboseLevel.Off:
                    case VerboseLevel.Error:
                    case VerboseLevel.Warning:
                        return;
                    default:
                        this.FMessageQueue.Add(this.PrepareDiagMessage(DiagMsgType.Info, aMessage));
                        this.FNewDiagMsgEvent.Set();
                        return;
                }
            }
        }

        public override void ReportWarning(string aMessage)
        {
            if (!this.running)
            {
                return;
            }
            lock (this)
            {
                // Warnings pass at any level except Off and Error.
                switch (this.VerboseLevel)
                {
                    case VerboseLevel.Off:
                    case VerboseLevel.Error:
                        return;
                    default:
                        this.FMessageQueue.Add(this.PrepareDiagMessage(DiagMsgType.Warning, aMessage));
                        this.FNewDiagMsgEvent.Set();
                        return;
                }
            }
        }

        public override void Start()
        {
            // Adds nothing to the base behaviour.
            base.Start();
        }

        public override void Stop()
        {
            base.Stop();
        }

        // ################################################################ Properties ##
        public static FileDiagnoseRq Instance
        {
            get
            {
                // Created on first access and again after Dispose has cleared the field.
                if (instance == null)
                {
                    FileDiagnoseRq.instance = new FileDiagnoseRq();
                }
                return instance;

            }
        }
    }
}

namespace OekoTempPPC.Properties
{
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Resources;
    using System.Diagnostics;

    /// <summary>
    ///    A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        /// <summary>
        /// Created on first use by ResourceManager and kept for later lookups.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        ///    Returns the cached ResourceManager instance used by this class.
        /// </summary>
        /// <returns>
        ///    Returning ResourceManager
        /// </returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // Looks up resources named "OekoTempPPC.Properties.Resources" in the assembly
                    // that contains this class.
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("OekoTempPPC.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///    Overrides the current thread's CurrentUICulture property for all
        ///    resource lookups using this strongly typed resource class.
        /// </summary>
        /// <returns>
        ///    Returning CultureInfo
        /// </returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                // Null until set.
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
    }
}
