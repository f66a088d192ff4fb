/*
 * Holds the identifiers of a selected table, row and cell as plain strings, along with one
 * CellData reference, and writes the cell, row and table identifiers to the trace log.
 * Construction and Reset both set every string to empty and the CellData to null.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;

namespace Galdalin.KnowledgeCoach.Word
{
    public class ElementSelection
    {
        public ElementSelection()
        {
            // Calling Reset here means a new instance starts with empty identifiers rather than
            // null strings.
            Reset();
        }
        #region -  Properties  -
        public CellData VolatileCellData { get; set; }

        public string TableID { get; set; }

        public string RowID { get; set; }

        public string CellID { get; set; }

        public string TableBookMarkID { get; set; }

        public string RowBookMarkID { get; set; }


        #endregion

        #region -  Methods  -

        public void Reset()
        {
            TableBookMarkID = string.Empty;
            TableID = string.Empty;
            RowID = string.Empty;
            RowBookMarkID = string.Empty;
            CellID = string.Empty;
            VolatileCellData = null;
        }

        public void LogTrace()
        {
            try
            {
                var traceMessage = new System.Text.StringBuilder();
                traceMessage.AppendLine("Cell ID : " + CellID);
                traceMessage.AppendLine("Row ID : " + RowID);
                traceMessage.AppendLine("Table ID: " + TableID);
                GaldalinTrace.WriteLine(traceMessage.ToString());
            }
            catch (System.Exception exception)
            {
                // A failure while building or writing the message goes to the exception trace
                // instead of reaching the caller.
                GaldalinTrace.WriteException(exception);
            }

        }

        #endregion
    }
}
