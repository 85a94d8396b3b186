/*
 * Describes the operation-type list as a DataSet with a nested table named OperationTypes: an
 * integer code, a string name and the integer columns sort, active and show.
 */
using System.Data;

namespace ServerMDLP
{
    /// <summary>
    /// Типы операций для списка выбора в окне отчета.
    /// </summary>
    public class OperationTypesDataSet : DataSet
    {
        public class OperationTypesDataTable : DataTable
        {
            public OperationTypesDataTable() : base("OperationTypes")
            {
                Columns.Add("code", typeof(int));
                Columns.Add("name", typeof(string));
                Columns.Add("sort", typeof(int));
                Columns.Add("active", typeof(int));
                Columns.Add("show", typeof(int));
            }
        }
    }
}
