using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.VariantTypes;
using Galdalin.TrialBalance.Reports.Interfaces;
using Galdalin.TrialBalance.Reports.Resources;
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
                // An empty Sheets list is enough for IsReportDocument, which reads only the custom
                // property.
                document.AddWorkbookPart().Workbook = new Workbook(new Sheets());
                if (enhancedReport != null)
                {
                    var part = document.AddCustomFilePropertiesPart();
                    // The property is stored as VTBool text, "true" or "false".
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
                // Only a "true" property counts; "false" and a missing property both give false.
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
            // Stands where SQL Server answers: the engine data (007) opens its connection when handed the report's parameters.
        private class NoDatabase : IDataSource
        {
            public XElement Parameters;
            /// <summary>
            /// Keeps the parameters handed over, then throws so the test stops before any data
            /// work.
            /// </summary>
            public void SetReportParameters(XElement reportParams) { Parameters = reportParams; throw new InvalidOperationException("no database"); }
            public void Reset() { }
            public void LoadDataSets() { }
            public XElement GetAllDataSetsXML() { return null; }
            public Dictionary<string, DataSet> GetAllDataSets() { return null; }
            public object ResolveBindingExpressionAndGetData(string bindingExpression, DataRow currentRow) { return null; }
            public void BuildSumDataTable(DataTable dataTable) { }
            public object ExecuteFunction(string functionName, object[] parameter, DataRow currentRow) { return null; }
            public string GetValue(DataRow dataRow, string columnName) { return null; }
            public void ResetSumVariableValue(DataRow dataRow) { }
            public void AddToSumVariable(DataRow currentDataRow, DataRow sumVariableRow) { }
        }

        // CreateEmptyReport hands the library's definitions and style to the workpaper manager (034), which reads the
        // definitions' version onto the report's parameters before it asks the data for them.
        [Fact]
        public void AnEmptyReportGoesPastTheShippedDefinitionsToItsData()
        {
            var data = new NoDatabase();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");

            // The exception comes from NoDatabase, so the shipped definitions and style were read
            // before the data was asked.
            var stop = Assert.Throws<InvalidOperationException>(() => ExcelWorkpaperManager.ExcelWorkpaperManager.CreateEmptyWorkpaper(path,
                ResourceHelper.GetString("Report_Definitions"),
                "<report type=\"TBReport\"><parameters><parameter name=\"rptdefnname\" value=\"TB REPORT\" /></parameters></report>",
                ResourceHelper.GetStream("Report_Style_Templates"), data));

            Assert.Equal("no database", stop.Message);
            // The input report has no version, so this one was set before SetReportParameters was
            // called.
            Assert.NotNull(data.Parameters.Attribute("version"));
        }
    }
}
