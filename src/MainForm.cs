/*
 * Runs a TCP server with a WinForms window: the start button opens the listening socket, starts a
 * background accept loop and opens the SQLite catalogue, and each accepted client gets its own
 * background thread. Incoming lines are read in counted batches by receive and dispatched on their
 * first line (Scan, SetName, Finish), and the replies go back over the same socket. Worker threads
 * share static state with the UI: the catalogue table, which is locked on every shown read and
 * write, and the two grid tables, whose rows are added through Invoke. Settings come from
 * setinventar.ini in the working directory, and log lines reach the list box only through
 * WriteToFormLog.
 */
using MessagingToolkit.QRCode.Codec;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
namespace ServerMDLP
{
    public class MainForm : Form
    {
        /// <summary>
        /// Created once in the constructor to run WaitConnection and started by the start button;
        /// the button stays disabled after a successful start, so Start is not reached twice.
        /// </summary>
        private static Thread WaitingForConnecting;
        private SettingsFrom settingsForm;
        private AboutForm aboutForm;
        /// <summary>
        /// Fallbacks that GetSet and OpenDir use when the ini file is missing, has no '=' or cannot
        /// be parsed.
        /// </summary>
        private const int DefaultPort = 2000;
        private const string DefaultFilePath = "C:\\";
        /// <summary>
        /// Filled by GetSet from the ini file; fullFileName is only assigned, to false, when the
        /// ini file is absent.
        /// </summary>
        internal static string filePath;
        internal static int Port;
        internal static bool fullFileName;
        /// <summary>
        /// Set by DbConnectionSettings to inventory.sqlite under CurrentPath; ConnectDB creates the
        /// file if it is missing.
        /// </summary>
        private string dbFileName;
        /// <summary>
        /// Replaced by ConnectDB with an opened connection; until then it is the unconfigured
        /// instance made in DbConnectionSettings, so closeBtn_Click can close it without a null
        /// check.
        /// </summary>
        private SQLiteConnection dbConn;
        private SQLiteCommand sqlCmd;
        public DataTable dt2;
        /// <summary>
        /// Static tables shown by the two grids; client threads build rows for them and add those
        /// rows only through Invoke on the grid, so every change runs on the UI thread.
        /// </summary>
        public static DataTable sgtinDT;
        public static DataTable ssccDT;
        private IContainer components;
        private Button startBtn;
        private Button closeBtn;
        private Button button3;
        internal ListBox FormLoglistBox;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem сервисToolStripMenuItem;
        private ToolStripMenuItem SettungToolStripMenuItem;
        private ToolStripMenuItem справкаToolStripMenuItem;
        private ToolStripMenuItem оПрограммеToolStripMenuItem;
        private ToolStripMenuItem установкаКлиентаToolStripMenuItem;
        private DataGridView SgtinDataGrid;
        private Label label1;
        private BindingSource sgtinBindingSource;
        private sgtinDataSet sgtinDataSet;
        private DataGridView SsccDataGrid;
        private ssccDataSet ssccDataSet;
        private Label label2;
        private Button button4;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private DataGridViewTextBoxColumn ssccDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private BindingSource ssccBindingSource;
        private CheckBox ssccChkAll;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private CheckBox sgtinChkAll;
        private Button clear_sscc_button;
        private Button clear_sgtin_button;
        private string CurrentPath = "";
        public static string rootPath = Directory.GetCurrentDirectory();
        /// <summary>
        /// In-memory catalogue of code and name pairs, loaded from the Sgtin table and extended by
        /// SaveSgtinToDB; the instance itself is the lock object for every read and write shown
        /// here.
        /// </summary>
        public static DataTable sgtinCatalogDataTable = new SgtinCatalog.SgtinCatalogDataTable();
        /// <summary>
        /// Set by ExitProgram before the listening socket is closed, so the failure that Accept
        /// then throws in WaitConnection is not shown as a connection error.
        /// </summary>
        internal static bool ExitApplication = false;
        internal delegate void FormLogDelegate(string message);
        /// <summary>
        /// Order matters: the tables are bound after InitializeComponent, replacing the designer's
        /// binding sources, and GetSet and DbConnectionSettings only read settings and name the
        /// database file; nothing is opened until the start button is pressed.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            DirectoryInfo directoryInfo = new DirectoryInfo(".");
            CurrentPath = directoryInfo.FullName;
            sgtinDT = new sgtinDataSet.sgtinDataTable();
            ssccDT = new ssccDataSet.ssccDataTable();
            SgtinDataGrid.DataSource = sgtinDT;
            SsccDataGrid.DataSource = ssccDT;
            WaitingForConnecting = new Thread(new ThreadStart(WaitConnection));
            GetSet();
            DbConnectionSettings();
        }
        /// <summary>
        /// The button is disabled first so a second click cannot start the accept thread again; it
        /// is enabled again only when CreateSocketNew reports failure, before the thread has been
        /// started.
        /// </summary>
        private void startBtn_Click(object sender, EventArgs e)
        {
            startBtn.Enabled = false;
            SocketServ socket = new SocketServ();
            if (!socket.CreateSocketNew())
            {
                startBtn.Enabled = true;
                return;
            }
            FormLoglistBox.Items.Add(Utils.DTnow + ": Запуск");
            WaitingForConnecting.Start();
            // Runs after the accept thread starts, so a client can connect before the catalogue
            // has been loaded from the database.
            ConnectDB();
        }
        /// <summary>
        /// Close raises FormClosed, which runs ExitProgram, so the socket and the accept thread are
        /// handled there after the database connection is closed here.
        /// </summary>
        private void closeBtn_Click(object sender, EventArgs e)
        {
            dbConn.Close();
            Close();
        }
        /// <summary>
        /// ExitApplication is set before the socket closes so WaitConnection's catch stays quiet;
        /// any exception from Abort is swallowed so shutdown still reaches CloseSocket and
        /// Application.Exit.
        /// </summary>
        private void ExitProgram()
        {
            ExitApplication = true;
            try
            {
                WaitingForConnecting.Abort();
            }
            catch { }
            SocketServ.CloseSocket();
            Application.Exit();
        }
        /// <summary>
        /// Runs on the UI thread; setting TopIndex to the last index keeps the newest message
        /// scrolled into view.
        /// </summary>
        internal void AddToFormLog(string Message)
        {
            FormLoglistBox.Items.Add(Message);
            FormLoglistBox.TopIndex = FormLoglistBox.Items.Count - 1;
        }
        /// <summary>
        /// Invoke blocks the calling worker thread until the UI thread has added the line, so log
        /// lines keep the order in which they were written.
        /// </summary>
        internal void WriteToFormLog(string logMessageText) => FormLoglistBox.Invoke(new FormLogDelegate(AddToFormLog), new object[] { logMessageText });
        /// <summary>
        /// Per-connection loop: each pass appends whatever receive returned to a local table,
        /// checks the socket, then treats row 0 as the command and row 1 as its payload. Because
        /// the table outlives each pass, lines from several receive calls pile up until a branch
        /// clears it.
        /// </summary>
        internal void GetMessages(object state)
        {
            string errorMessage = "";
            string[] resultString;
            SocketServ.ConnectionInfo current = (SocketServ.ConnectionInfo)state;
            string IP = SocketServ.GetIP(state);
            var table = new DataTable("TableTask");
            table.Columns.Add(new DataColumn($"Row", typeof(string)));
            while (true)
            {
                Thread.Sleep(1);
                try
                {
                    resultString = receive(state);
                    if (resultString != null)
                    {
                        WriteToFormLog($@"{Utils.DTnow}: IP:{IP} Получение данных");
                        for (int index = 0; index < resultString.Length; index++)
                        {
                            if (resultString[index] == null)
                                break;

                            var row = table.NewRow();
                            row[0] = resultString[index];

                            table.Rows.Add(row);
                        }
                    }

                    // A closed socket ends the loop before any command is dispatched, even if
                    // lines were just received.
                    if (!SocketServ.ProverkaSocketa(state))
                    {
                        WriteToFormLog($@"{Utils.DTnow}: IP:{IP} Отключение");
                        SocketServ.CloseHandler(state);
                        current.Thread.Abort();
                        break;
                    }
                    else
                    {
                        string command = "";
                        string _content = "";
                        string gtin = "";
                        string sgtin = "";
                        string sscc = "", name = "";
                        // With no rows (receive gave nothing) the else branch replies "ERROR;"
                        // with the still-empty errorMessage and the loop goes round again.
                        if (table.Rows.Count != 0)
                        {
                            command = table.Rows[0][0].ToString().Trim();
                            if (command == "Scan")
                            {
                                WriteToFormLog($@"{Utils.DTnow}: IP:{IP} Scan");
                                // One leading \x1D is dropped and the code is the text before the
                                // first ';'; for "12345678901234ABC;5" the code is
                                // "12345678901234ABC" and, below, the lookup key is
                                // "12345678901234".
                                _content = TrimFirst(table.Rows[1][0].ToString().Trim(), "\x1D"); //удаляем \x029
                                sgtin = _content.Split(';')[0];
                                // A code starting with "00" gets "SUCCESS;" without any catalogue
                                // lookup and the connection is closed.
                                if (sgtin.StartsWith("00", StringComparison.Ordinal))
                                {
                                    SocketServ.SendDataToClient(@"SUCCESS;", state);
                                    WriteToFormLog($@"{Utils.DTnow}: IP:{IP} Set name");
                                    SocketServ.CloseHandler(state);
                                    current.Thread.Abort();
                                    table.Clear();
                                }
                                else
                                        if (sgtin.Length >= 14)
                                {
                                    gtin = sgtin.Substring(0, 14);
                                    name = GetNameBySgtin(gtin);
                                    // GetNameBySgtin returns an empty string when no catalogue row
                                    // matches, so an empty name means unknown.
                                    if (name != "")
                                    {
                                        SocketServ.SendDataToClient($@"SUCCESS;{name}", state);
                                        WriteToFormLog($@"{Utils.DTnow}: IP:{IP} Установлено имя: {name}");
                                    }
                                    else
                                    {
                                        table.Clear();
                                        SocketServ.SendDataToClient($@"ERROR;DONT_FIND_NAME", state);
                                        WriteToFormLog($@"{Utils.DTnow}: IP:{IP} Не найден товар по Sgtin!");
                                    }
                                    SocketServ.CloseHandler(state);
                                    current.Thread.Abort();
                                    table.Clear();
                                }
                                else
                                {
                                    table.Clear();
                                    SocketServ.SendDataToClient($@"ERROR;WRONG_BARCODE_LENGHT", state);
                                    WriteToFormLog($@"{Utils.DTnow}: IP:{IP}. Ошибка: слишком короткий штрихкод.");
                                }
                                break;
                            }
                            else
                                if (command == "SetName")
                            {
                                WriteToFormLog($@"{Utils.DTnow}: IP:{IP} Задание названия");
                                _content = TrimFirst(table.Rows[1][0].ToString().Trim(), "\x1D"); //удаляем \x029
                                // The payload is split into named parts; all three keys must be
                                // present, and & evaluates every ContainsKey, which has no side
                                // effects, so it acts like &&.
                                var SgtinAndName = SocketServ.GetSgtinAndName(_content, ';');
                                if (SgtinAndName.ContainsKey("sgtin") & SgtinAndName.ContainsKey("gtin") & SgtinAndName.ContainsKey("name"))
                                {
                                    // The gtin part, not the full sgtin, is stored as the key, so
                                    // a later Scan of any code with the same first 14 characters
                                    // finds this name.
                                    SaveSgtinToDB(SgtinAndName["gtin"], SgtinAndName["name"]);
                                    WriteToFormLog($@"{Utils.DTnow}: IP:{IP} Для данного SGTIN задано название {SgtinAndName["name"]}");
                                    SocketServ.SendDataToClient(@"SUCCESS;", state);
                                }
                                else
                                {
                                    SocketServ.SendDataToClient(@"ERROR;", state);
                                    WriteToFormLog($@"{Utils.DTnow}: IP:{IP} Ошибка при задании названия");
                                }
                                SocketServ.CloseHandler(state);
                                current.Thread.Abort();
                                table.Clear();
                                break;
                            }
                            else
                                if (command == "Finish")
                            {
                                // Every row except the command row and rows reading "empty" must
                                // hold "code;sscc"; a row without ';' or with a code under two
                                // characters throws, and the outer catch replies with a write
                                // error.
                                foreach (DataRow row in table.Rows)
                                {
                                    if (row[0].ToString() != command && row[0].ToString() != "empty")
                                    {
                                        _content = TrimFirst(row[0].ToString().Trim(), "\x1D"); //удаляем \x029
                                        string[] _contents = _content.Split(';');
                                        sgtin = _contents[0];
                                        sscc = _contents[1];
                                        // "00" codes go to the SSCC table with the code only;
                                        // other codes go to the sgtin table with the second field
                                        // as Name, so "ABC;Box1" gives Sgtin "ABC" and Name
                                        // "Box1".
                                        if (sgtin.Substring(0, 2) == "00")
                                        {
                                            AddInSSCCDataSet(sgtin);
                                        }
                                        else
                                        {
                                            AddInSgtinDataSet(sgtin, sscc);
                                        }
                                    }
                                }
                                // Rebinding and refreshing on the UI thread after the batch makes
                                // the grids show every row added through Invoke above.
                                SgtinDataGrid.Invoke(new MethodInvoker(() => {
                                    SgtinDataGrid.DataSource = sgtinDT;
                                    SgtinDataGrid.Refresh();
                                }));
                                SsccDataGrid.Invoke(new MethodInvoker(() => {
                                    SsccDataGrid.DataSource = ssccDT;
                                    SsccDataGrid.Refresh();
                                }));
                                table.Clear();
                                // _content still holds the payload of the last processed row,
                                // which is echoed back in the reply.
                                SocketServ.SendDataToClient($@"SUCCESS;{_content}", state);
                                WriteToFormLog($@"{Utils.DTnow}: IP:{IP} Finish");
                                SocketServ.CloseHandler(state);
                                current.Thread.Abort();
                                table.Clear();
                                break;
                            }
                            else
                            {
                                // Unknown commands get an error reply, and the loop ends after the
                                // connection is closed.
                                SocketServ.SendDataToClient($@"ERROR;{errorMessage}", state);
                                SocketServ.CloseHandler(state);
                                current.Thread.Abort();
                                table.Clear();
                                break;
                            }
                        }
                        else
                        {
                            table.Clear();
                            SocketServ.SendDataToClient($@"ERROR;{errorMessage}", state);
                            WriteToFormLog($@"{Utils.DTnow}: IP:{IP} {errorMessage}");
                        }
                    }
                }
                catch (Exception exc) when (!(exc is ThreadAbortException))
                {
                    table.Clear();
                    SocketServ.SendDataToClient(@"ERROR;Ошибка записи данных", state);
                    WriteToFormLog($@"{Utils.DTnow}: IP:{IP} Ошибка записи данных!{exc}");
                }
            }
        }

