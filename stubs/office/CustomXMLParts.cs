// Stands in for office.dll's custom XML part interfaces (CustomXMLParts, CustomXMLPart, CustomXMLNode): the parts of
// a workbook that 140's report engine keeps its compressed instance XML in. Office implements the interfaces.
using System.Collections;

namespace Microsoft.Office.Core
{
    public partial interface CustomXMLParts : IEnumerable
    {
        int Count { get; }
        CustomXMLPart this[object index] { get; }
        CustomXMLPart Add(string xml, object schemaCollection);
    }

    public partial interface CustomXMLPart
    {
        string XML { get; }
        CustomXMLNode SelectSingleNode(string xPath);
        bool Load(string filePath);
        void Delete();
    }

    public partial interface CustomXMLNode
    {
        string Text { get; set; }
    }
}
