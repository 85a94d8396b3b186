/*
 * Holds one table named sscc, created and added by the constructor, whose rows carry a boolean
 * Flag, the Sscc code string and a decimal Price.
 */
using System.Data;

namespace ServerMDLP
{
    /// <summary>
    /// Набор данных таблицы транспортных упаковок (SSCC).
    /// </summary>
    public class ssccDataSet : DataSet
    {
        public ssccDataSet()
        {
            Tables.Add(new ssccDataTable());
        }

        public class ssccDataTable : DataTable
        {
            public ssccDataTable() : base("sscc")
            {
                Columns.Add("Flag", typeof(bool));
                Columns.Add("Sscc", typeof(string));
                Columns.Add("Price", typeof(decimal));
            }
        }
    }
}