        /// <summary>
        /// Framing: the first cReceive gives a count as text, then exactly that many more cReceive
        /// calls each give one line. For count "3", result[0..2] are filled and result[3] stays
        /// null. Any failed read, a count of "0", text that is not a number, or a count out of
        /// range returns null after logging.
        /// </summary>
        internal string[] receive(Object state)
        {
            string sLength = "";
            string Message = "";
            // The array size caps a batch at 5000 lines; a full batch leaves no null slot, and
            // GetMessages then stops at the array's Length.
            string[] result = new string[5000];
            SocketServ.ConnectionInfo current = (SocketServ.ConnectionInfo)state;
            string IP = SocketServ.GetIP(state);
            //Проверяем состояние сокета
            if (!SocketServ.ProverkaSocketa(state))
            {
                return null;
            }

            //Получение контрольных данных
            if (!SocketServ.cReceive(ref sLength, ref Message, state))
            {
                if (Message != "")
                {
                    WriteToFormLog($@"{Utils.DTnow}: IP:{IP} {Message}");
                }
                return null;
            }
            if (sLength == "0")
            {
                WriteToFormLog($@"{Utils.DTnow} : IP:{IP} Ошибка получения данных!");
                return null;
            }
            else
            {
                //Контрольня длина данных в числовой тип
                int length;
                try
                {
                    length = Convert.ToInt32(sLength);
                }
                catch
                {
                    WriteToFormLog($@"{Utils.DTnow}: IP:{IP} Ошибка при чтении данных!");
                    return null;
                }
                // Negative counts and counts above 5000 are rejected before anything is written
                // into the array.
                if (length < 0 || length > result.Length)
                {
                    WriteToFormLog($@"{Utils.DTnow}: IP:{IP} Ошибка при чтении данных!");
                    return null;
                }
                //Получаем данные
                for (Int32 i = 0; i < length; i++)
                {
                    //Идет получение порций данных!
                    string chunkInformation = "";
                    string errorChunk = "";
                    if (!SocketServ.cReceive(ref chunkInformation, ref errorChunk, state))
                    {
                        if (errorChunk != "")
                        {
                            WriteToFormLog($@"{Utils.DTnow}: IP:{IP} {errorChunk}");
                        }
                        return null;
                    }
                    result[i] = chunkInformation;
                }
                return result;
            }
        }

