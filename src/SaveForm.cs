/*
 * Shows the checked rows of the shared MainForm.sgtinDT and ssccDT tables for review, then exports
 * them as a receive_order XML document to a file the user picks. The constructor fills the static
 * operation-type table once and binds it to the type combo box. On export, the two 14-digit
 * identifiers are validated first. SavingXML then calls CreateXML, which stores the finished text
 * in XMLText, and only afterwards asks for a path and writes that text. In both tables column 0 is
 * the bool "checked" flag. sgtinDT supplies the code from column 1 and the price from column 3;
 * ssccDT supplies the code from column 1 and the price from column 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace ServerMDLP
{
    public class SaveForm : Form
    {
        /// <summary>
        /// Holds the full output of the last CreateXML call, declaration included. SavingXML writes
        /// it unchanged.
        /// </summary>
        public string XMLText;
        private IContainer components;

        private ListView medsListView;
        private TextBox id_1_textBox;
        private TextBox id_2_textBox;
        private Label id_1_label;
        private Label id_2_label;
        private Button exportBtn;
        private TextBox doc_num_textBox;
        private Label doc_num_label;
        private MonthCalendar doc_date_monthCalendar;
        private Label doc_date_label;
        private ComboBox doc_type_comboBox;
        private Label doc_type_label;
        private Label id_2_count_label;
        private Label id_1_count_label;
        /// <summary>
        /// Static, so every SaveForm instance shares one table that outlives the form. Its rows
        /// carry code, name, sort, active and show columns.
        /// </summary>
        public static DataTable operationTypesDT = new OperationTypesDataSet.OperationTypesDataTable();

        public SaveForm()
        {
            InitializeComponent();

            Hashtable operationTypesTable = OperationsTypesCollection.opTypes();
            // Because the table is static, this guard stops a second opening of the form from
            // adding every operation type again.
            if (operationTypesDT.Rows.Count == 0)
            {
                FillOperationTypesDTfromHashtable(operationTypesTable);
            }
            // Binding happens after the fill, so that selecting code 416 can find a matching row.
            FillOperationTypesCB();

            //записываем список кодов в medsListView
            foreach (DataRow row in MainForm.sgtinDT.Rows)
            {
                // Column 0 must hold a non-null bool. A DBNull value makes this unboxing cast
                // throw.
                if ((bool)row.ItemArray[0])
                {
                    ListViewItem item = new ListViewItem();
                    // The price is formatted with the current culture here, unlike the invariant
                    // "F" format used in CreateXML.
                    item.Text = row[ 2 ].ToString() + " по цене " + row[ 3 ].ToString();
                    medsListView.Items.Add(item);
                }
            }
            foreach (DataRow row in MainForm.ssccDT.Rows)
            {
                if ((bool)row.ItemArray[0])
                {
                    ListViewItem item = new ListViewItem();
                    item.Text = "Упаковка с SSCC " + row[ 1 ].ToString() + " по цене " + row[ 2 ].ToString();
                    medsListView.Items.Add(item);
                }
            }
            medsListView.Refresh();
        }

        private void id_1_textBox_KeyUp(object sender, KeyEventArgs e)
        {
            // MaxLength is 14 on both id boxes, so this count tops out at 14, the length
            // exportBtn_Click requires.
            id_1_count_label.Text = id_1_textBox.Text.Length.ToString();
        }

        private void id_2_textBox_KeyUp(object sender, KeyEventArgs e)
        {
            id_2_count_label.Text = id_2_textBox.Text.Length.ToString();
            id_2_count_label.Refresh();
        }

        private void exportBtn_Click(object sender, EventArgs e)
        {
            // Each identifier must be 14 digits.
            if (!Regex.IsMatch(id_1_textBox.Text, @"\A[0-9]{14}\z") || !Regex.IsMatch(id_2_textBox.Text, @"\A[0-9]{14}\z"))
            {
                // The \A and \z anchors force the whole text to match, so 13 digits, or 14 digits
                // plus a trailing newline, fail. [0-9] admits only ASCII digits, unlike \d.
                MessageBox.Show("Номер отправителя и получателя должен содержать 14 цифр");
                return;
            }
            SavingXML();
        }

        private void SavingXML()
        {
            // The document is built before the dialog opens, so its timestamp and session id
            // reflect the click. XMLText is rebuilt even when the user then cancels.
            CreateXML();            
            SaveFileDialog saveXMLFileDialog = new SaveFileDialog
            {
                Title = "Экспорт XML файла",
                DefaultExt = "xml",
                Filter = "XML files(*.xml)|*.xml|All files(*.*)|*.*",
                CreatePrompt = true,
                OverwritePrompt = true,
                InitialDirectory = MainForm.filePath
            };
            if (saveXMLFileDialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            try
            {
                // This overload writes UTF-8 without a byte-order mark, which agrees with the
                // encoding named in the XML declaration.
                File.WriteAllText(saveXMLFileDialog.FileName, XMLText);
            }
            catch (Exception exc)
            {
                // A failed write is shown instead of leaving the click handler.
                MessageBox.Show(exc.Message);
                return;
            }
            MessageBox.Show("Файл сохранен");
        }

        private void CreateXML()
        {
            // OuterXml of an element carries no XML declaration, so the header is prepended as a
            // plain string at the end.
            string xmlHeader = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
            // создаём XML-документ
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement documents = xmlDoc.CreateElement( "documents" );
            // A new GUID is generated on every call, so each export carries a distinct session_ui.
            Guid session_ui = Guid.NewGuid();
            documents.SetAttribute( "session_ui", session_ui.ToString() );
            documents.SetAttribute( "version", "1.31" );
            documents.SetAttribute( "xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance" );
            XmlElement receive_order = xmlDoc.CreateElement( "receive_order" );
            // SelectedValue is the "code" of the chosen operation-type row. If nothing is selected
            // it is null, and ToString throws.
            string docType = doc_type_comboBox.SelectedValue.ToString();
            receive_order.SetAttribute( "action_id", docType );
            XmlElement subject_id = xmlDoc.CreateElement( "subject_id" );
            subject_id.InnerText = id_1_textBox.Text;
            receive_order.AppendChild( subject_id );
            XmlElement shipper_id = xmlDoc.CreateElement( "shipper_id" );
            shipper_id.InnerText = id_2_textBox.Text;
            receive_order.AppendChild( shipper_id );
            XmlElement operation_date = xmlDoc.CreateElement( "operation_date" );
            // The quoted separators keep culture-specific date and time separators out of the
            // result. zzz appends the local UTC offset, for example "+03:00".
            operation_date.InnerText = DateTime.Now.ToString( "yyyy'-'MM'-'dd'T'HH':'mm':'sszzz" );
            receive_order.AppendChild( operation_date );
            XmlElement doc_num = xmlDoc.CreateElement( "doc_num" );
            doc_num.InnerText = doc_num_textBox.Text;
            receive_order.AppendChild( doc_num );
            XmlElement doc_date = xmlDoc.CreateElement( "doc_date" );
            // Day-first format; only Start is read because MaxSelectionCount is 1.
            doc_date.InnerText = doc_date_monthCalendar.SelectionRange.Start.ToString( "dd'.'MM'.'yyyy" );
            receive_order.AppendChild( doc_date );
            XmlElement receive_type = xmlDoc.CreateElement( "receive_type" );
            // receive_type, source and contract_type are always written as the fixed value "1".
            receive_type.InnerText = "1";
            receive_order.AppendChild( receive_type );
            XmlElement source = xmlDoc.CreateElement( "source" );
            source.InnerText = "1";
            receive_order.AppendChild( source );
            XmlElement contract_type = xmlDoc.CreateElement( "contract_type" );
            contract_type.InnerText = "1";
            receive_order.AppendChild( contract_type );
            XmlElement order_details = xmlDoc.CreateElement( "order_details" );
            //перебираем записи в sgtinDT и записываем записи из ssccDT как union и добавляем их в order_details
            foreach (DataRow row in MainForm.sgtinDT.Rows)
            {
                if ((bool)row.ItemArray[0])
                {
                    XmlElement union = xmlDoc.CreateElement( "union" );
                    XmlElement sgtin = xmlDoc.CreateElement( "sgtin" );
                    sgtin.InnerText = row[ 1 ].ToString();
                    XmlElement cost = xmlDoc.CreateElement( "cost" );
                    // Column 3 must hold a boxed decimal. A double or DBNull there makes this cast
                    // throw.
                    decimal price = ( decimal ) row[ 3 ];
                    // "F" with the invariant culture gives two decimals and a dot, so 12.5m
                    // becomes "12.50" whatever the system culture.
                    cost.InnerText = price.ToString( "F", CultureInfo.InvariantCulture );
                    union.AppendChild( sgtin );
                    union.AppendChild( cost );
                    order_details.AppendChild( union );
                }
            }
            // SSCC entries are appended after all SGTIN entries, so order_details lists every
            // sgtin union before any sscc union.
            foreach (DataRow row in MainForm.ssccDT.Rows)
            {
                if ((bool)row.ItemArray[0])
                {
                    XmlElement union = xmlDoc.CreateElement( "union" );
                    XmlElement sscc = xmlDoc.CreateElement( "sscc" );
                    sscc.InnerText = row[ 1 ].ToString();
                    XmlElement cost = xmlDoc.CreateElement( "cost" );
                    decimal price = ( decimal ) row[ 2 ];
                    cost.InnerText = price.ToString( "F", CultureInfo.InvariantCulture );
                    union.AppendChild( sscc );
                    union.AppendChild( cost );
                    order_details.AppendChild( union );
                }
            }
            receive_order.AppendChild( order_details );
            documents.AppendChild( receive_order );
            // If no rows are checked, order_details is still written, as an empty element.
            XMLText = xmlHeader + documents.OuterXml;
        }

        private void SaveForm_Load(object sender, EventArgs e)
        {

        }
        private void FillOperationTypesDTfromHashtable(Hashtable hashtable)
        {
            // Sort numbers start at 1 and follow the Hashtable's enumeration order, which is not
            // guaranteed to be key order.
            int sort = 1;
            foreach (DictionaryEntry item in hashtable)
            {
                // Keys must be boxed ints, or this cast throws.
                int code = ( int ) item.Key;
                string name = item.Value.ToString();
                DataRow row = operationTypesDT.NewRow();
                row[ "code" ] = code;
                row[ "name" ] = name;
                row[ "sort" ] = sort;
                row[ "active" ] = 1;
                row[ "show" ] = 1;
                operationTypesDT.Rows.Add(row);
                sort++;
            }
        }

        private void FillOperationTypesCB()
        {
            doc_type_comboBox.DataSource = SaveForm.operationTypesDT;
            doc_type_comboBox.DisplayMember = "name";
            doc_type_comboBox.ValueMember = "code";
            // Setting SelectedValue after DataSource and ValueMember selects the row whose code
            // column equals 416.
            doc_type_comboBox.SelectedValue = 416;
            doc_type_comboBox.Refresh();
        }

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so here it stays null and only
            // base.Dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SaveForm ) );
            this.medsListView = new System.Windows.Forms.ListView();
            this.id_1_textBox = new System.Windows.Forms.TextBox();
            this.id_2_textBox = new System.Windows.Forms.TextBox();
            this.id_1_label = new System.Windows.Forms.Label();
            this.id_2_label = new System.Windows.Forms.Label();
            this.exportBtn = new System.Windows.Forms.Button();
            this.doc_num_textBox = new System.Windows.Forms.TextBox();
            this.doc_num_label = new System.Windows.Forms.Label();
            this.doc_date_monthCalendar = new System.Windows.Forms.MonthCalendar();
            this.doc_date_label = new System.Windows.Forms.Label();
            this.doc_type_comboBox = new System.Windows.Forms.ComboBox();
            this.doc_type_label = new System.Windows.Forms.Label();
            this.id_2_count_label = new System.Windows.Forms.Label();
            this.id_1_count_label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // medsListView
            // 
            this.medsListView.HideSelection = false;
            this.medsListView.Location = new System.Drawing.Point( 16, 14 );
            this.medsListView.Margin = new System.Windows.Forms.Padding( 4 );
            this.medsListView.Name = "medsListView";
            this.medsListView.Size = new System.Drawing.Size( 394, 593 );
            this.medsListView.TabIndex = 0;
            this.medsListView.UseCompatibleStateImageBehavior = false;
            this.medsListView.View = System.Windows.Forms.View.List;
            // 
            // id_1_textBox
            // 
            this.id_1_textBox.Font = new System.Drawing.Font( "Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.id_1_textBox.Location = new System.Drawing.Point( 423, 309 );
            this.id_1_textBox.Margin = new System.Windows.Forms.Padding( 4 );
            this.id_1_textBox.MaxLength = 14;
            this.id_1_textBox.Name = "id_1_textBox";
            this.id_1_textBox.Size = new System.Drawing.Size( 243, 27 );
            this.id_1_textBox.TabIndex = 1;
            this.id_1_textBox.KeyUp += new System.Windows.Forms.KeyEventHandler( this.id_1_textBox_KeyUp );
            // 
            // id_2_textBox
            // 
            this.id_2_textBox.Font = new System.Drawing.Font( "Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.id_2_textBox.Location = new System.Drawing.Point( 423, 401 );
            this.id_2_textBox.Margin = new System.Windows.Forms.Padding( 4 );
            this.id_2_textBox.MaxLength = 14;
            this.id_2_textBox.Name = "id_2_textBox";
            this.id_2_textBox.Size = new System.Drawing.Size( 243, 27 );
            this.id_2_textBox.TabIndex = 2;
            this.id_2_textBox.KeyUp += new System.Windows.Forms.KeyEventHandler( this.id_2_textBox_KeyUp );
            // 
            // id_1_label
            // 
            this.id_1_label.AutoSize = true;
            this.id_1_label.Font = new System.Drawing.Font( "Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.id_1_label.Location = new System.Drawing.Point( 420, 379 );
            this.id_1_label.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
            this.id_1_label.Name = "id_1_label";
            this.id_1_label.Size = new System.Drawing.Size( 124, 18 );
            this.id_1_label.TabIndex = 3;
            this.id_1_label.Text = "Отправитель";
            // 
            // id_2_label
            // 
            this.id_2_label.AutoSize = true;
            this.id_2_label.Font = new System.Drawing.Font( "Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.id_2_label.Location = new System.Drawing.Point( 420, 284 );
            this.id_2_label.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
            this.id_2_label.Name = "id_2_label";
            this.id_2_label.Size = new System.Drawing.Size( 115, 18 );
            this.id_2_label.TabIndex = 4;
            this.id_2_label.Text = "Получатель";
            // 
            // exportBtn
            // 
            this.exportBtn.BackColor = System.Drawing.Color.Green;
            this.exportBtn.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.exportBtn.Location = new System.Drawing.Point( 745, 561 );
            this.exportBtn.Margin = new System.Windows.Forms.Padding( 4 );
            this.exportBtn.Name = "exportBtn";
            this.exportBtn.Size = new System.Drawing.Size( 182, 46 );
            this.exportBtn.TabIndex = 5;
            this.exportBtn.Text = "Экспорт XML";
            this.exportBtn.UseVisualStyleBackColor = false;
            this.exportBtn.Click += new System.EventHandler( this.exportBtn_Click );
            // 
            // doc_num_textBox
            // 
            this.doc_num_textBox.Font = new System.Drawing.Font( "Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.doc_num_textBox.Location = new System.Drawing.Point( 423, 102 );
            this.doc_num_textBox.Margin = new System.Windows.Forms.Padding( 4 );
            this.doc_num_textBox.Name = "doc_num_textBox";
            this.doc_num_textBox.Size = new System.Drawing.Size( 227, 27 );
            this.doc_num_textBox.TabIndex = 6;
            // 
            // doc_num_label
            // 
            this.doc_num_label.AutoSize = true;
            this.doc_num_label.Font = new System.Drawing.Font( "Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.doc_num_label.Location = new System.Drawing.Point( 419, 79 );
            this.doc_num_label.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
            this.doc_num_label.Name = "doc_num_label";
            this.doc_num_label.Size = new System.Drawing.Size( 166, 18 );
            this.doc_num_label.TabIndex = 7;
            this.doc_num_label.Text = "Номер документа";
            // 
            // doc_date_monthCalendar
            // 
            this.doc_date_monthCalendar.Font = new System.Drawing.Font( "Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.doc_date_monthCalendar.Location = new System.Drawing.Point( 703, 102 );
            this.doc_date_monthCalendar.Margin = new System.Windows.Forms.Padding( 12, 11, 12, 11 );
            this.doc_date_monthCalendar.MaxSelectionCount = 1;
            this.doc_date_monthCalendar.Name = "doc_date_monthCalendar";
            this.doc_date_monthCalendar.TabIndex = 8;
            // 
            // doc_date_label
            // 
            this.doc_date_label.AutoSize = true;
            this.doc_date_label.Font = new System.Drawing.Font( "Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.doc_date_label.Location = new System.Drawing.Point( 700, 79 );
            this.doc_date_label.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
            this.doc_date_label.Name = "doc_date_label";
            this.doc_date_label.Size = new System.Drawing.Size( 151, 18 );
            this.doc_date_label.TabIndex = 9;
            this.doc_date_label.Text = "Дата документа";
            // 
            // doc_type_comboBox
            // 
            this.doc_type_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.doc_type_comboBox.Font = new System.Drawing.Font( "Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.doc_type_comboBox.FormattingEnabled = true;
            this.doc_type_comboBox.Location = new System.Drawing.Point( 423, 39 );
            this.doc_type_comboBox.Name = "doc_type_comboBox";
            this.doc_type_comboBox.Size = new System.Drawing.Size( 504, 24 );
            this.doc_type_comboBox.TabIndex = 10;
            // 
            // doc_type_label
            // 
            this.doc_type_label.AutoSize = true;
            this.doc_type_label.Font = new System.Drawing.Font( "Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.doc_type_label.Location = new System.Drawing.Point( 420, 15 );
            this.doc_type_label.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
            this.doc_type_label.Name = "doc_type_label";
            this.doc_type_label.Size = new System.Drawing.Size( 141, 18 );
            this.doc_type_label.TabIndex = 7;
            this.doc_type_label.Text = "Тип документа";
            // 
            // id_2_count_label
            // 
            this.id_2_count_label.AutoSize = true;
            this.id_2_count_label.BackColor = System.Drawing.Color.Transparent;
            this.id_2_count_label.Font = new System.Drawing.Font( "Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.id_2_count_label.Location = new System.Drawing.Point( 420, 432 );
            this.id_2_count_label.Name = "id_2_count_label";
            this.id_2_count_label.Size = new System.Drawing.Size( 18, 18 );
            this.id_2_count_label.TabIndex = 11;
            this.id_2_count_label.Text = "0";
            // 
            // id_1_count_label
            // 
            this.id_1_count_label.AutoSize = true;
            this.id_1_count_label.BackColor = System.Drawing.Color.Transparent;
            this.id_1_count_label.Font = new System.Drawing.Font( "Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.id_1_count_label.Location = new System.Drawing.Point( 420, 340 );
            this.id_1_count_label.Name = "id_1_count_label";
            this.id_1_count_label.Size = new System.Drawing.Size( 18, 18 );
            this.id_1_count_label.TabIndex = 11;
            this.id_1_count_label.Text = "0";
            // 
            // SaveForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 11F, 18F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb( ( ( int ) ( ( ( byte ) ( 255 ) ) ) ), ( ( int ) ( ( ( byte ) ( 128 ) ) ) ), ( ( int ) ( ( ( byte ) ( 0 ) ) ) ) );
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size( 941, 623 );
            this.Controls.Add( this.id_1_count_label );
            this.Controls.Add( this.id_2_count_label );
            this.Controls.Add( this.doc_type_comboBox );
            this.Controls.Add( this.doc_date_label );
            this.Controls.Add( this.doc_date_monthCalendar );
            this.Controls.Add( this.doc_type_label );
            this.Controls.Add( this.doc_num_label );
            this.Controls.Add( this.doc_num_textBox );
            this.Controls.Add( this.exportBtn );
            this.Controls.Add( this.id_2_label );
            this.Controls.Add( this.id_1_label );
            this.Controls.Add( this.id_2_textBox );
            this.Controls.Add( this.id_1_textBox );
            this.Controls.Add( this.medsListView );
            this.Font = new System.Drawing.Font( "Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.Icon = ( ( System.Drawing.Icon ) ( resources.GetObject( "$this.Icon" ) ) );
            this.Margin = new System.Windows.Forms.Padding( 4 );
            this.MaximizeBox = false;
            this.Name = "SaveForm";
            this.Text = "Создание отчета";
            this.Load += new System.EventHandler( this.SaveForm_Load );
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion
    }
}
