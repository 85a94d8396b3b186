using System.Data;

namespace ServerMDLP
{
    /// <summary>
    /// Набор данных таблицы позиций (SGTIN), к которой привязана таблица главного окна.
    /// </summary>
    public class sgtinDataSet : DataSet
    {
        public sgtinDataSet()
        {
            Tables.Add(new sgtinDataTable());
        }

        public class sgtinDataTable : DataTable
        {
            public sgtinDataTable() : base("sgtin")
            {
                Columns.Add("Flag", typeof(bool));
                Columns.Add("Sgtin", typeof(string));
                Columns.Add("Name", typeof(string));
                Columns.Add("Price", typeof(decimal));
            }
        }
    }
}
