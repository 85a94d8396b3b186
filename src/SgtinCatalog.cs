/*
 * Declares the catalog row shape as a nested DataTable named Sgtin with a long id, the sgtin code
 * string and a med_name string.
 */
using System.Data;

namespace ServerMDLP
{
    /// <summary>
    /// Каталог препаратов: строки таблицы Sgtin базы inventory.sqlite.
    /// </summary>
    public class SgtinCatalog : DataSet
    {
        public class SgtinCatalogDataTable : DataTable
        {
            public SgtinCatalogDataTable() : base("Sgtin")
            {
                Columns.Add("id", typeof(long));
                Columns.Add("sgtin", typeof(string));
                Columns.Add("med_name", typeof(string));
            }
        }
    }
}
