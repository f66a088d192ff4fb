/*
 * Groups coordinates into blocks that run consecutively in both their own and their translated
 * numbering. It also maps one-based row and column indexes, and whole rectangles, from the old
 * layout to the new one, using the coordinate lists and boundary indexes read from
 * CustomizationLocations. Indexes past the last inside row or column are shifted by a fixed
 * offset, while inside ones are looked up and may yield null. TranslateRectangle builds on the
 * per-index translation, and BlockRectanglesInRectangle counts the row-block by column-block cells
 * a rectangle covers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.Reports.Engine.Excel.COM.Customizations;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Common
{
    public static class CoordinateHelper
    {
        /// <summary>
        /// Sorts by ExcelIndex and starts a new block whenever either the index or the translated
        /// index fails to rise by exactly one from the previous coordinate. For (1→3), (2→4),
        /// (4→5), the gap at 4 gives blocks 1..2 and 4..4. Duplicate indexes also split, and an
        /// empty list yields no blocks.
        /// </summary>
        public static List<CoordinateBlock> GetCoordinateBlocks(List<Coordinate> coordinates)
        {
            // Set when the current coordinate breaks the run, and reset once the finished run has
            // been flushed.
            bool coordinateRangeAddedToList = false;
            var coordinateBlocks = new List<CoordinateBlock>();
            var currentRange = new List<Coordinate>();
            Coordinate previousCoordinateInLoop = null;
            foreach (Coordinate coordinate in coordinates.OrderBy(c => c.ExcelIndex))
            {
                if (previousCoordinateInLoop == null)
                {
                    currentRange.Add(coordinate);
                    previousCoordinateInLoop = coordinate;
                }
                else
                {
                    if (previousCoordinateInLoop.ExcelIndex + 1 != coordinate.ExcelIndex)
                    {
                        coordinateRangeAddedToList = true;
                    }
                    if (previousCoordinateInLoop.TranslatedExcelIndex + 1 != coordinate.TranslatedExcelIndex)
                    {
                        coordinateRangeAddedToList = true;
                    }

                    previousCoordinateInLoop = coordinate;
                    if (!coordinateRangeAddedToList)
                    {
                        currentRange.Add(coordinate);
                    }
                    else
                    {
                        // Flushes the finished run and seeds the next run with the coordinate that
                        // broke it.
                        AddRangeToBlocks(currentRange, coordinateBlocks);
                        currentRange = new List<Coordinate>() {coordinate};
                        coordinateRangeAddedToList = false;
                    }
                }
            }
            // The last run is never flushed inside the loop, so it is added here.
            AddRangeToBlocks(currentRange, coordinateBlocks);
            return coordinateBlocks;
        }

        public static void AddRangeToBlocks(List<Coordinate> currentRange, List<CoordinateBlock> blocks)
        {
            CoordinateBlock block = RangeToBlock(currentRange);
            if (block != null)
            {
                blocks.Add(block);
            }
        }

        /// <summary>
        /// Takes the first and last entries as the block's ends. Skip(1) makes a single-entry range
        /// yield no end, so the start doubles as the end. An empty range returns null, which
        /// AddRangeToBlocks drops.
        /// </summary>
        public static CoordinateBlock RangeToBlock(List<Coordinate> currentRange)
        {
            Coordinate start = currentRange.FirstOrDefault();
            Coordinate end = currentRange.Skip(1).LastOrDefault();
            if (start != null)
            {
                if (end == null)
                {
                    end = start;
                }
                return new CoordinateBlock()
                {
                    Start = start,
                    End = end
                };
            }

            return null;
        }

        public static int? TranslateRowIndex(int oldIndex,
            CustomizationLocations locations,
            bool bottomRight = false)
        {
            return TranslateIndex(oldIndex, locations, false, bottomRight);
        }

        public static int? TranslateColumnIndex(int oldIndex,
            CustomizationLocations locations,
            bool bottomRight = false)
        {
            return TranslateIndex(oldIndex, locations, true, bottomRight);
        }

        /// <summary>
        /// oldIndex is one-based, being compared with ExcelIndex, and isColumn selects the column
        /// lists and indexes instead of the row ones.
        /// </summary>
        public static int? TranslateIndex(int oldIndex,
            CustomizationLocations locations,
            bool isColumn = false,
            bool bottomRight = false)
        {
            List<Coordinate> oldInsideCoordinates = isColumn
                ? locations.OldInsideAllColumns
                : locations.OldInsideAllRows;
            
            int oldInsideLast = isColumn
                ? locations.Indexes.OldInsideLastColumn
                : locations.Indexes.OldInsideLastRow;
            int oldOutsideStart = isColumn
                ? locations.Indexes.OldOutsideStartColumn
                : locations.Indexes.OldOutsideStartRow;
            int newOutsideStart = isColumn
                ? locations.Indexes.NewOutsideStartColumn
                : locations.Indexes.NewOutsideStartRow;

            // Past the inside area, old and new layouts differ by a fixed shift. With old outside
            // start 20 and new outside start 15, index 22 maps to 15 + 2 = 17.
            if (oldIndex > oldInsideLast)
            {
                int indexOffset = (oldIndex) - oldOutsideStart;
                return newOutsideStart + indexOffset;
            }

            // Inside the area each index needs its own coordinate. An index missing from the list
            // yields null, which callers must handle.
            Coordinate oldCoordinate = oldInsideCoordinates
                .FirstOrDefault(rc => rc.ExcelIndex == oldIndex);
            if (oldCoordinate != null)
            {
                return oldCoordinate.TranslatedExcelIndex;
            }
            return null;
        }

        /// <summary>
        /// Translates top and bottom as rows and left and right as columns. If row 4 has no mapping
        /// but row 5 maps to 3, the new top is 3. Returns null when any edge finds no translatable
        /// index before reaching the opposite edge.
        /// </summary>
        public static Rectangle TranslateRectangle(Rectangle rectangle, CustomizationLocations locations)
        {
            int currentTop = rectangle.Top;
            int? newTop = TranslateRowIndex(currentTop, locations);
            // Each pass steps inward before trying, so an edge tries up to the opposite edge itself.
            while (newTop == null && currentTop < rectangle.Bottom)
            {
                currentTop++;
                newTop = TranslateRowIndex(currentTop, locations);
            }

            int currentLeft = rectangle.Left;
            int? newLeft = TranslateColumnIndex(currentLeft, locations);
            while (newLeft == null && currentLeft < rectangle.Right)
            {
                currentLeft++;
                newLeft = TranslateColumnIndex(currentLeft, locations);
            }

            // Bottom and right search upward and leftward, mirroring top and left.
            int currentBottom = rectangle.Bottom;
            int? newBottom = TranslateRowIndex(currentBottom, locations);
            while (newBottom == null && currentBottom > rectangle.Top)
            {
                currentBottom--;
                newBottom = TranslateRowIndex(currentBottom, locations);
            }

            int currentRight = rectangle.Right;
            int? newRight = TranslateColumnIndex(currentRight, locations);
            while (newRight == null && currentRight > rectangle.Left)
            {
                currentRight--;
                newRight = TranslateColumnIndex(currentRight, locations);
            }

            if (newTop == null || newLeft == null || newBottom == null || newRight == null)
            {
                return null;
            }
            return new Rectangle(
                newTop.Value,
                newLeft.Value,
                newBottom.Value,
                newRight.Value
            );
        }

        /// <summary>
        /// Multiplies the number of distinct row blocks by the number of distinct column blocks the
        /// rectangle overlaps, so 2 row blocks and 3 column blocks give 6.
        /// </summary>
        public static int BlockRectanglesInRectangle(CustomizationLocations locations, Rectangle rectangle)
        {
            var blocks = CoordinateBlocks(locations, rectangle);
            return blocks.Item1.Count * blocks.Item2.Count;
        }

        private static Tuple<List<CoordinateBlock>, List<CoordinateBlock>> CoordinateBlocks(
            CustomizationLocations locations,
            Rectangle rectangle)
        {
            var rowBlocks = new List<CoordinateBlock>();
            var columnBlocks = new List<CoordinateBlock>();
            // Math.Max keeps an inverted rectangle from passing a negative count to
            // Enumerable.Range, which would throw. Such a rectangle touches no blocks and counts
            // 0.
            foreach (int row in Enumerable.Range(rectangle.Top, Math.Max(0, rectangle.Bottom - rectangle.Top + 1)))
            {
                foreach (CoordinateBlock block in locations.OldInsideRowBlocks)
                {
                    // CoordinateBlock does not override Equals, so Contains compares references,
                    // and a block is listed once however many of its rows fall inside.
                    if (row >= block.Start.ExcelIndex
                        && row <= block.End.ExcelIndex
                        && !rowBlocks.Contains(block))
                    {
                        rowBlocks.Add(block);
                    }
                }
            }
            foreach (int column in Enumerable.Range(rectangle.Left, Math.Max(0, rectangle.Right - rectangle.Left + 1)))
            {
                foreach (CoordinateBlock block in locations.OldInsideAllColumnBlocks)
                {
                    if (column >= block.Start.ExcelIndex
                        && column <= block.End.ExcelIndex
                        && !columnBlocks.Contains(block))
                    {
                        columnBlocks.Add(block);
                    }
                }
            }
            return new Tuple<List<CoordinateBlock>, List<CoordinateBlock>>(rowBlocks, columnBlocks);
        }
    }
}
