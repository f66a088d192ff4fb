using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galdalin.TrialBalance.Reports.Engine.Excel.COM.Common;
using Galdalin.TrialBalance.Reports.Engine.Excel.COM.Customizations;
using Xunit;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Tests
{
    public class CustomizationLocationsTests
    {
        // A report instance as the engine writes it: header rows, then the body's columns and rows, each with its tag.
        private static ReportCounts Instance(string[] headerRows, string[] columns, string[] bodyRows)
        {
            Func<string, string[], XElement> list = (name, tags) =>
                new XElement(name + "s", tags.Select(t => new XElement(name, new XAttribute("tag", t))));
            return new ReportCounts(new XElement("instanceXML",
                new XElement("layout",
                    new XElement("reportHeader", list("row", headerRows)),
                    new XElement("reportBody", list("column", columns), list("row", bodyRows)))));
        }

        [Fact]
        public void RefreshedReportMapsTheUsersOldRowsAndColumnsToTheirNewPlaces()
        {
            // Old report: rows A,B,C under the T_First header row (sheet rows 3-5), columns c1,c2@,c3 (sheet columns 5-7).
            // The refreshed report inserts row X and reorders/drops columns.
            var oldCounts = Instance(new[] { "H1", "T_First" }, new[] { "c1", "c2@", "c3" }, new[] { "A", "B", "C" });
            var newCounts = Instance(new[] { "H1", "T_First" }, new[] { "c2@", "c1", "c4" }, new[] { "A", "X", "C", "B" });
            var locations = new CustomizationLocations();

            locations.Setup(null, null, oldCounts, newCounts);

            Assert.Equal(2, oldCounts.HeaderRows);
            Assert.Equal(6, CoordinateHelper.TranslateRowIndex(4, locations));      // B: old row 4 -> new row 6
            Assert.Equal(9, CoordinateHelper.TranslateRowIndex(8, locations));      // user row under the report shifts by one
            Assert.Equal(5, CoordinateHelper.TranslateColumnIndex(6, locations));   // c2@ moved left
            Assert.Null(CoordinateHelper.TranslateColumnIndex(7, locations));       // c3 is gone from the new report
            Assert.Equal(new[] { "c2@" }, locations.OldInsideEditableValueColumns.Select(c => c.Tag));
        }

        [Fact]
        public void RectangleEdgesMoveInwardUpToTheOppositeEdge()
        {
            // Only B (old row 4) and c2 (old column 6) remain; the new report has them at row 3, column 5.
            var oldCounts = Instance(new[] { "H1", "T_First" }, new[] { "c1", "c2", "c3" }, new[] { "A", "B", "C" });
            var newCounts = Instance(new[] { "H1", "T_First" }, new[] { "c2" }, new[] { "B" });
            var locations = new CustomizationLocations();
            locations.Setup(null, null, oldCounts, newCounts);

            // Top and left reach their opposite edge; then bottom and right reach theirs.
            foreach (var old in new[] { new Rectangle(3, 5, 4, 6), new Rectangle(4, 6, 5, 7) })
            {
                var moved = CoordinateHelper.TranslateRectangle(old, locations);

                Assert.NotNull(moved);
                Assert.Equal(new[] { 3, 5, 3, 5 }, new[] { moved.Top, moved.Left, moved.Bottom, moved.Right });
            }
        }

        [Fact]
        public void DuplicateColumnTagInTheNewReportIsRejected()
        {
            var oldCounts = Instance(new[] { "T_First" }, new[] { "c1" }, new[] { "A" });
            var newCounts = Instance(new[] { "T_First" }, new[] { "c1", "c1" }, new[] { "A" });

            Assert.Throws<Exception>(() => new CustomizationLocations().Setup(null, null, oldCounts, newCounts));
        }

        [Fact]
        public void CoordinateBlocksBreakWhereEitherTheOldOrTheNewIndexSkips()
        {
            var coordinates = new List<Coordinate>
            {
                new Coordinate { ExcelIndex = 5, TranslatedExcelIndex = 9 },
                new Coordinate { ExcelIndex = 3, TranslatedExcelIndex = 7 },
                new Coordinate { ExcelIndex = 4, TranslatedExcelIndex = 8 },
                new Coordinate { ExcelIndex = 6, TranslatedExcelIndex = 11 },
                new Coordinate { ExcelIndex = 8, TranslatedExcelIndex = 12 },
            };

            var blocks = CoordinateHelper.GetCoordinateBlocks(coordinates);

            Assert.Equal(new[] { 3, 1, 1 }, blocks.Select(b => b.Length));
            Assert.Equal(3, blocks[0].Start.ExcelIndex);
            Assert.Empty(CoordinateHelper.GetCoordinateBlocks(new List<Coordinate>()));
        }
    }
}
