/*
 * Edits the two server settings. The text boxes start from MainForm.filePath and MainForm.Port.
 * Save writes them as path= and port= lines to setinventar.ini, then calls MainForm.GetSet before
 * closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ServerMDLP
{
    /// <summary>
    /// Настройки сервера в setinventar.ini: папка для отчетов (первая строка) и порт (вторая).
    /// </summary>
    public class SettingsFrom : Form
    {
        private IContainer components;
        private Label pathLabel;
        private TextBox pathTextBox;
        private Label portLabel;
        private TextBox portTextBox;
        private Button saveBtn;
        public SettingsFrom()
        {
            InitializeComponent();
            pathTextBox.Text = MainForm.filePath;
            portTextBox.Text = MainForm.Port.ToString();
        }
        private void saveBtn_Click(object sender, EventArgs e)
        {
            // The path is built from the current working directory, so changing that directory
            // changes which settings file is written.
            string path = new DirectoryInfo(".").FullName + "\\setinventar.ini";
            File.WriteAllLines(path, new[] { "path=" + pathTextBox.Text, "port=" + portTextBox.Text });
            MainForm.GetSet();
            Close();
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
            pathLabel = new Label();
            pathTextBox = new TextBox();
            portLabel = new Label();
            portTextBox = new TextBox();
            saveBtn = new Button();
            SuspendLayout();
            // 
            // pathLabel
            // 
            pathLabel.AutoSize = true;
            pathLabel.Location = new Point(12, 15);
            pathLabel.Name = "pathLabel";
            pathLabel.Size = new Size(110, 13);
            pathLabel.TabIndex = 0;
            pathLabel.Text = "Папка для отчетов";
            // 
            // pathTextBox
            // 
            pathTextBox.Location = new Point(140, 12);
            pathTextBox.Name = "pathTextBox";
            pathTextBox.Size = new Size(300, 20);
            pathTextBox.TabIndex = 1;
            // 
            // portLabel
            // 
            portLabel.AutoSize = true;
            portLabel.Location = new Point(12, 45);
            portLabel.Name = "portLabel";
            portLabel.Size = new Size(80, 13);
            portLabel.TabIndex = 2;
            portLabel.Text = "Порт сервера";
            // 
            // portTextBox
            // 
            portTextBox.Location = new Point(140, 42);
            portTextBox.Name = "portTextBox";
            portTextBox.Size = new Size(80, 20);
            portTextBox.TabIndex = 3;
            // 
            // saveBtn
            // 
            saveBtn.Location = new Point(330, 75);
            saveBtn.Name = "saveBtn";
            saveBtn.Size = new Size(110, 28);
            saveBtn.TabIndex = 4;
            saveBtn.Text = "Сохранить";
            saveBtn.UseVisualStyleBackColor = true;
            saveBtn.Click += new EventHandler(saveBtn_Click);
            // 
            // SettingsFrom
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(241, 215, 152);
            ClientSize = new Size(452, 115);
            Controls.Add(saveBtn);
            Controls.Add(portTextBox);
            Controls.Add(portLabel);
            Controls.Add(pathTextBox);
            Controls.Add(pathLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SettingsFrom";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Настройка";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
