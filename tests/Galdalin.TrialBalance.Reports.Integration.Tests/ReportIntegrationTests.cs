using System;
using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.VariantTypes;
using Xunit;

namespace Galdalin.TrialBalance.Reports.Integration.Tests
{
    public class ReportIntegrationTests
    {
        // A workbook as the engine saves it, with or without its "EnhancedReport" yes/no property.
        private static string Workbook(bool? enhancedReport)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            using (var document = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                document.AddWorkbookPart().Workbook = new Workbook(new Sheets());
                if (enhancedReport != null)
                {
                    var part = document.AddCustomFilePropertiesPart();
                    part.Properties = new Properties(new CustomDocumentProperty(new VTBool(enhancedReport.Value ? "true" : "false"))
                    {
                        FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}",
                        PropertyId = 2,
                        Name = "EnhancedReport"
                    });
                }
            }
            return path;
        }

        [Fact]
        public void OnlyWorkbooksMarkedEnhancedReportAreReportDocuments()
        {
            string marked = Workbook(true), unmarked = Workbook(false), plain = Workbook(null);
            try
            {
                var integration = new ReportIntegration();
                Assert.True(integration.IsReportDocument(marked));
                Assert.False(integration.IsReportDocument(unmarked));
                Assert.False(integration.IsReportDocument(plain));
            }
            finally
            {
                File.Delete(marked);
                File.Delete(unmarked);
                File.Delete(plain);
            }
        }
    }
}
