// Stands in for Microsoft.Office.Interop.Excel's Application coclass (ApplicationClass, CLSID 00024500-...),
// Workbooks._Open, Workbook.Close/SaveCopyAs and XlSaveAsAccessMode (Excel's primary interop assembly): what part 022
// (Galdalin.TorreZa.GenerateTemplates) calls to open, copy and close workpapers. As in the real assembly,
// `new Application()` creates the coclass; here ApplicationClass is also an interface that creates it. Creating it
// asks COM for Excel, which is not here.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), CoClass(typeof(ExcelApplicationCoClass))]
    public partial interface Application
    {
    }

    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), CoClass(typeof(ExcelApplicationCoClass))]
    public interface ApplicationClass : Application
    {
    }

    [ComImport, Guid("00024500-0000-0000-C000-000000000046"), ClassInterface(ClassInterfaceType.None)]
    public class ExcelApplicationCoClass
    {
    }

    public partial interface Workbooks
    {
        Workbook _Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru);
    }

    public partial interface _Workbook
    {
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
        void SaveCopyAs(object Filename);
    }

    public enum XlSaveAsAccessMode
    {
        xlExclusive = 3,
        xlNoChange = 1,
        xlShared = 2
    }
}
