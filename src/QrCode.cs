using MessagingToolkit.QRCode.Codec;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ServerMDLP
{
    /// <summary>
    /// Код для настройки клиента: адрес сервера и порт через ';'.
    /// </summary>
    public class QrCode : Form
    {
        private IContainer components;
        private PictureBox qrPictureBox;
        public QrCode()
        {
            InitializeComponent();
            QRCodeEncoder encoder = new QRCodeEncoder();
            // Without a route to the probe address there is no address to show: the picture stays empty.
            try { qrPictureBox.Image = encoder.Encode(SocketServ.GetIPAddress() + ";" + MainForm.Port); }
            catch (System.Net.Sockets.SocketException) { }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new Container();
            qrPictureBox = new PictureBox();
            ((ISupportInitialize)qrPictureBox).BeginInit();
            SuspendLayout();
            // 
            // qrPictureBox
            // 
            qrPictureBox.BackColor = Color.White;
            qrPictureBox.Location = new Point(12, 12);
            qrPictureBox.Name = "qrPictureBox";
            qrPictureBox.Size = new Size(360, 360);
            qrPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            qrPictureBox.TabIndex = 0;
            qrPictureBox.TabStop = false;
            // 
            // QrCode
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(241, 215, 152);
            ClientSize = new Size(384, 384);
            Controls.Add(qrPictureBox);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "QrCode";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Настройка клиента";
            ((ISupportInitialize)qrPictureBox).EndInit();
            ResumeLayout(false);
        }
    }
}
