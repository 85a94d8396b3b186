/*
 * Lets the user pick an .xml path and writes the DataTable bound to the first grid to that file
 * with DataTable.WriteXml. Write errors go to the console and a message box instead of
 * propagating.
 */
using System;
using System.Data;
using System.Windows.Forms;



namespace ServerMDLP
{
    class SaveReport
    {
       
        //процедура вызывается по нажатию на кнопку создания отчета 

        

        public static void SaveXML(DataGridView ssccDGV, DataGridView sgtinDGV)
        {
            // The cast requires the grid to be bound directly to a DataTable. Any other DataSource
            // type throws InvalidCastException here, before the dialog opens.
            DataTable ssccDT = (DataTable)ssccDGV.DataSource;
            SaveFileDialog saveXMLFileDialog = new SaveFileDialog
            {
                Filter = "XML|*.xml"
            };
            // Any result other than OK, such as Cancel, skips writing and shows nothing.
            if (saveXMLFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    
                    ssccDT.WriteXml(saveXMLFileDialog.FileName);
                }
                catch (Exception exc)
                {
                    // A failed write goes to the console and is shown to the user.
                    Console.WriteLine(exc);
                    MessageBox.Show(exc.Message);
                }
            }
        }

        private static void CreateXML()
        {
            
                
            
        }

    }

    public class HeaderCheckbox : MainForm
    {
        private void ssccChkAll_CheckedChanged(object sender, EventArgs e)
        {
            
        }
    }

}
