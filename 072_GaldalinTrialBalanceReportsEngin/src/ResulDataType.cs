namespace Galdalin.TrialBalance.Reports.Engine
{
    //
    // Constants
    //////////////////////////////////////////////////////////////////////////
    internal enum ResulDataType { Function, Text, DataTable, DataRow, XElement, None }
}
