/*
 * Holds the IDs that locate a selected table cell: the table, row and cell IDs, the table and row
 * bookmark names, and the cell data loaded for them. Reset returns every ID to an empty string and
 * the data to null. The constructor calls Reset, so no string property starts as null.
 */
using System;
using System.Text;
using Galdalin.KnowledgeCoach.DataObjects;

namespace Galdalin.KnowledgeCoach.Word {
    public class ElementSelection {

        public ElementSelection() {
            Reset();
        }

        public CellData VolatileCellData { get; set; }

        public string TableID {
            get;
            set;
        }

        public string RowID {
            get;
            set;
        }

        public string CellID {
            get;
            set;
        }

        public string TableBookMarkID {
            get;
            set;
        }

        public string RowBookMarkID {
            get;
            set;
        }

        public void Reset() {

            TableBookMarkID = string.Empty; 
            TableID = string.Empty; 
            RowID = string.Empty; 
            RowBookMarkID = string.Empty;
            CellID = string.Empty; 
            VolatileCellData = null;

        }

        /// <summary>
        /// Only the three IDs are written, not the bookmarks or the cell data; a tracing failure is
        /// itself traced and swallowed.
        /// </summary>
        public void LogTrace() {
            try {
                StringBuilder strCell = new StringBuilder();

                strCell.AppendLine(string.Concat("Cell ID : ", CellID));
                strCell.AppendLine(string.Concat("Row ID : ", RowID));
                strCell.AppendLine(string.Concat("Table ID: ", TableID));
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine(strCell.ToString());

            } catch (Exception ex) {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }

        }
    }
}
