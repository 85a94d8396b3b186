/*
 * Static helpers for a TCP server over UTF-8 text. CreateSocketNew picks the local IPv4 address,
 * builds the endpoint on MainForm.Port and creates the server socket, storing all three in shared
 * static fields that CloseSocket later shuts down. Per-connection helpers take an object state
 * that must be a ConnectionInfo: cReceive reads one length-prefixed message, SendDataToClient
 * writes text back, and ProverkaSocketa, GetIP and CloseHandler check, identify and close the
 * connection. The remaining helpers split ";"-separated lines.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Threading;

namespace ServerMDLP
{
    class SocketServ
    {
        internal static Socket Server;
        internal static IPAddress ipAddr = null;
        internal static IPEndPoint ipEndPoint;

        /// <summary>
        /// Pairs a client socket with the thread serving it; _connections holds these pairs for all
        /// code sharing the static state.
        /// </summary>
        internal class ConnectionInfo
        {
            public Socket Socket;
            public Thread Thread;
        };
        internal static List<ConnectionInfo> _connections = new List<ConnectionInfo>();

        public static void CloseSocket()
        {
            try
            {
                // Shutdown and Close are wrapped separately so Close still runs when Shutdown
                // throws, as it does on a socket that was never connected.
                try
                {
                    if (Server != null) { Server.Shutdown(SocketShutdown.Both); }
                }
                catch { }
                try
                {
                    if (Server != null) { Server.Close(); }
                }
                catch { }
            }
            catch
            { }
        }
        internal static void CloseHandler(object state)
        {
            ConnectionInfo conn = (ConnectionInfo)state;
            try
            {
                // Same pattern as CloseSocket, applied to one client socket.
                try { conn.Socket.Shutdown(SocketShutdown.Both); } catch { }
                try { conn.Socket.Close(); } catch { }
            }
            catch { }
        }

        public static IPAddress GetIPAddress()
        {
            // Connecting a UDP socket sends no packet; it only makes the system choose the
            // outgoing interface, whose address LocalEndPoint then reports.
            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, 0))
            {
                socket.Connect(Environment.GetEnvironmentVariable("MDLP_PROBE_ADDRESS") ?? "8.8.8.8", 65530);
                return (socket.LocalEndPoint as IPEndPoint).Address;
            }
        }
        public bool CreateSocketNew()
        {
            try
            {
                // Any SocketException thrown here or below returns false; only the
                // refused-connection code also shows a message and exits the application.
                ipAddr = GetIPAddress();
                // Создаем конечную точку, чтобы поместить ее в сокет
                ipEndPoint = new IPEndPoint(ipAddr, MainForm.Port);

                // Создаем сокет
                Server = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
            catch (SocketException ex)
            {
                if (ex.ErrorCode == (int)SocketError.ConnectionRefused)
                {
                    System.Windows.Forms.MessageBox.Show("Порт подключения закрыт!"); Application.Exit();
                }
                return false;
            }
            return true;
        }

        public static bool IsConnected = false;
        public static void SendDataToClient(string Data, object state)
        {
            ConnectionInfo conn = (ConnectionInfo)state;
            // The text goes out as raw UTF-8 with no length header, and send errors are swallowed,
            // so the caller cannot tell a failed send.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(Data);
            if (conn.Socket != null)
            {
                try { conn.Socket.Send(bytes); }
                catch { }
            }
        }

        /// <summary>
        /// Behaves exactly like GetSubstring below.
        /// </summary>
        internal string GetPodstroka(string Stroka)
        {
            int position = Stroka.IndexOf(";", 0, Stroka.Length);
            if (position != 0 & position != -1)
            {
                Stroka = Stroka.Remove(0, position);
            }
            return Stroka.Trim();
        }
        internal static string GetSubstring(string Stroka)
        {
            // Keeps the text from the first ";" on, separator included: "abc;def " becomes ";def".
            // Text starting with ";" or without one is only trimmed.
            int position = Stroka.IndexOf(";", 0, Stroka.Length);
            if (position != 0 & position != -1)
            {
                Stroka = Stroka.Remove(0, position);
            }
            return Stroka.Trim();
        }
        internal static IDictionary<string, string> GetSgtinAndName(string Stroka, char SeparatorChar = ';')
        {
            IDictionary<string, string> result = new Dictionary<string, string>();

            string[] Analiz;
            // A separator at index 0 or none at all leaves the dictionary empty. For
            // "04601234567890ABC;Aspirin", gtin is "04601234567890"; fields after the second are
            // ignored.
            int position = Stroka.IndexOf(SeparatorChar, 0, Stroka.Length);
            if (position != 0 & position != -1)
            {
                Analiz = Stroka.Split(SeparatorChar);
                result["sgtin"] = Analiz[0];
                result["gtin"] = Analiz[0].Substring(0, 14);
                result["name"] = Analiz[1];
            }
            return result;
        }
        internal static bool cReceive(ref string Text, ref string ErrorText, object state)
        {
            ConnectionInfo conn = (ConnectionInfo)state;
            Encoding enc = Encoding.UTF8;
            byte[] bytes = new byte[40960];
            string getdata = "";
            int bytesRec = 0;
            int bytesCount;
            System.Threading.Thread.Sleep(1);
            try
            { bytesRec = ReceiveAll(conn.Socket, bytes, 4); }//Сначала нужно принять длину данных из первых 4 байт данных
            catch
            { ErrorText = "Ошибка при чтении данных!"; return false; }//Если ошибка подключения то выходим дальше читать нечего
            getdata += enc.GetString(bytes, 0, bytesRec);
            getdata = getdata.Trim();
            try
            { bytesCount = Convert.ToInt32(getdata); }//Преобразуем длину данных
            catch
            { ErrorText = "Ошибка при чтении данных!"; return false; }//если длину не преобразовать значит ошибка

            getdata = ""; //Обнуляем строку, так как нужно ее использовать дальше.
            try
            { bytesRec = ReceiveAll(conn.Socket, bytes, bytesCount); } //Читаем нужное количество байт
            catch
            { ErrorText = "Ошибка при чтении данных!"; return false; } //если нет получаем ошибку выходим дальше читать нечего
            getdata += enc.GetString(bytes, 0, bytesRec);
            getdata = getdata.Trim();

            // Replies containing "ERROR" or "OK;" are status replies, not data: they return false
            // with the reply in ErrorText.
            if (getdata.IndexOf("ERROR", 0) != -1) //Смотрим была ли принятая строка ошибочной
            { ErrorText = getdata; return false; }//Выйдем, если ошибка
            if (getdata.IndexOf("OK;", 0) != -1)
            { ErrorText = getdata; return false; }
            // A body of "0" means the peer has nothing to send.
            if (getdata == "0")
            { ErrorText = "Нечего читать!"; return false; } //Ошибка... нечего читать

            ErrorText = "";  //Идем дальше читаем. ошибки нет
            Text = getdata.Trim();  //Присваиваем прочитанную строку
            return true;
        }
        // A single Receive may return fewer bytes than asked for, so it is repeated until the
        // count has come or the client has closed the connection.
        private static int ReceiveAll(Socket socket, byte[] bytes, int count)
        {
            int received = 0, read;
            do
            {
                read = socket.Receive(bytes, received, count - received, SocketFlags.None);
                received += read;
            }
            while (read > 0 && received < count);
            return received;
        }
        internal static bool ProverkaSocketa(object state)
        {
            ConnectionInfo conn = (ConnectionInfo)state;
            if (!conn.Socket.Connected) { return false; }
            // Waits up to 1,000,000 microseconds (one second) for the socket to become writable.
            if (conn.Socket.Poll(1000000, SelectMode.SelectWrite)) { return true; }
            return false;
        }
        internal static string GetIP(object state)
        {
            ConnectionInfo conn = (ConnectionInfo)state;
            string ip = "";
            try
            {
                // Returns "" when the remote endpoint cannot be read, such as on a closed socket.
                ip = ((IPEndPoint)conn.Socket.RemoteEndPoint).Address.ToString();
            }
            catch { }
            return ip;
        }

    }
}
