// Stands in for ADODB.ConnectionClass, the coclass of ADO's Connection in its interop assembly (which 019's trial
// balance summary creates with new ADODB.ConnectionClass()): the Connection of Connection.cs under that name.
namespace ADODB
{
    public class ConnectionClass : Connection
    {
    }
}
