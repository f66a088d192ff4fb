namespace Galdalin.TorreZa.Compare
{
    /// <summary>
    /// Represents object creator
    /// </summary>
    public interface IObjectCreator
    {
        /// <summary>
        /// Creates the cell delta.
        /// </summary>
        /// <returns></returns>
        CellDelta CreateCellDelta();
        /// <summary>
        /// Creates the cell delta list.
        /// </summary>
        /// <returns></returns>
        CellDeltaList CreateCellDeltaList();
        /// <summary>
        /// Creates the row delta.
        /// </summary>
        /// <returns></returns>
        RowDelta CreateRowDelta();
        /// <summary>
        /// Creates the row delta list.
        /// </summary>
        /// <returns></returns>
        RowDeltaList CreateRowDeltaList();
        /// <summary>
        /// Creates the table delta.
        /// </summary>
        /// <returns></returns>
        TableDelta CreateTableDelta();
        /// <summary>
        /// Creates the table delta list.
        /// </summary>
        /// <returns></returns>
        TableDeltaList CreateTableDeltaList();
        /// <summary>
        /// Creates the column delta.
        /// </summary>
        /// <returns></returns>
        ColumnDelta CreateColumnDelta();
        /// <summary>
        /// Creates the column delta list.
        /// </summary>
        /// <returns></returns>
        ColumnDeltaList CreateColumnDeltaList();
        /// <summary>
        /// Creates the row identifier.
        /// </summary>
        /// <returns></returns>
        RowIdentifier CreateRowIdentifier();
    }
}
