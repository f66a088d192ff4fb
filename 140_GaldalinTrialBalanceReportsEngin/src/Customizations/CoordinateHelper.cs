using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.Reports.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Customizations
{
    [DebugLog]
    public static class CoordinateHelper
    {
        /// <summary>
        ///     Gets the coordinate blocks.
        /// </summary>
        /// <param name="coordinates">The coordinates.</param>
        /// <returns></returns>
        public static List<CoordinateBlock> GetCoordinateBlocks(List<Coordinate> coordinates)
        {
            // Sorts by old index, then starts a new block whenever either the old or the
            // translated index breaks its +1 step. Example: (3→10),(4→11),(5→15) gives blocks 3..4
            // and 5..5. Empty input gives an empty list.
            var blockFound = false;
            var blocks = new List<CoordinateBlock>();
            var currentRange = new List<Coordinate>();
            Coordinate lastCoordinate = null;
            foreach (var coordinate in coordinates.OrderBy(c => c.ExcelIndex))
            {
                if (lastCoordinate == null)
                {
                    currentRange.Add(coordinate);
                    lastCoordinate = coordinate;
                    continue;
                }

                // Duplicate old indexes also break the step, so each duplicate starts its own
                // block.
                if (lastCoordinate.ExcelIndex + 1 != coordinate.ExcelIndex)
                    blockFound = true;

                if (lastCoordinate.TranslatedIndex + 1 != coordinate.TranslatedIndex)
                    blockFound = true;

                // Updated before the branch so the next comparison is against this coordinate
                // whether it joins the block or starts a new one.
                lastCoordinate = coordinate;

                if (!blockFound)
                {
                    currentRange.Add(coordinate);
                    continue;
                }

                AddRangeToBlocks(currentRange, blocks);

                currentRange = new List<Coordinate> { coordinate };

                blockFound = false;
            }

            // Flushes the final run; an empty run adds nothing.
            AddRangeToBlocks(currentRange, blocks);

            return blocks;
        }

        /// <summary>
        ///     Adds the range to blocks.
        /// </summary>
        /// <param name="currentRange">The current range.</param>
        /// <param name="blocks">The blocks.</param>
        public static void AddRangeToBlocks(List<Coordinate> currentRange, List<CoordinateBlock> blocks)
        {
            // Skips a null block, which only an empty range produces.
            var rangeBlock = RangeToBlock(currentRange);
            if (rangeBlock != null)
                blocks.Add(rangeBlock);
        }

        /// <summary>
        ///     Ranges to block.
        /// </summary>
        /// <param name="currentRange">The current range.</param>
        /// <returns></returns>
        public static CoordinateBlock RangeToBlock(List<Coordinate> currentRange)
        {
            // Skip(1) keeps a one-element range from reading its only item as End; End is then set
            // to Start below.
            var start = currentRange.FirstOrDefault();
            var end = currentRange.Skip(1).LastOrDefault();

            if (start == null)
                return null;

            if (end == null)
                end = start;

            return new CoordinateBlock
            {
                Start = start,
                End = end
            };
        }

        /// <summary>
        ///     Translates the index of the row.
        /// </summary>
        /// <param name="oldIndex">Index of the old.</param>
        /// <param name="locations">The locations.</param>
        /// <param name="bottomRight">if set to <c>true</c> [bottom right].</param>
        /// <returns></returns>
        public static int? TranslateRowIndex(int oldIndex, CustomizationLocations locations, bool bottomRight = false)
        {
            return TranslateIndex(oldIndex, locations, false, bottomRight);
        }


        /// <summary>
        ///     Translates the index of the column.
        /// </summary>
        /// <param name="oldIndex">Index of the old.</param>
        /// <param name="locations">The locations.</param>
        /// <param name="bottomRight">if set to <c>true</c> [bottom right].</param>
        /// <returns></returns>
        public static int? TranslateColumnIndex(int oldIndex, CustomizationLocations locations, bool bottomRight = false)
        {
            return TranslateIndex(oldIndex, locations, true, bottomRight);
        }

        /// <summary>
        ///     Translates the index.
        /// </summary>
        /// <param name="oldIndex">Index of the old.</param>
        /// <param name="locations">The locations.</param>
        /// <param name="isColumn">if set to <c>true</c> [is column].</param>
        /// <param name="bottomRight">if set to <c>true</c> [bottom right].</param>
        /// <returns></returns>
        public static int? TranslateIndex(int oldIndex, CustomizationLocations locations, bool isColumn = false,
            bool bottomRight = false)
        {
            var insideCoords = isColumn ? locations.OldInsideAllColumns : locations.OldInsideAllRows;

            var outsideLastIndex = isColumn
                ? locations.Indexes.OldInsideLastColumn
                : locations.Indexes.OldInsideLastRow;
            var oldOutsideStart = isColumn
                ? locations.Indexes.OldOutsideStartColumn
                : locations.Indexes.OldOutsideStartRow;
            var newOutsideStart = isColumn
                ? locations.Indexes.NewOutsideStartColumn
                : locations.Indexes.NewOutsideStartRow;

            //For outside block
            if (oldIndex > outsideLastIndex)
            {
                var oldDifference = oldIndex - oldOutsideStart;

                return newOutsideStart + oldDifference;
            }

            //Inside block            
            var coord = insideCoords.FirstOrDefault(rc => rc.ExcelIndex == oldIndex);

            if (coord != null)
                return coord.TranslatedIndex;

            return null;
        }

        /// <summary>
        ///     Translates the rectangle.
        /// </summary>
        /// <param name="rectangle">The rectangle.</param>
        /// <param name="locations">The locations.</param>
        /// <returns></returns>
        public static Rectangle TranslateRectangle(Rectangle rectangle, CustomizationLocations locations)
        {
            // Each edge moves inward until it finds a mapped index. The loop steps and then tests
            // the index, so the opposite edge itself is the last index tried.
            var top = rectangle.Top;
            var t = TranslateRowIndex(top, locations);

            // Stops at the opposite edge; if no index in between maps, the edge stays null and the
            // method returns null.
            while (!t.HasValue && top < rectangle.Bottom)
            {
                top += 1;
                t = TranslateRowIndex(top, locations);
            }

            var left = rectangle.Left;
            var l = TranslateColumnIndex(left, locations);

            while (!l.HasValue && left < rectangle.Right)
            {
                left += 1;
                l = TranslateColumnIndex(left, locations);
            }

            var bottom = rectangle.Bottom;
            var b = TranslateRowIndex(bottom, locations);

            while (!b.HasValue && bottom > rectangle.Top)
            {
                bottom -= 1;
                b = TranslateRowIndex(bottom, locations);
            }

            var right = rectangle.Right;
            var r = TranslateColumnIndex(right, locations);

            while (!r.HasValue && right > rectangle.Left)
            {
                right -= 1;
                r = TranslateColumnIndex(right, locations);
            }

            if (!t.HasValue || !l.HasValue || !b.HasValue || !r.HasValue)
                return null;
            // Passed in the order top, left, bottom, right.
            return new Rectangle(t.Value, l.Value, b.Value, r.Value);
        }

        /// <summary>
        ///     Gets the Cell rectangles(row blocks x column blocks).
        /// </summary>
        /// <param name="locations">The locations.</param>
        /// <param name="rectangle">The rectangle.</param>
        /// <returns></returns>
        public static int BlockRectanglesInRectangle(CustomizationLocations locations, Rectangle rectangle)
        {
            // Counts row blocks times column blocks touched by the old-layout range. Example: 2
            // row blocks and 3 column blocks give 6.
            var values = CoordinateBlocks(locations, rectangle);
            return values.Item1.Count * values.Item2.Count;
        }

        /// <summary>
        ///     Gets the coordinate blocks.
        /// </summary>
        /// <param name="locations">The locations.</param>
        /// <param name="rectangle">The rectangle.</param>
        /// <returns></returns>
        private static Tuple<List<CoordinateBlock>, List<CoordinateBlock>> CoordinateBlocks(CustomizationLocations locations,
            Rectangle rectangle)
        {
            var rows = new List<CoordinateBlock>();
            var columns = new List<CoordinateBlock>();

            //Find Rows
            foreach (var index in Enumerable.Range(rectangle.Top, Math.Max(0, rectangle.Bottom - rectangle.Top + 1)))
            {
                // Blocks are listed in the order the scan first meets them; Contains checks by
                // reference, so each block instance is listed once.
                foreach (var block in locations.OldInsideRowBlocks)
                {
                    if ((index >= block.Start.ExcelIndex) &&
                        (index <= block.End.ExcelIndex) &&
                        (!rows.Contains(block)))
                        rows.Add(block);
                }
            }

            //Find Columns
            foreach (var index in Enumerable.Range(rectangle.Left, Math.Max(0, rectangle.Right - rectangle.Left + 1)))
            {
                // Columns use the OldInsideAllColumnBlocks list, while rows use
                // OldInsideRowBlocks.
                foreach (var block in locations.OldInsideAllColumnBlocks)
                {
                    if ((index >= block.Start.ExcelIndex) &&
                        (index <= block.End.ExcelIndex) &&
                        (!columns.Contains(block)))
                        columns.Add(block);
                }
            }

            return new Tuple<List<CoordinateBlock>, List<CoordinateBlock>>(rows, columns);
        }
    }
}
