using System;

namespace Galdalin.KnowledgeCoach.OpenXmlAPI
{   
    public enum PropertyTypes
    {
        YesNo,
        Text,
        DateTime,
        NumberInteger,
        NumberDouble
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
