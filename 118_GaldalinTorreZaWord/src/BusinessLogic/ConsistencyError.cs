/*
 * Describes one mismatch between a Word table row and its data-layer table row, with Specifier
 * saying which side holds the unmatched row. HeadingText builds a status line from Specifier,
 * IsResolved and ColumnErrorSpecifier. Comment builds display text cell by cell, and CopyData
 * snapshots non-empty cell contents into ArchiveData. For document rows, both methods read each
 * cell by copying its range to the Windows clipboard, reading it back as RTF and then clearing it,
 * so whatever the clipboard held before is lost. Once IsResolved is set, Comment stops rebuilding
 * and returns the list it last built.
 */
using System;
using System.Collections;
using Microsoft.Office.Interop.Word;
using Galdalin.TorreZa.DataAccess;

namespace Galdalin.TorreZa.Word.BusinessLogic
{

    /// <summary>
    /// A consistency error between a document table and its DAL table.
    /// </summary>
    public class ConsistencyError
    {
        #region Variable
        /// <summary>
        /// Filled and reused by Comment; stays null if Comment is first called after IsResolved is
        /// already true.
        /// </summary>
        private ArrayList m_CommentList;
        #endregion

        /// <summary>
        /// Each instance starts with a fresh random Guid as ID, which callers may overwrite through
        /// the setter.
        /// </summary>
        public ConsistencyError()
        {
            this.ID = System.Guid.NewGuid();
        }

        #region Properties

        /// <summary>
        /// Gets the heading text describing the error.
        /// </summary>
        public string HeadingText
        {
            get
            {
                string strHeading = null;

                if (!this.IsResolved)
                {
                    // When Specifier is neither DalRow nor DocumentRow, strHeading stays null, and
                    // only the resolution suffix below, if any, ends up in the result.
                    if (this.Specifier == ConsistencyErrorSpecifier.DalRow)
                        strHeading = "Consistency error in DAL Table {" + this.DALTable.TableGuid.ToString() +
                                     "}. Row " + this.DALRow.GUID + " is missing in Document Table. ";
                    else if (this.Specifier == ConsistencyErrorSpecifier.DocumentRow)
                        strHeading = "Consistency error in Document Table {" + this.DALTable.TableGuid.ToString() +
                                     "}. Selected Row is missing in DAL. ";
                }
                else
                {
                    if (this.Specifier == ConsistencyErrorSpecifier.DalRow)
                        strHeading = "There was consistency error in DAL Table {" + this.DALTable.TableGuid.ToString() + "}. ";
                    else if (this.Specifier == ConsistencyErrorSpecifier.DocumentRow)
                        strHeading = "There was Consistency Error in Document Table {" + this.DALTable.TableGuid.ToString() + "}. ";
                }

                // The resolved/unresolved suffix is added only for the Default column specifier.
                // For example, an unresolved DalRow error with Default gives "Consistency error in
                // DAL Table {guid}. Row X is missing in Document Table. Error is not Resolved."
                if (this.ColumnErrorSpecifier == ConsistencyErrorSpecifier.Default)
                {
                    if (this.IsResolved)
                        strHeading += "Error is Resolved.";
                    else
                        strHeading += "Error is not Resolved.";
                }

                return strHeading;
            }
        }

        public System.Guid ID { get; set; }

        public Microsoft.Office.Interop.Word.Row DocumentRow { get; set; }

        public WorkpaperRow DALRow { get; set; }

        public Microsoft.Office.Interop.Word.Table DocumentTable { get; set; }

        public WorkpaperTable DALTable { get; set; }

        public ConsistencyErrorSpecifier ColumnErrorSpecifier { get; set; }

        public ConsistencyErrorSpecifier Specifier { get; set; }

        public bool IsResolved { get; set; }

        public ArrayList ArchiveData { get; set; }

