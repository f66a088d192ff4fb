/*
 * Extends RowIdentifier to find and cache the data-layer row and Word row it identifies.
 * SetWorkpaperRowObject looks up the data-layer row either by GUID or by ID and row type. WordRow
 * maps that row to a Word row the first time it is read. Both catch and trace exceptions, so a
 * failed lookup leaves the cached field null instead of throwing.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Compare;
using Galdalin.TorreZa.DataAccess;

namespace Galdalin.TorreZa.Word.BusinessLogic
{

    /// <summary>
    /// Description of CustomizedRowIdentifier.
    /// </summary>
    internal class CustomizedRowIdentifier : RowIdentifier
    {
        #region Feild
        private WorkpaperRow m_objWorkPaperRow;
        private Row m_objWordRow;
        #endregion

        #region Properties
        public Galdalin.TorreZa.DataAccess.WorkpaperRow WorkPaperRow
        {
            get { return this.m_objWorkPaperRow; }
            set { this.m_objWorkPaperRow = value; }
        }

        public Microsoft.Office.Interop.Word.Row WordRow
        {
            get 
            {
                try
                {
                    if (this.m_objWordRow == null)
                    {
                        // A null result is cached as null, so later reads retry the lookup until a
                        // row is found or one is assigned.
                        this.m_objWordRow = DataAccessToWord.GetWordRow(this.WorkPaperRow);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                }

                return this.m_objWordRow;
            }
            set { this.m_objWordRow = value; }
        }
        #endregion

        #region Methods

        public void SetWorkpaperRowObject(System.Guid objTableGUID, WorkpaperDataAccess objWpDataAccess, bool bIsGUIDBased)
        {
            try
            {
                // Does nothing once a row is cached, so a new table GUID or data access object has
                // no effect after the first successful lookup.
                if (this.m_objWorkPaperRow == null)
                {
                    // The GUID lookup needs bIsGUIDBased and a non-blank GUID; otherwise the
                    // lookup falls back to ID and RowType.
                    if ((bIsGUIDBased) && (this.GUID.Trim() != string.Empty))
                        this.m_objWorkPaperRow = objWpDataAccess.GetRowByGUID(objTableGUID, this.GUID);
                    else
                        this.m_objWorkPaperRow = objWpDataAccess.GetRowByIDAndType(objTableGUID, this.ID, this.RowType);
                }
               }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

            }

        }
        #endregion
    }
}
