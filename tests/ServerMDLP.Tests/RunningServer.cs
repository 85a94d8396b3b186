/*
 * Starts MainForm the way Program.Main does, on a background STA thread with its own message loop.
 * Before that it writes setinventar.ini with a temp folder and a free loopback port and makes that
 * folder current. Tests reach private controls by reflection and marshal reads and clicks through
 * Form.Invoke. They talk to the server with a line count followed by length-prefixed UTF-8
 * messages. Parallel runs are off because the current directory, environment variable and MainForm
 * statics are process-wide.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ServerMDLP.Tests
{
    /// <summary>
    /// Test helper: the main window in a working folder of its own, run on its own thread as
    /// Program.Main runs it, with the Start button pressed; and a client of the server's protocol.
    /// </summary>
    internal sealed class RunningServer : IDisposable
    {
        public readonly int Port;
        public MainForm Form;

        public RunningServer(string folder = null, string probeAddress = "127.0.0.1")
        {
            Environment.SetEnvironmentVariable("MDLP_PROBE_ADDRESS", probeAddress);
            folder = folder ?? NewFolder();
            Port = FreePort();
            File.WriteAllLines(Path.Combine(folder, "setinventar.ini"), new[] { "path=" + folder, "port=" + Port });
            Directory.SetCurrentDirectory(folder);
            ManualResetEventSlim shown = new ManualResetEventSlim();
            Thread thread = new Thread(() =>
            {
                Form = new MainForm();
                Form.Shown += (s, e) => shown.Set();
                Application.Run(Form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            // Shown fires only once the message loop runs, so waiting for it ensures that Form is
            // assigned and Invoke works before Start is clicked.
            Assert.True(shown.Wait(TimeSpan.FromSeconds(30)));
            Click("startBtn");
        }

        public static string NewFolder() =>
            Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mdlp-" + Guid.NewGuid().ToString("N"))).FullName;

        public T Get<T>(string field) => Field<T>(Form, field);

        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);

        public T Ui<T>(Func<T> read) => (T)Form.Invoke(read);

        public void Click(string button) => Form.Invoke(new Action(() => Get<Button>(button).PerformClick()));

        public int GridRows(string grid) => Ui(() => Get<DataGridView>(grid).Rows.Count);

        public string[] Log() => Ui(() => Form.FormLoglistBox.Items.Cast<object>().Select(i => i.ToString()).ToArray());

        /// <summary>Sends one request, a message per line after the count of lines, and reads the reply.</summary>
        public string Send(params string[] lines) => Send(lines, int.MaxValue, int.MaxValue);

        /// <summary>
        /// Sends the request in pieces of the given size with a pause after each, and reads the
        /// reply until the server closes the connection or at least replyBytes have come.
        /// </summary>
        public string Send(string[] lines, int piece, int replyBytes)
        {
            using (TcpClient client = Connect())
            {
                NetworkStream stream = client.GetStream();
                // Example: Send("Scan", "X") sends 000120004Scan0001X. The count "2" is itself a
                // message, and each prefix is the UTF-8 byte length as four ASCII digits.
                byte[] request = new[] { lines.Length.ToString() }.Concat(lines).SelectMany(Message).ToArray();
                // With piece at int.MaxValue the request goes out in one write with no pause,
                // while smaller pieces sleep 50 ms each.
                for (int sent = 0; sent < request.Length; sent += piece)
                {
                    stream.Write(request, sent, Math.Min(piece, request.Length - sent));
                    Thread.Sleep(piece < request.Length ? 50 : 0);
                }
                MemoryStream reply = new MemoryStream();
                byte[] buffer = new byte[4096];
                // Reading stops at end of stream or once replyBytes have come. The 10 s
                // ReceiveTimeout makes a silent server fail the read instead of hanging.
                for (int read; reply.Length < replyBytes && (read = stream.Read(buffer, 0, buffer.Length)) > 0;)
                {
                    reply.Write(buffer, 0, read);
                }
                return Encoding.UTF8.GetString(reply.ToArray());
            }
        }

        private TcpClient Connect()
        {
            // Tries 51 times with 100 ms pauses. The last failure escapes because the exception
            // filter no longer matches.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return new TcpClient("127.0.0.1", Port) { ReceiveTimeout = 10000, NoDelay = true };
                }
                catch (SocketException) when (attempt < 50)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            // closeBtn is skipped when a test has already closed the window, since Invoke on a
            // disposed form would throw.
            if (!Form.IsDisposed)
            {
                Click("closeBtn");
            }
        }

        private static byte[] Message(string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            return Encoding.ASCII.GetBytes(body.Length.ToString("D4")).Concat(body).ToArray();
        }

        /// <summary>
        /// Port 0 lets the system pick a free port, which is released at once so MainForm can bind
        /// it.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
