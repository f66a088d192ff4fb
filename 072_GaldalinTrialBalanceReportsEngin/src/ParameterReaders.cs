/*
 * Converts each report's parameter XML to and from lists of text cells, one list per report. The
 * writer serialises each XML without formatting, replaces every space with "&nbsp;", and stores
 * the text after an "S" marker cell, in parts built by LinqHelper.Partition with the 16384 shard
 * length. The reader gets the cell lists from a subclass, rejoins marked lists, turns "&nbsp;"
 * back into spaces and parses them. Unmarked lists use an older layout, handled by the class
 * ParameterSheetReaderForOldReports.
 */
using Galdalin.CommonLibrary;
using PostSharp.Aspects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Reports.Engine
{
    internal static class ParameterSheetReaderForOldReports
    {
        internal static XElement ReadParameters(List<string> cellsForOneReport)
        {
            return ConsolidateElementsForSingleReport(cellsForOneReport.Select(XElement.Parse).ToList());
        }

        /// <summary>
        /// The first element becomes the report root and is removed from the list, so it is not
        /// added into itself; an empty list throws here.
        /// </summary>
        private static XElement ConsolidateElementsForSingleReport(List<XElement> elements)
        {
            var result = elements[0];
            elements.RemoveAt(0);
            ConsolidateElementsForSingleReport(result, elements);
            return result;
        }

        private static void ConsolidateElementsForSingleReport(XElement singleReportParameterXml, List<XElement> elements)
        {
            var parameterFund = ParameterXmlHelper.GetFirstParameterElementByName(singleReportParameterXml, "Funds");
            var parameterusercolumns = ParameterXmlHelper.GetFirstParameterElementByName(singleReportParameterXml, "usercolumns");
            var parameterSelectedBalanceTypeInTBReport = ParameterXmlHelper.GetFirstParameterElementByName(singleReportParameterXml, "selectedbalancetypelist");
            foreach (var f in elements)
            {
                // Checks run in this order, so an element with both fundtypeintid and
                // balancetypeintid goes to Funds; elements matching no branch, or whose target
                // parameter is missing, are dropped.
                if (parameterFund != null && f.Attribute("fundtypeintid") != null)
                    parameterFund.Add(f);
                else if (parameterusercolumns != null && f.Attribute("balancetypeintid") != null && f.Attribute("IsSelectedColumnList") == null)
                    parameterusercolumns.Add(f);
                else if (parameterSelectedBalanceTypeInTBReport != null && f.Attribute("IsSelectedColumnList") != null)
                    parameterSelectedBalanceTypeInTBReport.Add(f);
            }
        }
    }

    public abstract class ParameterSheetReader
    {
        protected abstract List<List<string>> ReadCellsForAllReports();

        public List<XElement> ReadParametersForAllReports()
        {
            return ReadCellsForAllReports().Select(ReadParametersForOneReport).ToList();
        }

        private XElement ReadParametersForOneReport(List<string> cellsForOneReport)
        {
            // An empty cell list throws here, since First has nothing to return.
            if (cellsForOneReport.First().Equals("S")) // XML parameters
            {
                // Cells are joined before "&nbsp;" is replaced, so an entity split across two
                // cells is still restored.
                return XElement.Parse(string.Join("", cellsForOneReport.Skip(1)).Replace("&nbsp;", " "));
            }
            return ParameterSheetReaderForOldReports.ReadParameters(cellsForOneReport);

        }
    }

    public abstract class ParameterSheetWriter
    {
        private const int ShardLength = 16384;
        public const string ShardMarker = "S";
        public const string NonBreakingSpace = "&nbsp;";

        protected List<List<string>> MakeCellsForAllReports(List<XElement> allReportsParameterXml)
        {
            return allReportsParameterXml
                    .Select(singleReportParameterXml => singleReportParameterXml.ToString(SaveOptions.DisableFormatting))
                    .Select(MakeCellsForSingleReport)
                    .ToList();
        }
        
        private List<string> MakeCellsForSingleReport(string singleReportParameterXml)
        {
            var result = new List<string>() { ShardMarker };
            // Spaces are escaped here and restored by ParameterSheetReader, which undoes the
            // change before parsing.
            singleReportParameterXml = singleReportParameterXml.Replace(" ", NonBreakingSpace);
            result.AddRange(LinqHelper.Partition(singleReportParameterXml, ShardLength).Select(s => new string(s.ToArray())).ToArray());
            return result;
        }
    }
}
