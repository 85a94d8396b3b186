namespace ServerMDLP.DBDataSetTableAdapters
{
}
