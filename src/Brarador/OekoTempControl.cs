/*
 * Talks to a heating controller over a serial line, one request and one answer at a time, and
 * mirrors its values in a local data set. Callers queue Task objects, and the worker thread in
 * Execute runs each one through RunTask. RunTask writes a letter request ended by '\r' and waits
 * for the answer line, which ReadAnswers collects into the shared received buffer. Between tasks
 * the worker polls temperatures and digital outputs. Finished tasks wait in doneTasks until
 * DoSyncWork, called on the UI thread after OnOekoTempEvent, copies their values into the tables
 * and raises each task's OnDoneEvent.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Brarador
{
    /// <summary>
    /// RunTask maps each kind to a request letter and an expected value count: T and D expect 16
    /// values and P expects ParameterCount. W sends all the parameters and expects none back.
    /// </summary>
    public enum TaskType
    {
        ReadTemperatures,
        ReadDigiOut,
        ReadParameter,
        WriteParameter
    }

    // ////////////////////////////////////////////////////////////////////////
    //
    // OekoTemp Task
    //
    // One request to the controller. Carries the values that go out (WriteParameter)
    // or came back (the reads) between the worker thread and DoSyncWork.
    //
    // ////////////////////////////////////////////////////////////////////////

    public class Task
    {
        private TaskType taskType;
        /// <summary>
        /// For WriteParameter this holds the parameter values to send, filled in by AddTask. For a
        /// read it holds the parsed answer, and it stays null when the read failed.
        /// </summary>
        private object[] values;

        // ######################################################### Events ##
        public event EventHandler OnDoneEvent;

        // ################################################################ ctor ##
        public Task(TaskType aTaskType)
        {
            this.taskType = aTaskType;
            this.values = null;
        }

        // ############################################################ Public Methods ##
        internal void Done()
        {
            // DoSyncWork calls this on the UI thread once for every finished task, whether its
            // request succeeded or not.
            if (this.OnDoneEvent != null)
            {
                this.OnDoneEvent(this, EventArgs.Empty);
            }
        }

        // ################################################################ Properties ##
        public TaskType TaskType
        {
            get
            {
                return this.taskType;
            }
        }

        internal object[] Values
        {
            get
            {
                return this.values;
            }
            set
            {
                this.values = value;
            }
        }
    }

    // ////////////////////////////////////////////////////////////////////////
    //
    // OekoTemp Parameter
    //
    // Reads and writes the Value of a row of the local Parameter table by its ID
    //
    // ////////////////////////////////////////////////////////////////////////

    public class OekoTempParameter
    {
        private DataTable table;

        // ################################################################ ctor ##
        public OekoTempParameter(DataTable aTable)
        {
            this.table = aTable;
        }

        // ################################################################ Properties ##
        public int this[int id]
        {
            get
            {
                // Find looks the id up by key, so id must match a row in the table. Convert gives
                // back the stored UInt16 as a number from 0 to 65535, never a negative one.
                return Convert.ToInt32(this.table.Rows.Find(id)["Value"]);
            }
            // For example, -5 is stored as 65531, and GetDayOffset and GetNightOffset cast it back
            // to Int16 to get -5.
            set
            {
                // Negative values are kept as their 16-bit two's complement.
                this.table.Rows.Find(id)["Value"] = unchecked((UInt16)value);
            }
        }
    }

    // ////////////////////////////////////////////////////////////////////////
    //
    // OekoTemp Control
    //
    // Joins the data set, the serial port and the diagnose log. A worker thread
    // sends the queued tasks to the controller and polls the live values; the
    // UI thread takes the answers into the tables with DoSyncWork. Answers are
    // read by a thread of their own, as Mono raises no DataReceived and its
    // ReadExisting waits for data when none has come.
    //
    // ////////////////////////////////////////////////////////////////////////

    public class OekoTempControl : IDisposable
    {
        /// <summary>
        /// Number of parameters, IDs 0 to 550. A write sends this many values and a P answer must
        /// carry this many.
        /// </summary>
        private const int ParameterCount = 551;
        /// <summary>
        /// Milliseconds RunTask waits for the '\r' that ends an answer before it reports that no
        /// answer came.
        /// </summary>
        private const int AnswerTimeout = 5000;
        /// <summary>
        /// Milliseconds between polls of temperatures and digital outputs while no task is queued.
        /// </summary>
        private const int PollInterval = 1000;

        private bool disposed;
        /// <summary>
        /// Dispose sets this to end the loops of both threads and RunTask's wait for an answer.
        /// Start clears it.
        /// </summary>
        private bool terminated;
        private Thread workThread;
        private Thread readThread;
        /// <summary>
        /// The read thread appends to this buffer and RunTask cuts answers out of it, and every
        /// access locks on it.
        /// </summary>
        private StringBuilder received;
        private Queue taskQueue;
        /// <summary>
        /// Tasks that RunTask has finished, waiting for DoSyncWork to take them over on the UI
        /// thread. Access is locked on the list.
        /// </summary>
        private ArrayList doneTasks;
        private OekoTempDataSet oekoTempDataSet;
        private OekoTempParameter parameter;
        private SerialPortQtr serialPort;
        private Control syncControl;

        // ######################################################### Events ##
        public event EventHandler OnOekoTempEvent;

        // ################################################################ ctor ##
        public OekoTempControl()
        {
            this.disposed = false;
            this.taskQueue = new Queue();
            this.doneTasks = new ArrayList();
            this.received = new StringBuilder();
            this.oekoTempDataSet = new OekoTempDataSet();
            this.parameter = new OekoTempParameter(this.oekoTempDataSet.Tables["Parameter"]);
            this.serialPort = new SerialPortQtr(null);

            // Row 0 of Settings is read here, so that table must hold a row as soon as the data
            // set is made.
            DataRow settings = this.oekoTempDataSet.Tables["Settings"].Rows[0];
            // A bad BaudRate shows a message box and leaves the port at its own rate, and
            // construction goes on.
            try
            {
                this.serialPort.BaudRate = Convert.ToInt32(settings["BaudRate"]);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Exception in OekoTempControl.BaudRate: " + ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            FileDiagnoseRq.Instance.DiagDir = settings["DiagDir"].ToString();
            FileDiagnoseRq.Instance.DiagFilePrefix = settings["DiagPrefix"].ToString();
        }

        // ################################################# Private Methods ##
        private void Execute()
        {
            // The first poll waits a second, so a task queued right after Start goes first.
            DateTime lastPoll = DateTime.Now;
            // Queued tasks always go before polling, and a poll runs only when the queue is empty
            // and PollInterval has passed. For example, a write queued in mid-second is sent at
            // once, and the poll follows once the write is done.
            while (this.terminated == false)
            {
                Task aTask = null;
                lock (this.taskQueue)
                {
                    if (this.taskQueue.Count > 0)
                    {
                        aTask = (Task)this.taskQueue.Dequeue();
                    }
                }
                if (aTask != null)
                {
                    this.RunTask(aTask);
                }
                else if ((DateTime.Now - lastPoll).TotalMilliseconds >= PollInterval)
                {
                    lastPoll = DateTime.Now;
                    this.RunTask(new Task(TaskType.ReadTemperatures));
                    this.RunTask(new Task(TaskType.ReadDigiOut));
                }
                else
                {
                    // Keeps the idle loop from spinning, so a newly queued task waits at most
                    // about 50 ms.
                    Thread.Sleep(50);
                }
            }
        }

        /// <summary>
        /// Runs on its own thread and appends whatever the port delivers to received, so RunTask
        /// only has to look at the buffer. It ends when terminated is set or when the read throws.
        /// </summary>
        private void ReadAnswers()
        {
            try
            {
                while (this.terminated == false)
                {
                    string text = this.serialPort.ReadExisting();
                    lock (this.received)
                    {
                        this.received.Append(text);
                    }
                }
            }
            catch (Exception ex)
            {
                // Closing the port at Dispose ends the read as well; that is no error.
                if (this.terminated == false)
                {
                    FileDiagnoseRq.Instance.ReportError("Exception in OekoTempControl.ReadAnswers: " + ex.Message);
                }
            }
        }

        private void RunTask(Task aTask)
        {
            // WriteParameter matches no case, so it keeps "W" and a count of 0: its answer is the
            // bare letter.
            string letter = "W";
            int count = 0;
            switch (aTask.TaskType)
            {
                case TaskType.ReadTemperatures:
                    letter = "T";
                    count = 16;
                    break;
                case TaskType.ReadDigiOut:
                    letter = "D";
                    count = 16;
                    break;
                case TaskType.ReadParameter:
                    letter = "P";
                    count = ParameterCount;
                    break;
            }
            string request = letter;
            // Only a write carries values, as in W;p0;...;p550 with all 551 parameters from
            // AddTask.
            if (aTask.TaskType == TaskType.WriteParameter)
            {
                request += ";" + string.Join(";", aTask.Values);
            }

            try
            {
                // What came before the request, such as a late answer, is dropped.
                lock (this.received)
                {
                    this.received.Length = 0;
                }
                // '\r' ends every request and every answer.
                this.serialPort.Write(request + "\r");
                string answer = null;
                DateTime sent = DateTime.Now;
                // Checks every 20 ms for a whole line, and stops on an answer, on Dispose, or
                // after AnswerTimeout.
                while (answer == null && this.terminated == false && (DateTime.Now - sent).TotalMilliseconds < AnswerTimeout)
                {
                    Thread.Sleep(20);
                    lock (this.received)
                    {
                        string text = this.received.ToString();
                        int end = text.IndexOf('\r');
                        if (end >= 0)
                        {
                            // Only the first line is taken, without its '\r', and anything after
                            // it stays in the buffer.
                            answer = text.Substring(0, end);
                            this.received.Remove(0, end + 1);
                        }
                    }
                }

                if (answer == null)
                {
                    FileDiagnoseRq.Instance.ReportError("No answer to " + letter);
                }
                else
                {
                    // An answer such as "D;0;1;..." splits into 17 fields: the letter and 16
                    // values.
                    object[] values = this.ParseAnswer(aTask.TaskType, letter, count, answer.Split(';'));
                    if (values == null)
                    {
                        FileDiagnoseRq.Instance.ReportWarning("Wrong answer to " + letter + ": " + answer);
                    }
                    else
                    {
                        // A write's Values keep the parameters that were sent, because its answer
                        // brings none.
                        if (aTask.TaskType != TaskType.WriteParameter)
                        {
                            aTask.Values = values;
                        }
                        FileDiagnoseRq.Instance.ReportInfo("Answer to " + letter + " received");
                    }
                }
            }
            catch (Exception ex)
            {
                FileDiagnoseRq.Instance.ReportError("Exception in OekoTempControl.RunTask: " + ex.Message);
            }

            // Every task is handed on here, failed ones too, and a failed read still has null
            // Values.
            lock (this.doneTasks)
            {
                this.doneTasks.Add(aTask);
            }
            // With a SyncControl set, the event is posted to that control's thread with
            // BeginInvoke and the worker does not wait for it. Without one, the event runs on the
            // worker thread.
            if (this.OnOekoTempEvent != null)
            {
                if (this.syncControl != null)
                {
                    this.syncControl.BeginInvoke(this.OnOekoTempEvent, new object[] { this, EventArgs.Empty });
                }
                else
                {
                    this.OnOekoTempEvent(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Returns the values of a good answer, or null when the letter, the number of values or
        /// one of the values is wrong.
        /// </summary>
        private object[] ParseAnswer(TaskType aTaskType, string letter, int count, string[] fields)
        {
            // A write answer "W" gives one field with a count of 0, so it passes and returns an
            // empty array.
            if (fields[0] != letter || fields.Length != count + 1)
            {
                return null;
            }
            object[] values = new object[count];
            for (int i = 0; i < count; i++)
            {
                string field = fields[i + 1];
                double temperature;
                UInt16 parameterValue;
                switch (aTaskType)
                {
                    case TaskType.ReadTemperatures:
                        // The invariant culture needs a dot, as in 21.5, so a temperature written
                        // with a comma fails the parse.
                        if (!double.TryParse(field, NumberStyles.Float, CultureInfo.InvariantCulture, out temperature))
                        {
                            return null;
                        }
                        values[i] = temperature;
                        break;
                    case TaskType.ReadDigiOut:
                        if (field != "0" && field != "1")
                        {
                            return null;
                        }
                        values[i] = (field == "1");
                        break;
                    default:
                        // NumberStyles.None takes digits only, so a sign, spaces or a value above
                        // 65535 make the whole answer wrong.
                        if (!UInt16.TryParse(field, NumberStyles.None, CultureInfo.InvariantCulture, out parameterValue))
                        {
                            return null;
                        }
                        values[i] = parameterValue;
                        break;
                }
            }
            return values;
        }

        /// <summary>
        /// The parameters of heating circuit hk (0 = HK1) are 140 + 10 * hk + k: k = 0 night offset,
        /// 1 day offset, 2 party, 3 on/off, 4 vacation.
        /// </summary>
        private Task SetHKParameter(int hk, int k, int value)
        {
            // For example, hk 2 (HK3) with k 2 (party) gives ID 162. The value goes into the local
            // table first and then a write of all parameters is queued, so the controller gets the
            // whole table as it stands at that moment.
            this.parameter[140 + 10 * hk + k] = value;
            return this.WriteParameter();
        }

        private int GetHKParameter(int hk, int k)
        {
            return this.parameter[140 + 10 * hk + k];
        }

        // ################################################### Public Methods ##
        public void AddTask(Task aTask)
        {
            // The values are copied now, not when the worker sends, so later edits to the table do
            // not change this write.
            if (aTask.TaskType == TaskType.WriteParameter)
            {
                object[] values = new object[ParameterCount];
                for (int i = 0; i < ParameterCount; i++)
                {
                    values[i] = this.parameter[i];
                }
                aTask.Values = values;
            }
            lock (this.taskQueue)
            {
                this.taskQueue.Enqueue(aTask);
            }
        }

        public void Dispose()
        {
            // ShutDown may run twice; the port and the file are closed once only.
            if (this.disposed)
            {
                return;
            }
            this.disposed = true;
            // terminated is set only when Start made a worker. Join gives the worker up to 3 s to
            // finish its current task, whose answer wait also ends on terminated.
            if (this.workThread != null)
            {
                this.terminated = true;
                this.workThread.Join(3000);
            }
            // Closing the port also ends the read thread's blocked read, as ReadAnswers expects.
            this.serialPort.Close();
            this.oekoTempDataSet.Dispose();
        }

        /// <summary>
        /// Runs on the UI thread: takes the values of the finished tasks into their tables by ID,
        /// then raises each task's OnDoneEvent, also for a task that failed.
        /// </summary>
        public void DoSyncWork()
        {
            Task[] tasks;
            lock (this.doneTasks)
            {
                // Copying and clearing under the lock keeps the worker from waiting while the
                // tables and the OnDoneEvent handlers run.
                tasks = (Task[])this.doneTasks.ToArray(typeof(Task));
                this.doneTasks.Clear();
            }
            foreach (Task aTask in tasks)
            {
                string tableName = null;
                switch (aTask.TaskType)
                {
                    case TaskType.ReadTemperatures:
                        tableName = "Temperatures";
                        break;
                    case TaskType.ReadDigiOut:
                        tableName = "DigiOut";
                        break;
                    case TaskType.ReadParameter:
                        tableName = "Parameter";
                        break;
                }
                // Writes have no table and failed reads have null Values, so both only get Done.
                if (tableName != null && aTask.Values != null)
                {
                    DataTable table = this.oekoTempDataSet.Tables[tableName];
                    for (int i = 0; i < aTask.Values.Length; i++)
                    {
                        // The value at index i goes to the row whose ID is i, and an ID missing
                        // from the table is skipped.
                        DataRow row = table.Rows.Find(i);
                        if (row != null)
                        {
                            row["Value"] = aTask.Values[i];
                        }
                    }
                }
                aTask.Done();
            }
        }

        public int GetDayOffset(int hk)
        {
            // Offsets can be negative, so the stored UInt16 is cast back to Int16, for example
            // 65535 to -1.
            return unchecked((Int16)this.GetHKParameter(hk, 1));
        }

        public int GetNightOffset(int hk)
        {
            return unchecked((Int16)this.GetHKParameter(hk, 0));
        }

        public int GetPartySetting(int hk)
        {
            return this.GetHKParameter(hk, 2);
        }

        public int GetOnOffSetting(int hk)
        {
            return this.GetHKParameter(hk, 3);
        }

        public bool GetVacationSetting(int hk)
        {
            // Any nonzero stored value counts as vacation on.
            return this.GetHKParameter(hk, 4) != 0;
        }

        public Task ReadParameter()
        {
            Task aTask = new Task(TaskType.ReadParameter);
            this.AddTask(aTask);
            return aTask;
        }

        public Task SetDayOffset(int hk, int value)
        {
            return this.SetHKParameter(hk, 1, value);
        }

        public Task SetNightOffset(int hk, int value)
        {
            return this.SetHKParameter(hk, 0, value);
        }

        public Task SetPartySetting(int hk, int value)
        {
            return this.SetHKParameter(hk, 2, value);
        }

        public Task SetOnOffSetting(int hk, int value)
        {
            return this.SetHKParameter(hk, 3, value);
        }

        public Task SetVacationSetting(int hk, bool value)
        {
            return this.SetHKParameter(hk, 4, value ? 1 : 0);
        }

        /// <summary>
        /// Opens the port and starts the worker; with the port closed nothing is started. The log
        /// is started here too when its level, restored from the settings, is not Off.
        /// </summary>
        public void Start()
        {
            if (FileDiagnoseRq.Instance.VerboseLevel != VerboseLevel.Off)
            {
                FileDiagnoseRq.Instance.Start();
            }
            // If the port is not open after Open, the method returns without starting a thread, so
            // queued tasks stay unsent.
            this.serialPort.Open();
            if (this.serialPort.IsOpen == false)
            {
                FileDiagnoseRq.Instance.ReportError("Port " + this.serialPort.PortName + " is not open");
                return;
            }
            // terminated is cleared before the threads start, because both of their loops test it.
            this.terminated = false;
            this.workThread = new Thread(new ThreadStart(this.Execute));
            this.workThread.IsBackground = true;
            this.workThread.Start();
            this.readThread = new Thread(new ThreadStart(this.ReadAnswers));
            this.readThread.IsBackground = true;
            this.readThread.Start();
        }

        public Task WriteParameter()
        {
            Task aTask = new Task(TaskType.WriteParameter);
            this.AddTask(aTask);
            return aTask;
        }

        // ################################################################ Properties ##
        public OekoTempDataSet OekoTempDataSet
        {
            get
            {
                return this.oekoTempDataSet;
            }
        }

        public OekoTempParameter Parameter
        {
            get
            {
                return this.parameter;
            }
        }

        public SerialPortQtr SerialPort
        {
            get
            {
                return this.serialPort;
            }
        }

        public Control SyncControl
        {
            get
            {
                return this.syncControl;
            }
            // Once set, RunTask posts OnOekoTempEvent to this control's thread instead of raising
            // it on the worker.
            set
            {
                this.syncControl = value;
            }
        }
    }
}
