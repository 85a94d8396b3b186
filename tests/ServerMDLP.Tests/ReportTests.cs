/*
 * Drives the main window's report and grid controls against a running server loaded by one Finish
 * request with a box code and two item codes. Each test touches controls only through
 * RunningServer.Ui or Click, so the work runs on the window thread. It then checks the report XML,
 * the check-all boxes, the clear buttons or closing.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace ServerMDLP.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Finish with these three codes yields one SSCC row (Box) and two SGTIN rows, and the row
        /// counts below rely on that.
        /// </summary>
        private const string Box = "00460000000000000001";
        private const string First = "04601234567890A01";
        private const string Second = "04601234567890A02";

        private static RunningServer ServerWithCodes()
        {
            RunningServer server = new RunningServer();
            server.Send("Finish", Box, First, Second);
            return server;
        }

        private static void TypePrice(DataGridView grid, int row, decimal price)
        {
            // Price is the last column, so the value is typed through the grid's editing control
            // as a user would, and EndEdit commits it to the bound row.
            grid.CurrentCell = grid.Rows[row].Cells[grid.Columns.Count - 1];
            grid.BeginEdit(true);
            grid.EditingControl.Text = price.ToString();
            grid.EndEdit();
        }

        /// <summary>
        /// Invokes a private parameterless instance method by name. GetMethod returns null for a
        /// wrong name, so a rename shows up as a NullReferenceException.
        /// </summary>
        private static object Call(object target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, null);

        [Fact]
        public void Report_lists_the_checked_codes_and_exports_them_with_their_typed_prices()
        {
            using (RunningServer server = ServerWithCodes())
            {
                string xml = server.Ui(() =>
                {
                    DataGridView sgtins = server.Get<DataGridView>("SgtinDataGrid");
                    // Only row 0 is checked, so the report is expected to list First and not
                    // Second.
                    sgtins.Rows[0].Cells[0].Value = true;
                    TypePrice(sgtins, 0, 125.5m);
                    server.Get<CheckBox>("ssccChkAll").Checked = true;
                    TypePrice(server.Get<DataGridView>("SsccDataGrid"), 0, 10m);
                    using (SaveForm report = new SaveForm())
                    {
                        // Two entries: the checked SGTIN row and the SSCC row checked through
                        // ssccChkAll.
                        Assert.Equal(2, RunningServer.Field<ListView>(report, "medsListView").Items.Count);
                        ComboBox docType = RunningServer.Field<ComboBox>(report, "doc_type_comboBox");
                        Assert.Equal(416, docType.SelectedValue);
                        Assert.Contains("о приемке", docType.GetItemText(docType.SelectedItem));
                        RunningServer.Field<TextBox>(report, "id_1_textBox").Text = "12345678901234";
                        RunningServer.Field<TextBox>(report, "id_2_textBox").Text = "43210987654321";
                        RunningServer.Field<TextBox>(report, "doc_num_textBox").Text = "Д-7";
                        // CreateXML is private, so it is called by reflection, and the result is
                        // read from XMLText.
                        Call(report, "CreateXML");
                        return report.XMLText;
                    }
                });

                XElement order = XDocument.Parse(xml).Root.Element("receive_order");
                Assert.Equal("416", (string)order.Attribute("action_id"));
                Assert.Equal("12345678901234", (string)order.Element("subject_id"));
                Assert.Equal("43210987654321", (string)order.Element("shipper_id"));
                Assert.Equal("Д-7", (string)order.Element("doc_num"));
                Assert.Equal(DateTime.Today.ToString("dd.MM.yyyy"), (string)order.Element("doc_date"));
                // Each union must start with its code element and carry cost with two decimals.
                // For example, a typed 125.5m becomes cost=125.50 and 10m becomes 10.00.
                Assert.Equal(new[] { "sgtin=" + First + " cost=125.50", "sscc=" + Box + " cost=10.00" },
                    order.Element("order_details").Elements("union").Select(u =>
                        u.Elements().First().Name + "=" + u.Elements().First().Value + " cost=" + u.Element("cost").Value));
            }
        }

        [Fact]
        public void Header_check_boxes_check_and_uncheck_every_row_of_their_grid()
        {
            using (RunningServer server = ServerWithCodes())
            {
                // AtLeastOneCheckedInDataTable is read here as a count of checked cells in column
                // 0, so 2 means both SGTIN rows.
                Func<int> checkedSgtins = () => server.Form.AtLeastOneCheckedInDataTable(MainForm.sgtinDT, 0);
                Func<int> checkedSsccs = () => server.Form.AtLeastOneCheckedInDataTable(MainForm.ssccDT, 0);

                server.Ui(() => server.Get<CheckBox>("sgtinChkAll").Checked = true);
                Assert.Equal(2, server.Ui(checkedSgtins));
                Assert.Equal(0, server.Ui(checkedSsccs));
                server.Ui(() => server.Get<CheckBox>("ssccChkAll").Checked = true);
                Assert.Equal(1, server.Ui(checkedSsccs));

                server.Ui(() => server.Get<CheckBox>("sgtinChkAll").Checked = false);
                Assert.Equal(0, server.Ui(checkedSgtins));
            }
        }

        [Fact]
        public void Clear_buttons_empty_their_grid_and_the_message_list()
        {
            using (RunningServer server = ServerWithCodes())
            {
                // Checking sgtinChkAll first lets the test see that clearing the grid also
                // unchecks its header box.
                server.Ui(() => server.Get<CheckBox>("sgtinChkAll").Checked = true);
                server.Click("clear_sgtin_button");
                Assert.Equal(0, server.GridRows("SgtinDataGrid"));
                Assert.False(server.Ui(() => server.Get<CheckBox>("sgtinChkAll").Checked));
                Assert.Equal(1, server.GridRows("SsccDataGrid"));

                server.Click("clear_sscc_button");
                Assert.Equal(0, server.GridRows("SsccDataGrid"));

                // The Finish request leaves log lines, and button3 is expected to empty the
                // message list.
                Assert.NotEmpty(server.Log());
                server.Click("button3");
                Assert.Empty(server.Log());
            }
        }

        [Fact]
        public void Close_ends_the_program_and_its_listening_socket()
        {
            using (RunningServer server = ServerWithCodes())
            {
                // After closeBtn the form must be disposed, and connecting to the same port must
                // fail because nothing listens there any more.
                server.Click("closeBtn");

                Assert.True(server.Form.IsDisposed);
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", server.Port).Dispose());
            }
        }
    }
}
