// Stands in for ADODB.RecordsetClass (Microsoft ActiveX Data Objects 2.x interop), the creatable class behind the
// Recordset interface: here simply the stand-in Recordset.
namespace ADODB
{
    public class RecordsetClass : Recordset
    {
    }
}
