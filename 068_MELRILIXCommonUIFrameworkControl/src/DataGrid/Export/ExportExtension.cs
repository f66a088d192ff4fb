namespace MELRILIX.CommonUIFramework.Controls.DataGrid.Export
{
}
