// Stands in for ServerDocument.SolutionId of Microsoft.VisualStudio.Tools.Applications.ServerDocument (VSTO 4
// runtime), read by part 139 (Galdalin.KnowledgeCoach.ExcelWorkPaperManager), and opens workbooks (.xls*) as well as
// documents for the customization properties. VSTO keeps the solution id between the manifest url and "vstolocal" in
// the _AssemblyLocation property; this stand-in's AddCustomization writes none, so such documents give Guid.Empty.
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;

namespace Microsoft.VisualStudio.Tools.Applications
{
    public partial class ServerDocument
    {
        public Guid SolutionId
        {
            get
            {
                string location = ReadProperty(m_documentPath, AssemblyLocationProperty);
                Guid id = Guid.Empty;
                if (!string.IsNullOrEmpty(location))
                    location.Split('|').Skip(1).Any(part => Guid.TryParse(part, out id));
                return id;
            }
        }

        private static OpenXmlPackage OpenPackage(string documentPath, bool isEditable)
        {
            if (Path.GetExtension(documentPath).StartsWith(".xls", StringComparison.OrdinalIgnoreCase))
                return SpreadsheetDocument.Open(documentPath, isEditable);
            return WordprocessingDocument.Open(documentPath, isEditable);
        }
    }
}
