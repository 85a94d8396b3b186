/*
 * Shows a fixed-size dialog with the program name and version label and one OK button that closes
 * the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ServerMDLP
{
    public class AboutForm : Form
    {
        private IContainer components;
        private Label nameLabel;
        private Button okBtn;
        public AboutForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Pressing Enter also reaches this handler, because okBtn is the form's AcceptButton.
        /// </summary>
        private void okBtn_Click(object sender, EventArgs e) => Close();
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
            nameLabel = new Label();
            okBtn = new Button();
            SuspendLayout();
            // 
            // nameLabel
            // 
            nameLabel.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            nameLabel.Location = new Point(12, 20);
            nameLabel.Name = "nameLabel";
            nameLabel.Size = new Size(296, 50);
            nameLabel.TabIndex = 0;
            nameLabel.Text = "Сервер МДЛП\nВерсия 1.0";
            nameLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // okBtn
            // 
            okBtn.Location = new Point(117, 85);
            okBtn.Name = "okBtn";
            okBtn.Size = new Size(86, 28);
            okBtn.TabIndex = 1;
            okBtn.Text = "OK";
            okBtn.UseVisualStyleBackColor = true;
            okBtn.Click += new EventHandler(okBtn_Click);
            // 
            // AboutForm
            // 
            AcceptButton = okBtn;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(241, 215, 152);
            ClientSize = new Size(320, 125);
            Controls.Add(okBtn);
            Controls.Add(nameLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "О программе";
            ResumeLayout(false);
        }
    }
}