        private void button3_Click(object sender, EventArgs e) => FormLoglistBox.Items.Clear();
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e) => ExitProgram();
        /// <summary>
        /// Binds and listens with a backlog of 10, then accepts forever; each client gets a
        /// ConnectionInfo and a background thread running ProcessedMessages.Get with it as the
        /// argument. The loop ends only by an exception, such as Accept failing once ExitProgram
        /// has closed the socket.
        /// </summary>
        public void WaitConnection()
        {
            try
            {
                SocketServ.Server.Bind(SocketServ.ipEndPoint);
                SocketServ.Server.Listen(10);
                while (true)
                {
                    Socket clientSocket = SocketServ.Server.Accept();
                    if (clientSocket.Connected)
                    {
                        SocketServ.ConnectionInfo current = new SocketServ.ConnectionInfo
                        {
                            Socket = clientSocket
                        };
                        WriteToFormLog($@"{Utils.DTnow} : IP:{SocketServ.GetIP(current)} Подключение");
                        // IsBackground lets the process exit without waiting for client threads
                        // still inside a receive.
                        current.Thread = new Thread(new ParameterizedThreadStart(new ProcessedMessages(this).Get))
                        {
                            IsBackground = true
                        };
                        current.Thread.Start(current);
                        // The shared connection list is only added to under its own lock, because
                        // accepts happen on this thread while other threads can use the same list.
                        lock (SocketServ._connections)
                        {
                            SocketServ._connections.Add(current);
                        }
                    }
                }
            }
            catch
            {
                if (!ExitApplication)
                {
                    MessageBox.Show("Проблемы с подключением");
                }
            }
        }
        /// <summary>
        /// Each menu click builds a new modal settings dialog; the settings it changes are read
        /// only by GetSet, which runs at construction.
        /// </summary>
        private void SettungToolStripMenuItem_Click(object sender, EventArgs e)
        {
            settingsForm = new SettingsFrom();
            settingsForm.ShowDialog();
        }
        private void оПрограммеToolStripMenuItem_Click(object sender, EventArgs e)
        {
            aboutForm = new AboutForm();
            aboutForm.ShowDialog();
        }
        /// <summary>
        /// Reads only the first line of setinventar.ini and returns the text after its first '=';
        /// for "dir=X" it returns "X" and also stores it in filePath. An empty file gives a null
        /// line, whose exception is caught and yields the default.
        /// </summary>
        private string OpenDir()
        {
            string str = "";
            string path = CurrentPath + "\\setinventar.ini";
            if (File.Exists(path))
            {
                using (StreamReader sr = new StreamReader(path))
                {
                    str = sr.ReadLine();
                }
                try
                {
                    var pos = str.IndexOf('=');
                    if (pos != -1)
                    {
                        filePath = str.Remove(0, pos + 1);
                        return filePath;
                    }
                    else
                    {
                        return DefaultFilePath;
                    }
                }
                catch
                {
                    return DefaultFilePath;
                }
            }
            else
            {
                return DefaultFilePath;
            }
        }
        /// <summary>
        /// Static so it can run without a form; line one gives filePath and line two gives Port.
        /// For "port=2005" Port becomes 2005, while "port=abc" or a missing second line throws
        /// inside the try and falls back to 2000.
        /// </summary>
        public static void GetSet()
        {
            string str1;
            string str2 = "";
            string path = new DirectoryInfo(".").FullName + "\\setinventar.ini";

            if (File.Exists(path))
            {
                using (StreamReader sr = new StreamReader(path))
                {
                    str1 = sr.ReadLine();
                    str2 = sr.ReadLine();
                }
                try
                {
                    var pos = str1.IndexOf('=');
                    if (pos != -1)
                    {
                        filePath = str1.Remove(0, pos + 1);
                    }
                    else
                    {
                        filePath = DefaultFilePath;
                    }
                }
                catch
                {
                    filePath = DefaultFilePath;
                }
                try
                {
                    var pos = str2.IndexOf('=');
                    if (pos != -1)
                    {
                        Port = int.Parse(str2.Remove(0, pos + 1));
                    }
                    else
                    {
                        Port = DefaultPort;
                    }
                }
                catch
                {
                    Port = DefaultPort;
                }
            }
            else
            {
                filePath = DefaultFilePath;
                fullFileName = false;
                Port = DefaultPort;
            }
        }
        /// <summary>
        /// Opens the QR code dialog modally with a new instance each time.
        /// </summary>
        private void установкаКлиентаToolStripMenuItem_Click(object sender, EventArgs e)
        {
            QrCode QRform = new QrCode();
            QRform.ShowDialog();
        }
        /// <summary>
        /// The row is built on the calling thread and only added inside Invoke, so the bound grid
        /// changes on the UI thread.
        /// </summary>
        public void AddSgtinRow(string Sgtin, string Name)
        {
            var dr = sgtinDT.NewRow();
            dr["Flag"] = false;
            dr["Sgtin"] = Sgtin;
            dr["Name"] = Name;
            dr["Price"] = 0;
            SgtinDataGrid.Invoke(new MethodInvoker(() => {
                sgtinDT.Rows.Add(dr);
                SgtinDataGrid.DataSource = sgtinDT;
                SgtinDataGrid.Refresh();
            }));
        }
        /// <summary>
        /// The catalogue row is added in memory before the insert, so a database failure leaves the
        /// name usable for lookups until restart but not saved; errors are logged, not rethrown.
        /// </summary>
        public Boolean SaveSgtinToDB(string Sgtin, string Name)
        {
            bool result = false;
            try
            {
                // Each client has a thread of its own: one at a time adds to the catalogue and
                // reopens the shared connection.
                lock (sgtinCatalogDataTable)
                {
                    System.Data.DataRow row = sgtinCatalogDataTable.NewRow();
                    row["sgtin"] = Sgtin;
                    row["med_name"] = Name;
                    sgtinCatalogDataTable.Rows.Add(row);
                    using (SQLiteCommand command = new SQLiteCommand())
                    {
                        command.Connection = dbConn;
                        if (dbConn.State == ConnectionState.Open)
                        {
                            dbConn.Close();
                        }
                        dbConn.Open();
                        // Parameters keep the code and the name as data, so quotes or semicolons
                        // inside them cannot break the statement.
                        command.CommandText = "INSERT INTO Sgtin (sgtin, med_name) VALUES (@sgtin, @medName)";
                        command.Parameters.AddWithValue("@sgtin", Sgtin);
                        command.Parameters.AddWithValue("@medName", Name);
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                WriteToFormLog(Utils.DTnow + " Ошибка при записи в каталог препаратов. " + ex.Message);
            }

            return result;
        }
        /// <summary>
        /// Called from client threads; Invoke blocks until the row is in sgtinDT, and each added
        /// row widens column 1 by one pixel.
        /// </summary>
        public void AddInSgtinDataSet(String sgtin, String _name)
        {
            var dr = sgtinDT.NewRow();
            dr["Flag"] = false;
            dr["Sgtin"] = sgtin;
            dr["Name"] = _name;
            dr["Price"] = 0;
            Action d = delegate
            {
                sgtinDT.Rows.Add(dr);
                SgtinDataGrid.Columns[1].Width += 1;
            };
            SgtinDataGrid.Invoke(d);
        }
        /// <summary>
        /// Same as AddInSgtinDataSet for the SSCC table, which has no Name column.
        /// </summary>
        public void AddInSSCCDataSet(string sscc)
        {
            var dr = ssccDT.NewRow();
            dr["Flag"] = false;
            dr["Sscc"] = sscc;
            dr["Price"] = 0;
            Action d = delegate
            {
                ssccDT.Rows.Add(dr);
                SsccDataGrid.Columns[1].Width += 1;
            };
            SsccDataGrid.Invoke(d);
        }
        /// <summary>
        /// Counts checked rows in column 0, the Flag column of both tables, and opens the save
        /// dialog only when at least one row in either table is checked.
        /// </summary>
        private void SaveReport_Click(object sender, EventArgs e)
        {
            SaveForm SaveReportForm = new SaveForm();
            if (AtLeastOneCheckedInDataTable(sgtinDT, 0) > 0 || AtLeastOneCheckedInDataTable(ssccDT, 0) > 0)
            {
                SaveReportForm.ShowDialog();
            }
            else
            {
                MessageBox.Show("Не выбран ни один пункт.");
            }
        }
        /// <summary>
        /// Setting each checkbox cell writes through the Flag binding, so the counts in
        /// SaveReport_Click see the change.
        /// </summary>
        private void SsccChkAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in SsccDataGrid.Rows)
            {
                DataGridViewCheckBoxCell cbCell = (DataGridViewCheckBoxCell)row.Cells[0];
                cbCell.Value = ssccChkAll.Checked;
            }
        }
        private void SgtinChkAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in SgtinDataGrid.Rows)
            {
                DataGridViewCheckBoxCell cbCell = (DataGridViewCheckBoxCell)row.Cells[0];
                cbCell.Value = sgtinChkAll.Checked;
            }
        }
        /// <summary>
        /// Only names the database file; the real connection is opened by ConnectDB when the server
        /// starts.
        /// </summary>
        private void DbConnectionSettings()
        {
            dbConn = new SQLiteConnection();
            sqlCmd = new SQLiteCommand();
            dbFileName = CurrentPath + "\\inventory.sqlite";
        }
        /// <summary>
        /// Runs on the UI thread from the start button; only SQLiteException is caught, and the
        /// table is created if absent before the catalogue is loaded into memory.
        /// </summary>
        private void ConnectDB()
        {
            if (!File.Exists(dbFileName))
            {
                SQLiteConnection.CreateFile(dbFileName);
            }
            try
            {
                dbConn = new SQLiteConnection("Data Source=" + dbFileName + ";Version=3;");
                dbConn.Open();
                sqlCmd.Connection = dbConn;
                sqlCmd.CommandText = "CREATE TABLE IF NOT EXISTS Sgtin (id INTEGER PRIMARY KEY AUTOINCREMENT, sgtin TEXT, med_name TEXT)";
                sqlCmd.ExecuteNonQuery();
                WriteToFormLog(Utils.DTnow + " Подключились к БД препаратов.");
                WriteToFormLog(dbFileName + "\n");
                FillSgtinCatalog();
            }
            catch (SQLiteException ex)
            {
                WriteToFormLog("Ошибка подключения к БД. Ошибка: " + ex.Message);
            }
        }
        /// <summary>
        /// Fill appends the stored rows to the static catalogue; it runs once per start, before any
        /// later SaveSgtinToDB appends.
        /// </summary>
        private void FillSgtinCatalog()
        {
            SQLiteDataAdapter DataAdapter = new SQLiteDataAdapter("SELECT id, sgtin, med_name FROM Sgtin", dbConn);
            DataAdapter.Fill(sgtinCatalogDataTable);
        }
        /// <summary>
        /// Exact string match scanning from the end; returns an empty string when the code is
        /// absent, which the Scan branch reports as not found.
        /// </summary>
        public string GetNameBySgtin(string Sgtin)
        {
            string medName = "";
            // The last row of a code holds the name that SetName gave it most recently.
            lock (sgtinCatalogDataTable)
            {
                for (int i = sgtinCatalogDataTable.Rows.Count - 1; i >= 0; i--)
                {
                    System.Data.DataRow row = sgtinCatalogDataTable.Rows[i];
                    if (row["sgtin"].ToString() == Sgtin)
                    {
                        medName = row["med_name"].ToString();
                        break;
                    }
                }
            }
            return medName;
        }
        /// <summary>
        /// Returns a count, not a flag: the number of rows whose column at checkedIndex is true.
        /// Each value is cast to Boolean, which every row added in this file satisfies because Flag
        /// is set to false.
        /// </summary>
        public int AtLeastOneCheckedInDataTable(DataTable dt, int checkedIndex)
        {
            int ind = 0;
            foreach (DataRow row in dt.Rows)
            {
                if ((Boolean)row.ItemArray[checkedIndex])
                {
                    ind += 1;
                }
            }
            return ind;
        }
        /// <summary>
        /// Drops exactly one leading character when str starts with removingChar, so it fits
        /// one-character arguments such as "\x1D"; "\x1D\x1DA" becomes "\x1DA".
        /// </summary>
        public static string TrimFirst(string str, string removingChar)
        {
            if (str.StartsWith(removingChar, StringComparison.Ordinal))
            {
                str = str.Substring(1, str.Length - 1);
            }
            return str;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Unchecking the select-all box fires SsccChkAll_CheckedChanged, which then runs over the
        /// now empty grid.
        /// </summary>
        private void Clear_sscc_button_Click(object sender, EventArgs e)
        {
            ssccDT.Rows.Clear();
            ssccChkAll.Checked = false;
            SsccDataGrid.Refresh();
        }

        private void Clear_sgtin_button_Click(object sender, EventArgs e)
        {
            sgtinDT.Clear();
            sgtinChkAll.Checked = false;
            SgtinDataGrid.Refresh();
        }

        /// <summary>
        /// Releases the designer components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the checkbox columns sit at index 0 and bind to "Flag", which the
        /// select-all handlers and the save check rely on, and the grids' binding sources set here
        /// are replaced by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            startBtn = new Button();
            closeBtn = new Button();
            FormLoglistBox = new ListBox();
            button3 = new Button();
            menuStrip1 = new MenuStrip();
            сервисToolStripMenuItem = new ToolStripMenuItem();
            SettungToolStripMenuItem = new ToolStripMenuItem();
            установкаКлиентаToolStripMenuItem = new ToolStripMenuItem();
            справкаToolStripMenuItem = new ToolStripMenuItem();
            оПрограммеToolStripMenuItem = new ToolStripMenuItem();
            SgtinDataGrid = new DataGridView();
            dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            sgtinBindingSource = new BindingSource(components);
            this.sgtinDataSet = new sgtinDataSet();
            label1 = new Label();
            SsccDataGrid = new DataGridView();
            dataGridViewCheckBoxColumn2 = new DataGridViewCheckBoxColumn();
            ssccDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            ssccBindingSource = new BindingSource(components);
            this.ssccDataSet = new ssccDataSet();
            label2 = new Label();
            button4 = new Button();
            ssccChkAll = new CheckBox();
            sgtinChkAll = new CheckBox();
            clear_sscc_button = new Button();
            clear_sgtin_button = new Button();
            menuStrip1.SuspendLayout();
            ((ISupportInitialize)SgtinDataGrid).BeginInit();
            ((ISupportInitialize)sgtinBindingSource).BeginInit();
            ((ISupportInitialize)this.sgtinDataSet).BeginInit();
            ((ISupportInitialize)SsccDataGrid).BeginInit();
            ((ISupportInitialize)ssccBindingSource).BeginInit();
            ((ISupportInitialize)this.ssccDataSet).BeginInit();
            SuspendLayout();
            // 
            // startBtn
            // 
            startBtn.BackColor = Color.Green;
            startBtn.FlatStyle = FlatStyle.Flat;
            startBtn.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            startBtn.ForeColor = Color.White;
            startBtn.Location = new Point(12, 32);
            startBtn.Name = "startBtn";
            startBtn.Size = new Size(139, 36);
            startBtn.TabIndex = 0;
            startBtn.Text = "Запуск";
            startBtn.UseVisualStyleBackColor = false;
            startBtn.Click += new EventHandler(startBtn_Click);
            // 
            // closeBtn
            // 
            closeBtn.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            closeBtn.ForeColor = Color.Maroon;
            closeBtn.Location = new Point(1108, 28);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new Size(143, 37);
            closeBtn.TabIndex = 1;
            closeBtn.Text = "Закрыть";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += new EventHandler(closeBtn_Click);
            // 
            // FormLoglistBox
            // 
            FormLoglistBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            FormLoglistBox.FormattingEnabled = true;
            FormLoglistBox.Location = new Point(12, 74);
            FormLoglistBox.MaximumSize = new Size(1080, 700);
            FormLoglistBox.Name = "FormLoglistBox";
            FormLoglistBox.Size = new Size(1080, 108);
            FormLoglistBox.TabIndex = 2;
            // 
            // button3
            // 
            button3.BackColor = Color.Brown;
            button3.FlatStyle = FlatStyle.Flat;
            button3.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            button3.ForeColor = SystemColors.ButtonHighlight;
            button3.Location = new Point(1107, 74);
            button3.Name = "button3";
            button3.Size = new Size(144, 61);
            button3.TabIndex = 3;
            button3.Text = "Очистить список сообщений сервера";
            button3.UseVisualStyleBackColor = false;
            button3.Click += new EventHandler(button3_Click);
            // 
            // menuStrip1
            // 
            menuStrip1.BackColor = Color.FromArgb(241, 215, 152);
            menuStrip1.BackgroundImageLayout = ImageLayout.Stretch;
            menuStrip1.Items.AddRange(new ToolStripItem[] {
            сервисToolStripMenuItem,
            справкаToolStripMenuItem});
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size(1264, 24);
            menuStrip1.TabIndex = 4;
            menuStrip1.Text = "menuStrip1";
            // 
            // сервисToolStripMenuItem
            // 
            сервисToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            SettungToolStripMenuItem,
            установкаКлиентаToolStripMenuItem});
            сервисToolStripMenuItem.Name = "сервисToolStripMenuItem";
            сервисToolStripMenuItem.Size = new Size(59, 20);
            сервисToolStripMenuItem.Text = "Сервис";
            // 
            // SettungToolStripMenuItem
            // 
            SettungToolStripMenuItem.Name = "SettungToolStripMenuItem";
            SettungToolStripMenuItem.Size = new Size(180, 22);
            SettungToolStripMenuItem.Text = "Настройка";
            SettungToolStripMenuItem.Click += new EventHandler(SettungToolStripMenuItem_Click);
            // 
            // установкаКлиентаToolStripMenuItem
            // 
            установкаКлиентаToolStripMenuItem.Name = "установкаКлиентаToolStripMenuItem";
            установкаКлиентаToolStripMenuItem.Size = new Size(180, 22);
            установкаКлиентаToolStripMenuItem.Text = "Настройка клиента";
            установкаКлиентаToolStripMenuItem.Click += new EventHandler(установкаКлиентаToolStripMenuItem_Click);
            // 
            // справкаToolStripMenuItem
            // 
            справкаToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            оПрограммеToolStripMenuItem});
            справкаToolStripMenuItem.Name = "справкаToolStripMenuItem";
            справкаToolStripMenuItem.Size = new Size(65, 20);
            справкаToolStripMenuItem.Text = "Справка";
            // 
            // оПрограммеToolStripMenuItem
            // 
            оПрограммеToolStripMenuItem.Name = "оПрограммеToolStripMenuItem";
            оПрограммеToolStripMenuItem.Size = new Size(149, 22);
            оПрограммеToolStripMenuItem.Text = "О программе";
            оПрограммеToolStripMenuItem.Click += new EventHandler(оПрограммеToolStripMenuItem_Click);
            // 
            // SgtinDataGrid
            // 
            SgtinDataGrid.AllowUserToAddRows = false;
            SgtinDataGrid.AutoGenerateColumns = false;
            SgtinDataGrid.BackgroundColor = SystemColors.ControlLightLight;
            SgtinDataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            SgtinDataGrid.Columns.AddRange(new DataGridViewColumn[] {
            dataGridViewCheckBoxColumn1,
            dataGridViewTextBoxColumn1,
            dataGridViewTextBoxColumn2,
            dataGridViewTextBoxColumn3});
            SgtinDataGrid.DataSource = sgtinBindingSource;
            SgtinDataGrid.GridColor = SystemColors.Control;
            SgtinDataGrid.Location = new Point(12, 230);
            SgtinDataGrid.Name = "SgtinDataGrid";
            SgtinDataGrid.Size = new Size(695, 285);
            SgtinDataGrid.TabIndex = 5;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            dataGridViewCheckBoxColumn1.DataPropertyName = "Flag";
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = false;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.ActiveCaption;
            dataGridViewCheckBoxColumn1.DefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCheckBoxColumn1.Frozen = true;
            dataGridViewCheckBoxColumn1.HeaderText = "";
            dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            dataGridViewCheckBoxColumn1.Width = 50;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.DataPropertyName = "Sgtin";
            dataGridViewTextBoxColumn1.Frozen = true;
            dataGridViewTextBoxColumn1.HeaderText = "SGTIN";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn1.Width = 200;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewTextBoxColumn2.DataPropertyName = "Name";
            dataGridViewTextBoxColumn2.HeaderText = "Наименование товара";
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewTextBoxColumn3.DataPropertyName = "Price";
            dataGridViewTextBoxColumn3.HeaderText = "Цена";
            dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // sgtinBindingSource
            // 
            sgtinBindingSource.DataMember = "sgtin";
            sgtinBindingSource.DataSource = this.sgtinDataSet;
            // 
            // sgtinDataSet
            // 
            this.sgtinDataSet.DataSetName = "sgtinDataSet";
            this.sgtinDataSet.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = Color.Transparent;
            label1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            label1.Location = new Point(9, 206);
            label1.Name = "label1";
            label1.Size = new Size(133, 16);
            label1.TabIndex = 6;
            label1.Text = "Позиции (SGTIN)";
            // 
            // SsccDataGrid
            // 
            SsccDataGrid.AllowUserToAddRows = false;
            SsccDataGrid.AutoGenerateColumns = false;
            SsccDataGrid.BackgroundColor = SystemColors.ControlLightLight;
            SsccDataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            SsccDataGrid.Columns.AddRange(new DataGridViewColumn[] {
            dataGridViewCheckBoxColumn2,
            ssccDataGridViewTextBoxColumn,
            dataGridViewTextBoxColumn4});
            SsccDataGrid.DataSource = ssccBindingSource;
            SsccDataGrid.Location = new Point(742, 230);
            SsccDataGrid.Name = "SsccDataGrid";
            SsccDataGrid.Size = new Size(510, 285);
            SsccDataGrid.TabIndex = 7;
            // 
            // dataGridViewCheckBoxColumn2
            // 
            dataGridViewCheckBoxColumn2.DataPropertyName = "Flag";
            dataGridViewCheckBoxColumn2.Frozen = true;
            dataGridViewCheckBoxColumn2.HeaderText = "";
            dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
            dataGridViewCheckBoxColumn2.Width = 50;
            // 
            // ssccDataGridViewTextBoxColumn
            // 
            ssccDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            ssccDataGridViewTextBoxColumn.DataPropertyName = "Sscc";
            ssccDataGridViewTextBoxColumn.HeaderText = "SSCC";
            ssccDataGridViewTextBoxColumn.Name = "ssccDataGridViewTextBoxColumn";
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewTextBoxColumn4.DataPropertyName = "Price";
            dataGridViewTextBoxColumn4.HeaderText = "Цена";
            dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // ssccBindingSource
            // 
            ssccBindingSource.DataMember = "sscc";
            ssccBindingSource.DataSource = this.ssccDataSet;
            // 
            // ssccDataSet
            // 
            this.ssccDataSet.DataSetName = "ssccDataSet";
            this.ssccDataSet.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.BackColor = Color.Transparent;
            label2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            label2.Location = new Point(739, 206);
            label2.Name = "label2";
            label2.Size = new Size(244, 16);
            label2.TabIndex = 8;
            label2.Text = "Транспортные упаковки (SSCC)";
            // 
            // button4
            // 
            button4.BackColor = Color.Green;
            button4.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            button4.ForeColor = Color.White;
            button4.Location = new Point(12, 521);
            button4.Name = "button4";
            button4.Padding = new Padding(5);
            button4.Size = new Size(180, 37);
            button4.TabIndex = 9;
            button4.Text = "Сохранить отчет";
            button4.UseVisualStyleBackColor = false;
            button4.Click += new EventHandler(SaveReport_Click);
            // 
            // ssccChkAll
            // 
            ssccChkAll.AutoSize = true;
            ssccChkAll.BackColor = Color.Transparent;
            ssccChkAll.Location = new Point(803, 236);
            ssccChkAll.Name = "ssccChkAll";
            ssccChkAll.Size = new Size(15, 14);
            ssccChkAll.TabIndex = 10;
            ssccChkAll.UseVisualStyleBackColor = false;
            ssccChkAll.CheckedChanged += new EventHandler(SsccChkAll_CheckedChanged);
            // 
            // sgtinChkAll
            // 
            sgtinChkAll.AutoSize = true;
            sgtinChkAll.BackColor = Color.Transparent;
            sgtinChkAll.Location = new Point(72, 236);
            sgtinChkAll.Margin = new Padding(0);
            sgtinChkAll.Name = "sgtinChkAll";
            sgtinChkAll.Size = new Size(15, 14);
            sgtinChkAll.TabIndex = 11;
            sgtinChkAll.UseVisualStyleBackColor = false;
            sgtinChkAll.CheckedChanged += new EventHandler(SgtinChkAll_CheckedChanged);
            // 
            // clear_sscc_button
            // 
            clear_sscc_button.BackColor = Color.Brown;
            clear_sscc_button.FlatStyle = FlatStyle.Flat;
            clear_sscc_button.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            clear_sscc_button.ForeColor = SystemColors.ButtonHighlight;
            clear_sscc_button.Location = new Point(1061, 200);
            clear_sscc_button.Name = "clear_sscc_button";
            clear_sscc_button.Size = new Size(191, 28);
            clear_sscc_button.TabIndex = 12;
            clear_sscc_button.Text = "Очистить список SSCC";
            clear_sscc_button.UseVisualStyleBackColor = false;
            clear_sscc_button.Click += new EventHandler(Clear_sscc_button_Click);
            // 
            // clear_sgtin_button
            // 
            clear_sgtin_button.BackColor = Color.Brown;
            clear_sgtin_button.FlatStyle = FlatStyle.Flat;
            clear_sgtin_button.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            clear_sgtin_button.ForeColor = SystemColors.ButtonHighlight;
            clear_sgtin_button.Location = new Point(516, 200);
            clear_sgtin_button.Name = "clear_sgtin_button";
            clear_sgtin_button.Size = new Size(191, 28);
            clear_sgtin_button.TabIndex = 12;
            clear_sgtin_button.Text = "Очистить список SGTIN";
            clear_sgtin_button.UseVisualStyleBackColor = false;
            clear_sgtin_button.Click += new EventHandler(Clear_sgtin_button_Click);
            // 
            // MainForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(241, 215, 152);
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(1264, 561);
            Controls.Add(clear_sgtin_button);
            Controls.Add(clear_sscc_button);
            Controls.Add(sgtinChkAll);
            Controls.Add(ssccChkAll);
            Controls.Add(button4);
            Controls.Add(label2);
            Controls.Add(SsccDataGrid);
            Controls.Add(label1);
            Controls.Add(SgtinDataGrid);
            Controls.Add(button3);
            Controls.Add(FormLoglistBox);
            Controls.Add(closeBtn);
            Controls.Add(startBtn);
            Controls.Add(menuStrip1);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MainMenuStrip = menuStrip1;
            MaximizeBox = false;
            MaximumSize = new Size(1280, 600);
            MinimumSize = new Size(1280, 600);
            Name = "MainForm";
            Text = "Сервер МДЛП 1.0";
            FormClosed += new FormClosedEventHandler(MainForm_FormClosed);
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ((ISupportInitialize)SgtinDataGrid).EndInit();
            ((ISupportInitialize)sgtinBindingSource).EndInit();
            ((ISupportInitialize)this.sgtinDataSet).EndInit();
            ((ISupportInitialize)SsccDataGrid).EndInit();
            ((ISupportInitialize)ssccBindingSource).EndInit();
            ((ISupportInitialize)this.ssccDataSet).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
