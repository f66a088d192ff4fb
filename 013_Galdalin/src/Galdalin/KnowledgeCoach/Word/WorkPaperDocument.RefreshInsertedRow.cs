using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Word
{
    public sealed partial class WorkPaperDocument
    {
        /// <summary>The document the workpaper elements work in (IWorkpaperUI's member): this document itself.</summary>
        Microsoft.Office.Tools.Word.DocumentBase Galdalin.KnowledgeCoach.Word.BusinessLogic.IWorkpaperUI.WorkPaperDocument
        {
            get { return this; }
        }

        /// <summary>
        /// Inserts a row into the Word table (IRefreshableWorkpaper's member, declared nowhere in the tree): the
        /// counterpart of RefreshDeletedRow, with the same checks, lock and status-bar messages.
        /// </summary>
        public void RefreshInsertedRow(WorkpaperTable table, RowContainer row)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            try
            {
                Document.Application.StatusBar = ResourceHelper.GetString("Msg_StartRefreshTableNoitification");
                lock (m_LockObjectForProtection)
                {
                    Document.Application.StatusBar = ResourceHelper.GetString("Msg_RefreshTableNoitification");
                    TableList[table].AddRow(row, table);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                Document.Application.StatusBar = ResourceHelper.GetString("Msg_EndRefreshTableNoitification");
            }
        }
    }
}
