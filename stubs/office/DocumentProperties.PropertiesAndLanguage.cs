// Stands in for office.dll (Microsoft.Office.Core): the document property collection and the language settings
// that 058 (Galdalin.CommonLibrary.Office) reads and writes. 046 holds DocumentProperties and DocumentProperty as
// its own embedded copies (same GUIDs, so they unify with these). Office implements them; nothing here does.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [ComImport, Guid("2DF8D04D-5BFA-101B-BDE5-00AA0044DE52")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface DocumentProperties : IEnumerable
    {
        DocumentProperty Add(string Name, bool LinkToContent, [Optional] object Type, [Optional] object Value, [Optional] object LinkSource);
    }

    [ComImport, Guid("2DF8D04E-5BFA-101B-BDE5-00AA0044DE52")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface DocumentProperty
    {
        string Name { get; set; }
        object Value { get; set; }
        void Delete();
    }

    public enum MsoDocProperties
    {
        msoPropertyTypeNumber = 1,
        msoPropertyTypeBoolean = 2,
        msoPropertyTypeDate = 3,
        msoPropertyTypeString = 4,
        msoPropertyTypeFloat = 5
    }

    [ComImport, Guid("000C0353-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface LanguageSettings
    {
        int get_LanguageID(MsoAppLanguageID Id);
    }

    public enum MsoAppLanguageID
    {
        msoLanguageIDInstall = 1,
        msoLanguageIDUI = 2,
        msoLanguageIDHelp = 3,
        msoLanguageIDExeMode = 4,
        msoLanguageIDUIPrevious = 5
    }
}
