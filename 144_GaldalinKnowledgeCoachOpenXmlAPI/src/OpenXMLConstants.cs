using System;

namespace Galdalin.KnowledgeCoach.OpenXmlAPI
{   
    public enum PropertyTypes
    {
        YesNo,
        Text,
        DateTime,
        NumberInteger,
        NumberDouble,
        // Other names of members above, after the document property variant types (vt:lpwstr, vt:i4) that the
        // OpenXML Word renderer (part 152) names them by.
        LPWSTR = Text,
        I4 = NumberInteger,
        Int32 = NumberInteger,
        // 147 reads the workbook's "EnhancedReport" yes/no property as Binary.
        Binary = YesNo,
    }
    
    /// <summary>
    /// Types used on open XML
    /// </summary>
    public enum ElementOpenXMLType
    {
        Paragraph,
        Table,
        Tip,
        Run
    }
}
