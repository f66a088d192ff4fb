using System;
using System.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using Galdalin.DataGridControl;
using Xunit;

namespace Galdalin.DataGridControl.Tests
{
    public class GridUserControlTests
    {
        private static GridUserControl Grid()
        {
            DataTable table = new DataTable("Titles");
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Open", typeof(string));
            table.Columns.Add("Icon", typeof(byte[]));
            table.Rows.Add(1, "Audit", "...", null);
            table.Rows.Add(2, "Review", "...", null);
            DataSet data = new DataSet();
            data.Tables.Add(table);

            GridUserControl grid = new GridUserControl();
            grid.GridDataSet = data;
            grid.GridControlColumnList = new GridColumnList
            {
                new GridColumnParameters("Id", GridColumnType.Text, false, 3, "Id"),
                new GridColumnParameters("Name", GridColumnType.Text, true, 1, "Title name", 150),
                new GridColumnParameters("Open", GridColumnType.TextButton, true, 0, "Open"),
                new GridColumnParameters("Icon", GridColumnType.Image, true, -1, "Icon"),
            };
            return grid;
        }

        [Fact]
        public void PopulateGrid_BuildsTheListedColumns_AndBindsTheFirstTable()
        {
            GridUserControl grid = Grid();
            grid.PopulateGrid();

            Assert.Equal(4, grid.gridView1.Columns.Count);
            Assert.Same(grid.GridDataSet.Tables[0], ((DataView)grid.DataSource).Table);
            Assert.Equal(2, grid.gridView1.RowCount);

            GridColumn id = grid.gridView1.Columns["Id"], name = grid.gridView1.Columns["Name"];
            GridColumn open = grid.gridView1.Columns["Open"], icon = grid.gridView1.Columns["Icon"];
            Assert.False(id.Visible);
            Assert.Equal("Title name", name.Caption);
            Assert.Equal(150, name.Width);
            Assert.Equal(1, name.VisibleIndex);
            Assert.Equal(0, open.VisibleIndex);
            Assert.IsType<RepositoryItemButtonEdit>(open.ColumnEdit);
            Assert.IsType<RepositoryItemPictureEdit>(icon.ColumnEdit);
            Assert.Null(name.ColumnEdit);
            // A visible column with no index set (-1) stays visible.
            Assert.True(icon.Visible);
        }

        [Fact]
        public void ButtonClick_ReportsTheFocusedRowOnce_EvenAfterRepopulating()
        {
            GridUserControl grid = Grid();
            grid.PopulateGrid();
            grid.PopulateGrid();
            int calls = 0;
            DataRow clicked = null;
            grid.OnGridButtonClicked = row => { calls++; clicked = row; row["Name"] = "Changed"; };
            grid.gridView1.FocusedRowHandle = 1;

            RepositoryItemButtonEdit button = (RepositoryItemButtonEdit)grid.gridView1.Columns["Open"].ColumnEdit;
            button.RaiseButtonClick(grid, button.Buttons[0]);

            Assert.Equal(1, calls);
            Assert.Equal(2, clicked["Id"]);
            Assert.Equal("Changed", grid.GridDataSet.Tables[0].Rows[1]["Name"]);
        }

        [Fact]
        public void DeleteSelectedRow_DeletesTheFocusedRow_OrReturnsFalseWhenNoRowIsSelected()
        {
            GridUserControl grid = Grid();
            grid.PopulateGrid();

            grid.gridView1.FocusedRowHandle = 0;
            Assert.True(grid.DeleteSelectedRow());
            Assert.Equal(1, grid.gridView1.RowCount);
            Assert.Equal(2, grid.gridView1.GetDataRow(0)["Id"]);

            Assert.True(grid.DeleteSelectedRow());
            Assert.False(grid.DeleteSelectedRow());
            Assert.Equal(0, grid.gridView1.RowCount);
        }

        [Fact]
        public void DeleteSelectedRow_DeletesEverySelectedRow_WithMultiSelect()
        {
            GridUserControl grid = Grid();
            grid.GridDataSet.Tables[0].Rows.Add(3, "Compilation", "...", null);
            grid.PopulateGrid();
            grid.gridView1.OptionsSelection.MultiSelect = true;
            grid.gridView1.SelectRow(0);
            grid.gridView1.SelectRow(1);

            Assert.True(grid.DeleteSelectedRow());
            Assert.Equal(1, grid.gridView1.RowCount);
            Assert.Equal(3, grid.gridView1.GetDataRow(0)["Id"]);
        }

        [Fact]
        public void PopulateGrid_PassesSetupAndBindingErrorsToTheCaller()
        {
            GridUserControl noColumns = Grid();
            noColumns.GridControlColumnList = null;
            Assert.Throws<NullReferenceException>(() => noColumns.PopulateGrid());

            GridUserControl noTables = Grid();
            noTables.GridDataSet = new DataSet();
            Assert.Throws<IndexOutOfRangeException>(() => noTables.PopulateGrid());
        }
    }
}
