// Stands in for more of Excel's interop (Microsoft.Office.Interop.Excel): the application's default save format and
// folder, its name and add-ins, a workbook's parent, add-in flag and file format, and a range's spell check, which 085's
// workbook events, workpaper insert, refresh, properties and spell check commands call.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public partial interface _Application
    {
        XlFileFormat DefaultSaveFormat { get; set; }
        string DefaultFilePath { get; set; }
        string Name { get; }
        AddIns AddIns { get; }
    }

    // Excel's GUIDs, so that 139's embedded copies of AddIns and AddIn are taken for these.
    [ComImport, Guid("00020858-0000-0000-C000-000000000046")]
    public interface AddIns : IEnumerable
    {
        AddIn this[object Index] { get; }
    }

    [ComImport, Guid("00020857-0000-0000-C000-000000000046")]
    public interface AddIn
    {
        string Name { get; }
        bool Installed { get; set; }
    }

    public partial interface _Workbook
    {
        dynamic Parent { get; }
        bool IsAddin { get; set; }
        XlFileFormat FileFormat { get; }
    }

    public partial interface Range
    {
        object CheckSpelling(object CustomDictionary, object IgnoreUppercase, object AlwaysSuggest, object SpellLang);
    }
}
