using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace DevExpress.XtraGrid3.Tests
{
    public class GridViewTests
    {
        /// <summary>
        /// Out-of-range values are clamped. For example, FixedLineWidth 0 becomes 1 and 20 becomes
        /// 12, RowSeparatorHeight 150 becomes 100, and IndicatorWidth 3 becomes -1 while 4 is kept.
        /// </summary>
        [Theory]
        [InlineData("FixedLineWidth", 0, 1)]
        [InlineData("FixedLineWidth", 20, 12)]
        [InlineData("IndicatorWidth", 3, -1)]
        [InlineData("IndicatorWidth", 4, 4)]
        [InlineData("RowSeparatorHeight", -5, 0)]
        [InlineData("RowSeparatorHeight", 150, 100)]
        [InlineData("GroupRowHeight", 250, 100)]
        [InlineData("RowHeight", -7, -1)]
        [InlineData("ColumnPanelRowHeight", -3, -1)]
        [InlineData("PreviewLineCount", 0, -1)]
        public void SizeSetters_ClampToTheirRange(string property, int value, int expected)
        {
            var view = new GridView();
            PropertyInfo p = typeof(GridView).GetProperty(property);
            p.SetValue(view, value);
            Assert.Equal(expected, p.GetValue(view));
        }

        /// <summary>
        /// CreateFilterRowInfo is private. It turns a value typed in the auto filter row into a
        /// column filter.
        /// </summary>
        private static ColumnFilterInfo AutoFilter(GridView view, GridColumn column, object value)
        {
            MethodInfo m = typeof(GridView).GetMethod("CreateFilterRowInfo", BindingFlags.NonPublic | BindingFlags.Instance);
            return (ColumnFilterInfo)m.Invoke(view, new[] { column, value });
        }

        private static GridColumn Column(GridView view, string name, Type type)
        {
            var column = view.Columns.AddField(name);
            column.Caption = name;
            column.ColumnType = type;
            return column;
        }

        [Fact]
        public void AutoFilter_TextIsAPrefixMatch_AndEmptyMeansNoFilter()
        {
            var view = new GridView();
            var name = Column(view, "Name", typeof(string));

            ColumnFilterInfo info = AutoFilter(view, name, "Sm");
            // Text becomes a prefix match: "Sm" filters as Like 'Sm%' and displays as ~ 'Sm'.
            Assert.Equal("[Name] Like 'Sm%'", info.FilterString);
            Assert.Equal("[Name] ~ 'Sm'", info.DisplayText);
            Assert.Equal(ColumnFilterType.AutoFilter, info.Type);

            // Empty and null both return the shared ColumnFilterInfo.Empty instance, not a new
            // empty filter.
            Assert.Same(ColumnFilterInfo.Empty, AutoFilter(view, name, ""));
            Assert.Same(ColumnFilterInfo.Empty, AutoFilter(view, name, null));
        }

        [Fact]
        public void AutoFilter_CheckColumnsCompareEqual_UnlessFilteredByDisplayText()
        {
            var view = new GridView();
            var done = Column(view, "Done", typeof(bool));
            done.ColumnEdit = new RepositoryItemCheckEdit();

            // A check-edit column filters on equality with the boolean. In DisplayText mode it
            // falls back to the text prefix match.
            Assert.Equal("[Done] = True", AutoFilter(view, done, true).FilterString);

            done.OptionsFilter.FilterMode = ColumnFilterMode.DisplayText;
            Assert.Equal("[Done] Like 'True%'", AutoFilter(view, done, true).FilterString);
        }

        [Fact]
        public void ValidatingFocusedRow_HandlerVerdictRejectsTheRowWithItsText()
        {
            var view = new GridView();
            view.FocusedRowHandle = 2;
            view.ValidateRow += (s, e) => { e.Valid = false; e.ErrorText = "Year is required"; };
            var support = (IDataControllerValidationSupport)view;

            // A false verdict surfaces as a WarningException carrying the handler's ErrorText.
            // Only the focused row handle (2) is validated.
            var ex = Assert.Throws<WarningException>(() => support.OnValidatingCurrentRow(new ValidateControllerRowEventArgs(2, null)));
            Assert.Equal("Year is required", ex.Message);
            support.OnValidatingCurrentRow(new ValidateControllerRowEventArgs(5, null));   // not the focused row: not validated
        }

        [Fact]
        public void RowStyle_HandlersChangeACopy_NotTheSharedAppearance()
        {
            var view = new GridView();
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Rows.Add("a");
            var grid = new GridControl { MainView = view };
            grid.DataSource = table;
            view.RowStyle += (s, e) => e.Appearance.BackColor = System.Drawing.Color.Ivory;

            MethodInfo raise = typeof(GridView).GetMethod("RaiseGetRowStyle", BindingFlags.NonPublic | BindingFlags.Instance);
            var shared = new DevExpress.Utils.AppearanceObject();
            // RaiseGetRowStyle returns the appearance the RowStyle handlers changed. The shared
            // appearance passed in keeps Color.Empty.
            var styled = (DevExpress.Utils.AppearanceObject)raise.Invoke(view, new object[] { 0, shared });

            Assert.Equal(System.Drawing.Color.Ivory, styled.BackColor);
            Assert.Equal(System.Drawing.Color.Empty, shared.BackColor);
            Assert.Equal("a", view.GetDataRow(0)["Name"]);
        }
            public class Subsidiary { public string Abbreviation { get; set; } public int Sequence { get; set; } }

        [Fact]
        public void AListSource_KeepsItsRows_AsTheConsolidateDialogLooksThemUp()
        {
            // The consolidate dialog binds a BindingList of its subsidiaries and reads them back by row handle.
            var first = new Subsidiary { Abbreviation = "A", Sequence = 1 };
            var second = new Subsidiary { Abbreviation = "B", Sequence = 2 };
            var view = new GridView();
            using (var grid = new GridControl { MainView = view })
            {
                grid.DataSource = new BindingList<Subsidiary> { first, second };
                // GetRowHandle maps list index 1 to its row handle. GetRow and GetFocusedRow hand
                // back the same bound objects, not copies.
                view.FocusedRowHandle = view.GetRowHandle(1);

                Assert.Equal(2, view.RowCount);
                Assert.Same(first, view.GetRow(0));
                Assert.Same(second, view.GetFocusedRow());
                // Columns are made from the bound type's properties, so Abbreviation is column 0.
                Assert.Equal("Abbreviation", view.Columns[0].FieldName);
            }
        }
    }
}
