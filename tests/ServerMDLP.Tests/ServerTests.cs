/*
 * Exercises the server protocol end to end through RunningServer: Scan, SetName, Finish,
 * ClearList, DeletePosition, an unknown command, split and malformed requests, names kept across
 * restarts, and a start without an address. Replies are checked as STATUS;detail text, and grid
 * and log effects are read on the window thread.
 */
using System.Data;
using System.Linq;
using System.Text;
using Xunit;

namespace ServerMDLP.Tests
{
    public class ServerTests
    {
        [Fact]
        public void Scan_answers_sscc_unknown_and_catalogued_codes_and_logs_each_request()
        {
            using (RunningServer server = new RunningServer())
            {
                // The box code succeeds with an empty detail, while the unknown item code gets
                // DONT_FIND_NAME and adds no SGTIN row.
                Assert.Equal("SUCCESS;", server.Send("Scan", "00460000000000000001"));
                Assert.Equal("ERROR;DONT_FIND_NAME", server.Send("Scan", "04601234567890ABC"));
                Assert.Equal(0, server.GridRows("SgtinDataGrid"));

                server.Send("SetName", "04601234567890ABC;Аспирин");
                Assert.Equal("SUCCESS;Аспирин", server.Send("Scan", "04601234567890ABC"));
                // SetName adds a row and the known Scan adds another, so there are two rows, and
                // all four requests are logged from 127.0.0.1.
                Assert.Equal(2, server.GridRows("SgtinDataGrid"));
                Assert.Equal(4, server.Log().Count(line => line.EndsWith("IP:127.0.0.1 Получение данных")));
            }
        }

        [Fact]
        public void SetName_stores_the_name_and_a_second_start_finds_it()
        {
            string folder = RunningServer.NewFolder();
            using (RunningServer server = new RunningServer(folder))
            {
                Assert.Equal("SUCCESS;", server.Send("SetName", "04601234567890XYZ;Парацетамол"));
                Assert.Equal(1, server.GridRows("SgtinDataGrid"));
            }
            // The catalog table is static, so it is emptied to prove that the second server reads
            // the name back from the folder rather than from memory.
            MainForm.sgtinCatalogDataTable.Clear();
            using (RunningServer server = new RunningServer(folder))
            {
                Assert.Equal("SUCCESS;Парацетамол", server.Send("Scan", "04601234567890XYZ"));
            }
        }

        [Fact]
        public void SetName_without_separator_is_refused()
        {
            using (RunningServer server = new RunningServer())
            {
                Assert.Equal("ERROR;", server.Send("SetName", "04601234567890XYZ"));
                Assert.Empty(MainForm.sgtinCatalogDataTable.Select("sgtin = '04601234567890XYZ'"));
            }
        }

        [Fact]
        public void Finish_puts_each_code_into_its_grid_on_the_window_thread_and_answers_the_last()
        {
            using (RunningServer server = new RunningServer())
            {
                bool offWindowThread = false;
                foreach (DataTable table in new[] { MainForm.sgtinDT, MainForm.ssccDT })
                {
                    // RowChanged fires on the thread that changes the row, so InvokeRequired there
                    // shows whether the tables were touched off the window thread.
                    table.RowChanged += (s, e) => offWindowThread |= server.Form.InvokeRequired;
                }
                // Of four codes, "empty" adds no row, one code goes to the SSCC grid and two go to
                // the SGTIN grid, and the reply echoes the last code.
                string reply = server.Send("Finish", "00460000000000000001", "empty", "04601234567890A01", "04601234567890A02");
                Assert.Equal("SUCCESS;04601234567890A02", reply);
                Assert.Equal(1, server.GridRows("SsccDataGrid"));
                Assert.Equal(2, server.GridRows("SgtinDataGrid"));
                Assert.False(offWindowThread);
            }
        }

        [Fact]
        public void A_request_that_arrives_in_pieces_is_read_whole()
        {
            using (RunningServer server = new RunningServer())
            {
                const string reply = "ERROR;DONT_FIND_NAME";
                // Three-byte pieces split even the four-digit length prefixes across writes, and
                // reading stops at the reply's length.
                Assert.Equal(reply, server.Send(new[] { "Scan", "04601234567890PCS" }, 3, reply.Length));
            }
        }

        [Fact]
        public void Scan_without_its_code_is_answered_with_an_error_and_the_server_goes_on()
        {
            using (RunningServer server = new RunningServer())
            {
                string reply = "ERROR;Ошибка записи данных";
                // The count announces one message and no code follows. The reply's UTF-8 byte
                // count, not its character count, bounds the read, and the later ClearList shows
                // that the server still answers.
                Assert.Equal(reply, server.Send(new[] { "Scan" }, int.MaxValue, Encoding.UTF8.GetByteCount(reply)));
                Assert.Equal("SUCCESS;", server.Send("ClearList"));
            }
        }

        [Fact]
        public void Start_without_a_route_to_the_probe_address_leaves_the_window_running_and_the_server_stopped()
        {
            using (RunningServer server = new RunningServer(probeAddress: "255.255.255.255"))
            {
                Assert.False(server.Form.IsDisposed);
                Assert.DoesNotContain(server.Log(), line => line.EndsWith("Запуск"));
            }
        }

        [Fact]
        public void ClearList_DeletePosition_and_unknown_commands_are_answered()
        {
            using (RunningServer server = new RunningServer())
            {
                Assert.Equal("SUCCESS;", server.Send("ClearList"));
                Assert.Equal("SUCCESS;04601234567890A01", server.Send("DeletePosition", "04601234567890A01"));
                // Inventory is not a known command, so it gets a bare ERROR;.
                Assert.Equal("ERROR;", server.Send("Inventory", "04601234567890A01"));
            }
        }
    }
}
