using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Galdalin.TrialBalance.Reports.Delta;
using Galdalin.TrialBalance.Reports.Interfaces;
using Xunit;

namespace Galdalin.TrialBalance.Reports.Delta.Tests
{
    // Plays the report engine: "builds" the given output.
    class FixedEngine : IReportEngine
    {
        readonly XElement output;
        /// <summary>
        /// This records whether FindDifferences asked for a rebuild.
        /// </summary>
        public bool Built;
        public FixedEngine(XElement output) { this.output = output; }
        public void BuildReport(string name, XElement definitionXML, XElement reportParams, IDataSource data) { Built = true; }
        public void BuildReport(string name, XElement definitionXML, XElement reportParams, IDataSource data, bool merge) { Built = true; }
        public XElement GetReportOutputXML() { return output; }
        public void Reset() { }
    }

    // Plays the report data: no datasets.
    class NoData : IDataSource
    {
        public void Reset() { }
        public void SetReportParameters(XElement reportParams) { }
        public void LoadDataSets() { }
        public XElement GetAllDataSetsXML() { return new XElement("datasets"); }
        public Dictionary<string, DataSet> GetAllDataSets() { return new Dictionary<string, DataSet>(); }
        public object ResolveBindingExpressionAndGetData(string bindingExpression, DataRow currentRow) { throw new NotSupportedException(); }
        public void BuildSumDataTable(DataTable dataTable) { }
        public object ExecuteFunction(string functionName, object[] parameter, DataRow currentRow) { throw new NotSupportedException(); }
        public string GetValue(DataRow dataRow, string columnName) { throw new NotSupportedException(); }
        public void ResetSumVariableValue(DataRow dataRow) { }
        public void AddToSumVariable(DataRow currentDataRow, DataRow sumVariableRow) { }
    }

    public class GenerateDeltaTests
    {
        static XElement Params(string version, params string[] nameTypeValue)
        {
            // The Decimals setting defaults to "2", so only ParamsWithSetting can change it.
            return ParamsWithSetting(version, "2", nameTypeValue);
        }

        static XElement ParamsWithSetting(string version, string decimals, params string[] nameTypeValue)
        {
            var p = new XElement("properties", new XElement("parameters",
                nameTypeValue.Select(s => s.Split(':')).Select(a => new XElement("parameter",
                    new XAttribute("name", a[0]), new XAttribute("type", a[1]), new XAttribute("value", a[2])))),
                new XElement("commonSettings", new XElement("setting", new XAttribute("name", "Decimals"), new XAttribute("value", decimals))));
            // A null version leaves the attribute out, which the comparison treats as a snapshot
            // without a version.
            if (version != null) p.Add(new XAttribute("version", version));
            return p;
        }

        static XElement Row(string tag, string ptag, params string[] values)
        {
            // fulltag copies tag, and cells are numbered from col 1 in argument order.
            var row = new XElement("row", new XAttribute("tag", tag), new XAttribute("fulltag", tag), new XAttribute("ptag", ptag), new XAttribute("style", "r"));
            for (int i = 0; i < values.Length; i++)
                row.Add(new XElement("cell", new XAttribute("col", (i + 1).ToString()), new XAttribute("v", values[i])));
            return row;
        }

        static XElement Output(XElement properties, string[] columns, params XElement[] rows)
        {
            return new XElement("reportOutput",
                properties,
                new XElement("layout",
                    new XElement("reportHeader", new XElement("rows")),
                    new XElement("reportBody",
                        new XElement("columns", columns.Select((c, i) => new XElement("column", new XAttribute("tag", c), new XAttribute("pos", (i + 1).ToString())))),
                        new XElement("rows", rows))),
                new XElement("data"));
        }

