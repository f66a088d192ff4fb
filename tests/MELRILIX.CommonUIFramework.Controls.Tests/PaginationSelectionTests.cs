using System.Collections.Generic;
using MELRILIX.CommonUIFramework.Controls.PaginationControl;
using Xunit;

namespace MELRILIX.CommonUIFramework.Controls.Tests
{
    // The paged include/exclude grid keeps, across pages, which rows are included and which excluded.
    public class PaginationSelectionTests
    {
        /// <summary>
        /// Minimal data source whose only setting is the identifier passed in.
        /// </summary>
        private class Row : GaldalinPaginationExtendedDataSource
        {
            public Row(object id)
            {
                Identifier = id;
            }
        }

        [Fact]
        public void IncludingThenExcludingMovesTheRowBetweenTheLists()
        {
            Row first = new Row(1);
            Row second = new Row(2) { Include = true };
            GaldalinPaginationExtendedModel model = new GaldalinPaginationExtendedModel(new List<GaldalinPaginationExtendedDataSource> { first, second });
            Assert.Equal(new[] { second }, model.GetIncludedDataSourceItems());

            first.Include = true;
            // Each property change is followed by its event call, as the grid would raise it; the
            // expected order shows included rows are appended in the order they were included.
            first.OnIsIncludedChanged(new GaldalinPaginationExtendedEventArgs(first));
            Assert.Equal(new[] { second, first }, model.GetIncludedDataSourceItems());

            // Excluding an included row clears Include and moves it from the included list to the
            // excluded one.
            first.Exclude = true;
            first.OnIsExcludedChanged(new GaldalinPaginationExtendedEventArgs(first));
            Assert.False(first.Include);
            Assert.Equal(new[] { second }, model.GetIncludedDataSourceItems());
            Assert.Equal(new[] { first }, model.GetExcludedDataSourceItems());
        }

        private static void Include(Row row)
        {
            row.Include = true;
            row.OnIsIncludedChanged(new GaldalinPaginationExtendedEventArgs(row));
        }

        [Fact]
        public void ANewSourceIsTrackedInPlaceOfTheOldOne()
        {
            Row old = new Row(1);
            GaldalinPaginationExtendedModel model = new GaldalinPaginationExtendedModel(new List<GaldalinPaginationExtendedDataSource> { old });
            Row fresh = new Row(2);
            // After the source is replaced, events from rows of the old source are ignored, so
            // including old below changes nothing.
            model.SetDataItemsSource(new List<GaldalinPaginationExtendedDataSource> { fresh });

            Include(fresh);
            Include(old);
            Assert.Equal(new[] { fresh }, model.GetIncludedDataSourceItems());

            Row third = new Row(3);
            // Assigning ListAllDataItems directly also replaces the tracked source and empties the
            // included list, even though fresh was included before.
            model.ListAllDataItems = new List<GaldalinPaginationExtendedDataSource> { third };
            Include(fresh);
            Assert.Empty(model.GetIncludedDataSourceItems());
        }

        [Fact]
        public void ADisposedModelIgnoresLaterIncludes()
        {
            Row row = new Row(1);
            GaldalinPaginationExtendedModel model = new GaldalinPaginationExtendedModel(new List<GaldalinPaginationExtendedDataSource> { row });
            // After Dispose the included list reads as null, not as an empty list.
            model.Dispose();

            Include(row);
            Assert.Null(model.GetIncludedDataSourceItems());
        }

        [Fact]
        public void UnincludingARowThatMeetsTheCriteriaKeepsItAssigned()
        {
            // Assigned follows from the properties alone: a row that meets the criteria stays
            // assigned when un-included, while one without them does not.
            Row row = new Row(1) { MeetCriteria = true, Include = true };

            row.Include = false;
            Assert.True(row.Assigned);

            Row other = new Row(2) { Include = true };
            other.Include = false;
            Assert.False(other.Assigned);
        }
    }
}
