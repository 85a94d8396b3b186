/*
 * Tests the settings and client-setup dialogs without starting the server. One test round-trips
 * the path and port through setinventar.ini and MainForm.GetSet. The other decodes the QR picture
 * with ZXing to check its text.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZXing;

namespace ServerMDLP.Tests
{
    public class DialogTests
    {
        [Fact]
        public void Settings_saved_in_the_dialog_are_what_GetSet_reads_next()
        {
            string folder = RunningServer.NewFolder();
            // SettingsFrom writes into the current directory, so the test moves into its own
            // folder first.
            Directory.SetCurrentDirectory(folder);
            string reports = Path.Combine(folder, "отчеты");
            using (SettingsFrom settings = new SettingsFrom())
            {
                settings.Show();
                RunningServer.Field<TextBox>(settings, "pathTextBox").Text = reports;
                RunningServer.Field<TextBox>(settings, "portTextBox").Text = "2345";
                RunningServer.Field<Button>(settings, "saveBtn").PerformClick();
            }
            // Resetting the statics first proves that the asserted values come from the file, not
            // from what the dialog held.
            MainForm.filePath = null;
            MainForm.Port = 0;

            MainForm.GetSet();

            Assert.Equal(reports, MainForm.filePath);
            Assert.Equal(2345, MainForm.Port);
            using (SettingsFrom settings = new SettingsFrom())
            {
                Assert.Equal(reports, RunningServer.Field<TextBox>(settings, "pathTextBox").Text);
                Assert.Equal("2345", RunningServer.Field<TextBox>(settings, "portTextBox").Text);
            }
        }

        [Fact]
        public void Client_setup_shows_the_listening_address_and_port_as_a_QR_code()
        {
            Environment.SetEnvironmentVariable("MDLP_PROBE_ADDRESS", "127.0.0.1");
            MainForm.Port = 2345;
            using (QrCode dialog = new QrCode())
            {
                Bitmap code = (Bitmap)RunningServer.Field<PictureBox>(dialog, "qrPictureBox").Image;
                Result read = new BarcodeReader().Decode(code);
                Assert.Equal("127.0.0.1;2345", read?.Text);
            }
        }
    }
}