        public int DocumentRowIndex { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Builds the comment text showing the content of each cell of the row in error.
        /// </summary>
        public ArrayList Comment()
        {
            // A resolved error keeps showing the content captured before resolution, or null if
            // Comment never ran.
            if (this.IsResolved)
                return this.m_CommentList;

            // The same list instance is cleared and refilled, so a list returned by an earlier
            // call changes under its holder.
            if (this.m_CommentList == null)
                this.m_CommentList = new ArrayList();
            else
                this.m_CommentList.Clear();

            // One-based counter used for the labels and for spotting the last cell.
            int intCellNumber = 1;

            if (this.Specifier == ConsistencyErrorSpecifier.DocumentRow)
            {
                foreach (Cell objWordCell in this.DocumentRow.Cells)
                {
                    // Each cell adds a label, a separator, its content and then a spacer unless it
                    // is last. Two cells give "Cell 1", dashes, content1, "\n\n", "Cell 2",
                    // dashes, content2.
                    this.m_CommentList.Add("Cell " + intCellNumber.ToString() + "\n\n");
                    this.m_CommentList.Add("------------------------------------------------\n\n");

                    if (objWordCell.Range != null)
                    {
                        // Range.Copy places the cell on the clipboard; GetText with the Rtf format
                        // returns it as RTF markup, keeping its formatting.
                        objWordCell.Range.Copy();
                        this.m_CommentList.Add(System.Windows.Forms.Clipboard.GetText(System.Windows.Forms.TextDataFormat.Rtf));
                        System.Windows.Forms.Clipboard.Clear();
                    }

                    // Because the counter is compared with Cells.Count, no spacer is added after
                    // the final cell.
                    if (intCellNumber < this.DocumentRow.Cells.Count)
                        this.m_CommentList.Add("\n\n");

                    intCellNumber++;
                }
            }
            else if (this.Specifier == ConsistencyErrorSpecifier.DalRow)
            {
                foreach (WorkpaperCell objDALCell in this.DALRow.Cells)
                {
                    this.m_CommentList.Add("Cell " + intCellNumber.ToString() + "\n\n");
                    this.m_CommentList.Add("------------------------------------------------\n\n");

                    // Only values whose runtime type is exactly string are shown; other values
                    // leave that cell with a label and separator but no content.
                    if (objDALCell.Value != null && objDALCell.Value.GetType() == typeof(string))
                        this.m_CommentList.Add(objDALCell.Value.ToString());

                    if (intCellNumber < this.DALRow.Cells.Count)
                        this.m_CommentList.Add("\n\n");

                    intCellNumber++;
                }
            }

            return this.m_CommentList;
        }

        /// <summary>
        /// Archives the content of the row in error.
        /// </summary>
        public void CopyData()
        {
            if (this.ArchiveData == null)
                this.ArchiveData = new ArrayList();

            // Previous archive contents are discarded, so each call holds only the latest
            // snapshot.
            if (this.ArchiveData.Count > 0)
                this.ArchiveData.Clear();

            if (this.Specifier == ConsistencyErrorSpecifier.DocumentRow)
            {
                foreach (Cell objWordCell in this.DocumentRow.Cells)
                {
                    // Cells with empty text add nothing, so archive positions need not match cell
                    // numbers.
                    if (objWordCell.Range != null && objWordCell.Range.Text != string.Empty)
                    {
                        objWordCell.Range.Copy();
                        this.ArchiveData.Add(System.Windows.Forms.Clipboard.GetText(System.Windows.Forms.TextDataFormat.Rtf));
                        System.Windows.Forms.Clipboard.Clear();
                    }
                }
            }
            else if (this.Specifier == ConsistencyErrorSpecifier.DalRow)
            {
                foreach (WorkpaperCell objDALCell in this.DALRow.Cells)
                {
                    // Unlike Comment, any non-null value is archived through ToString, skipping
                    // only those whose text is empty.
                    if (objDALCell.Value != null && objDALCell.Value.ToString() != string.Empty)
                        this.ArchiveData.Add(objDALCell.Value.ToString());
                }
            }
        }

        /// <summary>
        /// Clears the archived data.
        /// </summary>
        public void ClearArchive()
        {
            // The list itself is kept, only emptied, so later CopyData calls reuse it.
            if (this.ArchiveData != null && this.ArchiveData.Count > 0)
                this.ArchiveData.Clear();
        }
        #endregion
    }
}