        [Fact]
        public void ChangedParametersRebuildTheReportAndGiveTheDelta()
        {
            // Compared with the old output, the new one adds column C, changes R1's second cell
            // from 10 to 15, drops R3 and adds R4.
            XElement oldOutput = Output(Params("1", "Period:Text:2024"), new[] { "A", "B" },
                Row("R1", "", "Cash", "10"), Row("R2", "R1", "Bank", "20"), Row("R3", "R2", "Loan", "30"));
            XElement newOutput = Output(Params("1", "Period:Text:2025"), new[] { "A", "B", "C" },
                Row("R1", "", "Cash", "15"), Row("R2", "R1", "Bank", "20"), Row("R4", "R2", "Fees", "5"));
            var engine = new FixedEngine(newOutput);
            var delta = new GenerateDelta();

            // The new parameters (2025) differ from the saved ones (2024), so the engine must
            // build the report again.
            delta.FindDifferences("TBReport", "<reportDefinitions />", Params("1", "Period:Text:2025"), oldOutput, engine, new NoData());

            Assert.True(engine.Built);
            Assert.True(delta.HasChangeOccurred());
            Assert.False(delta.IsParameterSame);
            XElement xml = delta.GetDeltaXML();
            Assert.Equal(new[] { "C" }, xml.Element("columndelta").Element("inserted").Elements().Select(c => c.Attribute("tag").Value));
            Assert.Empty(xml.Element("columndelta").Element("deleted").Elements());
            Assert.Equal(new[] { "R4" }, xml.Element("rowdelta").Element("inserted").Elements().Select(r => r.Attribute("tag").Value));
            Assert.Equal(new[] { "R3" }, xml.Element("rowdelta").Element("deleted").Elements().Select(r => r.Attribute("tag").Value));
            // Only R1 changed. R2 is identical and is not listed.
            XElement updated = xml.Element("rowdelta").Element("updated").Elements().Single();
            Assert.Equal("R1", updated.Attribute("tag").Value);
            // The updated row carries only the changed cell (15), not the unchanged "Cash".
            Assert.Equal("15", updated.Elements("cell").Single().Attribute("v").Value);
        }

        [Fact]
        public void SameParametersWithoutDatasetChecksumsGiveNoChange()
        {
            XElement oldOutput = Output(Params("1", "Period:Text:2024"), new[] { "A" }, Row("R1", "", "Cash"));
            // With equal parameters the engine is never built; a null output would only matter if
            // it were.
            var engine = new FixedEngine(null);
            var delta = new GenerateDelta();

            delta.FindDifferences("TBReport", "<reportDefinitions />", Params("1", "Period:Text:2024"), oldOutput, engine, new NoData());

            Assert.False(engine.Built);
            Assert.False(delta.HasChangeOccurred());
            Assert.Null(delta.GetDeltaXML());
        }

        [Fact]
        public void NoSavedOutputMeansNothingToCompare()
        {
            var delta = new GenerateDelta();
            // With no saved output there is nothing to compare, so no change is reported.
            delta.FindDifferences("TBReport", "<reportDefinitions />", Params("1", "Period:Text:2024"), null, new FixedEngine(null), new NoData());
            Assert.False(delta.HasChangeOccurred());
            Assert.Null(delta.GetDeltaXML());
        }

        [Theory]
        // Name, tab and index of the workpaper may differ between runs.
        [InlineData("1", "WPNAME:Text:Old", "1", "WPNAME:Text:New", true)]
        // A snapshot without a version always rebuilds.
        [InlineData(null, "Period:Text:X", "1", "Period:Text:X", false)]
        [InlineData("1", "Period:Text:X", "2", "Period:Text:X", false)]
        // The parameter is found by name, ignoring case; its type must match.
        [InlineData("1", "period:Text:X", "1", "PERIOD:Text:X", true)]
        [InlineData("1", "Period:Text:X", "1", "Period:List:X", false)]
        [InlineData("1", "Period:Text:X", "1", "Other:Text:X", false)]
        public void InputPropertiesCompareByVersionNameAndType(string oldVersion, string oldParam, string newVersion, string newParam, bool same)
        {
            var delta = new GenerateDelta();
            // The new properties come first and the old ones second. HasChangeOccurred mirrors the
            // result of the comparison.
            Assert.Equal(same, delta.AreInputPropertiesTheSame(Params(newVersion, newParam), Params(oldVersion, oldParam)));
            Assert.Equal(!same, delta.HasChangeOccurred());
        }

        [Fact]
        public void AParameterMoreOrLessOrAChangedSettingIsAChange()
        {
            var delta = new GenerateDelta();
            // An extra parameter differs, and so does Decimals ("0" against "2") while the
            // parameters match.
            Assert.False(delta.AreInputPropertiesTheSame(Params("1", "Period:Text:X", "WPNAME:Text:Y"), Params("1", "Period:Text:X")));
            Assert.False(delta.AreInputPropertiesTheSame(ParamsWithSetting("1", "0", "Period:Text:X"), ParamsWithSetting("1", "2", "Period:Text:X")));
        }
    }
}
