/*
 * Extension methods render lists of coordinates, coordinate blocks or strings as multi-line trace
 * text. Each method writes a header line, then one line per item in list order, then a blank line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Galdalin.TrialBalance.Reports.Engine.Excel.COM.Common;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Customizations
{
    public static class CustomizationExtensions
    {
        /// <summary>
        /// Each coordinate's own ToString supplies its line. An empty list yields only the header
        /// and the trailing blank line.
        /// </summary>
        public static string ToTraceString(this List<Coordinate> coordinates)
        {
            StringBuilder retVal = new StringBuilder();
            retVal.AppendLine("Coordinates:");
            foreach (var coordinate in coordinates)
            {
                retVal.AppendLine(coordinate.ToString());
            }
            // The blank line follows the last item's line break, so the text ends with two line
            // breaks.
            retVal.AppendLine();

            return retVal.ToString();
        }
        public static string ToTraceString(this List<CoordinateBlock> blocks)
        {
            StringBuilder retVal = new StringBuilder();
            retVal.AppendLine("Blocks:");
            foreach (var block in blocks)
            {
                retVal.AppendLine(block.ToString());
            }
            retVal.AppendLine();

            return retVal.ToString();
        }
        /// <summary>
        /// Strings are appended unchanged, one per line.
        /// </summary>
        public static string ToTraceString(this List<String> strings)
        {
            StringBuilder retVal = new StringBuilder();
            retVal.AppendLine("Blocks:");
            foreach (var str in strings)
            {
                retVal.AppendLine(str);
            }
            retVal.AppendLine();

            return retVal.ToString();
        }
    }
}
