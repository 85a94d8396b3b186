/*
 * Handles one client connection on its own thread. Each pass of the loop reads lines through the
 * form's receive, stores them as rows of a one-column table, and treats row 0 as a command and the
 * later rows as its arguments. Scan, SetName, ClearList, DeletePosition and Finish look up or
 * record codes through the form and answer with text starting "SUCCESS;" or "ERROR;". They then
 * close the socket, abort the connection thread and leave the loop. A dropped socket also ends the
 * loop, while a pass with no rows or a caught exception sends an error and reads again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;

namespace ServerMDLP
{
    /// <summary>
    /// Реализация метода, выполняющегося в отдельном потоке
    /// </summary>
    public class ProcessedMessages
    {
        /// <summary>
        /// Form that owns the socket reading, the log window, and the SGTIN name lookup and storage
        /// used by the commands.
        /// </summary>
        private readonly MainForm f;
        public ProcessedMessages(MainForm form) => f = form;
        /// <summary>
        /// Thread entry point; state is passed unchanged to every SocketServ and receive call, so
        /// the same connection is used throughout.
        /// </summary>
        public void Get(Object state)
        {
            // Never assigned in this method, so every "ERROR;" reply built from it ends right
            // after the semicolon.
            String errorMessage = "";
            String[] receiveString;
            // The cast throws InvalidCastException if state is any other type; it sits outside the
            // try, so that would end the thread before any reply is sent.
            SocketServ.ConnectionInfo clientConnection = (SocketServ.ConnectionInfo)state;
            String ip = SocketServ.GetIP(state);

            //Создание таблицы с принятыми данными
            DataTable TableTask = new DataTable();
            // Holds the lines of the current request, with row 0 as the command and row 1 onward
            // as its arguments; it is cleared after each reply so a retried read starts empty.
            TableTask.TableName = "TableTask";
            //Определение колонок (полей) таблицы
            TableTask.Columns.Add(new DataColumn("Row", typeof(String)));

            while (true)
            {
                // A one-millisecond pause on each pass keeps the polling loop from spinning at
                // full speed while it waits for data.
                System.Threading.Thread.Sleep(1);

                try
                {
                    //Получение данных
                    receiveString = f.receive(state);
                    if (receiveString != null)
                    {
                        f.WriteToFormLog(Utils.DTnow + ": IP:" + ip + " Получение данных");
                        for (int i = 0; i < receiveString.Length; i++)
                        {
                            // A null entry marks the end of the received lines; anything after it
                            // in the array is ignored.
                            if (receiveString[i] == null)
                                break;
                            DataRow TableRow = TableTask.NewRow();
                            TableRow[0] = receiveString[i];
                            TableTask.Rows.Add(TableRow);
                        }
                    }
                    
                    // Checked after the received lines are stored, so lines that arrived in the
                    // same pass as a disconnect are dropped without being handled.
                    if (!SocketServ.ProverkaSocketa(state))
                    {
                        f.WriteToFormLog(Utils.DTnow + ": IP:" + ip + " Отключение");
                        SocketServ.CloseHandler(state);
                        clientConnection.Thread.Abort();                       
                        break;//прерывание цикла, если сокет отключается
                    }
                    string command = "";
                    String sgtin = "";
                    // Unless an exception is thrown, a non-empty table is handled once and then
                    // the loop ends at the break below.
                    if (TableTask.Rows.Count != 0)
                    {
                        // Trimmed so that spaces or line-break characters around the command do
                        // not stop it from matching a case label.
                        command = TableTask.Rows[0][0].ToString().Trim();
                        //Взависимости от того, что пришло от клиента оправляем данные
                        switch (command)
                        {
                            //Если получили скан, то отправляем клиенту название для отображения, если оно есть
                            #region Получение сгенерированного кода
                            case "Scan":
                                {
                                    f.WriteToFormLog(Utils.DTnow + ": IP:" + ip + " Scan");
                                    string SGTIN = ""; //Хранит распарсенный SGTIN
                                    // Scan expects the code in the second row. If the client sends
                                    // only the command, Rows[1] throws IndexOutOfRangeException,
                                    // which the handler below answers with an error.
                                    sgtin = TableTask.Rows[1][0].ToString().Trim();
                                    SGTIN = SocketServ.GetSubstring(sgtin); //Получаем матркированный SGTIN (с инд. номером - 14 цифр)
                                    // A prefix of "00" is taken to mean an SSCC box code, so it is
                                    // acknowledged without a name lookup. A parsed value shorter
                                    // than two characters makes Substring throw, which the handler
                                    // below answers with an error.
                                    if (SGTIN.Substring(0, 2) == "00")//Получен код SSCC
                                    {
                                        // SSCC codes get an acknowledgement with no name, and
                                        // nothing is added to the form's data.
                                        SocketServ.SendDataToClient("SUCCESS;",
                                                                state);
                                        f.WriteToFormLog(Utils.DTnow + ": IP:" + ip + " Set name");
                                        SocketServ.CloseHandler(state);
                                        clientConnection.Thread.Abort();
                                        TableTask.Clear();
                                    }
                                    else
                                    {
                                        // An empty string from the lookup means no product name is
                                        // known for this SGTIN.
                                        string findName = f.GetNameBySgtin(SGTIN);

                                        if (findName != "")
                                        {
                                            // The pair is only added to the form's list here;
                                            // unlike SetName, nothing is saved to the database on
                                            // this path.
                                            f.AddSgtinRow(SGTIN, findName);
                                            SocketServ.SendDataToClient("SUCCESS;" + findName,
                                                                state);
                                            f.WriteToFormLog(Utils.DTnow + ": IP:" + ip + " Установлено имя: " + findName);
                                        }
                                        else
                                        {
                                            TableTask.Clear();
                                            SocketServ.SendDataToClient("ERROR;DONT_FIND_NAME",
                                                                    state);
                                            f.WriteToFormLog(Utils.DTnow + ": IP:" + ip + " Не найден товар по Sgtin!");
                                        }
                                        // Whether or not a name was found, the connection is
                                        // closed and its thread aborted once the reply is sent.
                                        SocketServ.CloseHandler(state);
                                        clientConnection.Thread.Abort();
                                        TableTask.Clear();
                                    }
                                }
                                break;
                            #endregion
                            #region Задание имени и SGTIN в БД
                            case "SetName":
                                {
                                    f.WriteToFormLog(Utils.DTnow + ": IP:" + ip + " Задание навзания");
                                    sgtin = TableTask.Rows[1][0].ToString().Trim();
                                    // The second row is split on ';' into a dictionary; both the
                                    // "sgtin" and "name" keys must be present, otherwise the
                                    // client gets "ERROR;" and nothing is stored.
                                    IDictionary<string,string> checkSGTIN = SocketServ.GetSgtinAndName(sgtin, ';');
                                    if(checkSGTIN.ContainsKey("sgtin") & checkSGTIN.ContainsKey("name"))
                                    {
                                        // The pair goes into the form's list first and then to the
                                        // database through SaveSgtinToDB.
                                        f.AddSgtinRow(checkSGTIN["sgtin"], checkSGTIN["name"]);
                                        f.SaveSgtinToDB(checkSGTIN["sgtin"], checkSGTIN["name"]);
                                        f.WriteToFormLog(Utils.DTnow + ": IP:" + ip + " Для данного SGTIN задано название " + checkSGTIN["name"]);
                                        SocketServ.SendDataToClient("SUCCESS;", state);
                                    }
                                    else
                                    {
                                        SocketServ.SendDataToClient("ERROR;", state);
                                        f.WriteToFormLog(Utils.DTnow + ": IP:" + ip + " Ошибка при задании названия");
                                    }
                                    SocketServ.CloseHandler(state);
                                    clientConnection.Thread.Abort();
                                    TableTask.Clear();
                                }
                                break;
                            #endregion
                            #region Очистка
                            case "ClearList":
                                {
                                    // Nothing is cleared on the server side here; the command is
                                    // only acknowledged and the connection closed.
                                    SocketServ.SendDataToClient("SUCCESS;",
                                                                state);

                                    SocketServ.CloseHandler(state);
                                    clientConnection.Thread.Abort();
                                    TableTask.Clear();
                                }
                                break;
                            #endregion
                            #region Удаление позиции
                            case "DeletePosition":
                                // The second row is echoed back after "SUCCESS;"; no stored data
                                // is changed by this command in this method.
                                sgtin = TableTask.Rows[1][0].ToString().Trim(); //Тут будет GTIN
                                TableTask.Clear();
                                SocketServ.SendDataToClient("SUCCESS;" + sgtin,
                                                                    state);
                                f.WriteToFormLog(Utils.DTnow + ": IP:" + ip + " Delete position");
                                SocketServ.CloseHandler(state);
                                clientConnection.Thread.Abort();
                                TableTask.Clear();
                                break;
                            #endregion
                            #region Завершение сканирования
                            case "Finish":
                                {
                                    //Добавляем SGTIN, SSCC И SSCC коробки в таблицу, чтобы потом добавить в БД
                                    string barcodeModified = "";
                                    
                                    sgtinDataSet.sgtinDataTable checkTable = new sgtinDataSet.sgtinDataTable();
                                    ssccDataSet.ssccDataTable tableSSCC = new ssccDataSet.ssccDataTable();
                                    // Every row except the command row and "empty" markers is a
                                    // scanned code. Example: with rows Finish, empty, a code whose
                                    // parsed form starts with 00, and another whose parsed form
                                    // does not, the third row goes to AddInSSCCDataSet and the
                                    // fourth to AddInSgtinDataSet with both its parsed and raw
                                    // forms.
                                    foreach (System.Data.DataRow tab in TableTask.Rows)
                                    {
                                        if ((tab[0].ToString() != command) & (tab[0].ToString() != "empty")) //empty - пустая коробка
                                        {
                                            sgtin = tab[0].ToString().Trim();
                                            barcodeModified = SocketServ.GetSubstring(sgtin);
                                            if (barcodeModified.Substring(0, 2) == "00")//Получен код SSCC
                                            {
                                                f.AddInSSCCDataSet(barcodeModified);
                                            }
                                            else//Скан sgtin
                                            {
                                                f.AddInSgtinDataSet(barcodeModified, sgtin);
                                            }                                         
                                        }
                                    }
                                    TableTask.Clear();
                                    // The reply carries the trimmed raw value of the last code
                                    // processed, or nothing after the semicolon if every row was
                                    // skipped, since sgtin starts as an empty string.
                                    SocketServ.SendDataToClient("SUCCESS;" + sgtin,
                                                                state);
                                    f.WriteToFormLog(Utils.DTnow + ": IP:" + ip + " Finish");
                                    SocketServ.CloseHandler(state);
                                    clientConnection.Thread.Abort();
                                    TableTask.Clear();
                                }
                                break;
                            #endregion
                            // Any unrecognised command gets "ERROR;" and the connection is closed,
                            // like the handled commands.
                            default:
                                SocketServ.SendDataToClient("ERROR;" + errorMessage,
                                                                state);
                                SocketServ.CloseHandler(state);
                                clientConnection.Thread.Abort();
                                TableTask.Clear();
                                break;
                        }
                        break;//прерывание цикла после обработки команды
                    }
                    else
                    {
                        // Reached on each pass that stores no rows, including when receive returns
                        // null while the socket is still up; the error is sent and the loop reads
                        // again on the same connection.
                        TableTask.Clear();
                        SocketServ.SendDataToClient("ERROR;" + errorMessage,
                                                            state);
                        f.WriteToFormLog(Utils.DTnow + ": IP:" + ip + " " + errorMessage);
                    }

                }
                catch (Exception ex) when (!(ex is ThreadAbortException))
                {
                    // Any error but the abort that ends a handled request is caught. The error is
                    // reported to the client and the loop keeps running on the same connection.
                    TableTask.Clear();
                    SocketServ.SendDataToClient("ERROR;Ошибка записи данных",
                                                            state);
                    f.WriteToFormLog(Utils.DTnow + ": IP:" + ip + " Ошибка записи данных!" + ex);
                }
            }
        }
    }
}
