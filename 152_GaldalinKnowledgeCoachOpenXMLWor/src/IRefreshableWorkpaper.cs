/*
 * Declares what a workpaper must support to mirror changes in its data: inserting, deleting,
 * refreshing or recreating paragraphs, tables, rows, cells, columns and pictures, plus refreshing
 * the whole workpaper. Callers open a refresh transaction with BeginRefreshTransaction and close
 * it with EndRefreshTransaction. RefreshCompleted marks the end of a redraw.
 */
using System;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataObjects;

namespace Galdalin.KnowledgeCoach.OpenXMLWordRenderer
{
    public interface IRefreshableWorkpaper : IWorkpaper
    {
        void RefreshWorkPaper();

        /// <summary>
        /// The table and row arguments place the changed cell within its workpaper table.
        /// </summary>
        void RefreshUpdatedCell(WorkpaperTable table, RowContainer row, CellData cellData);

        void RefreshDeletedRow(WorkpaperTable table, RowContainer row);

        void RefreshInsertedRow(WorkpaperTable table, RowContainer row);

        void DeleteParagraph(WorkpaperParagraph paragraph);

        void InsertParagraph(WorkpaperParagraph paragraph);
        /// <summary>
        /// 刷新workpaper的paragraph
        /// </summary>
        /// <param name="paragraph">刷新对应的Paragraph</param>
        void RefreshParagraph(WorkpaperParagraph paragraph);

        void InsertTable(WorkpaperTable table);

        /// <summary>
        /// Columns to remove are named by a list of cell id strings, not by position.
        /// </summary>
        void DeleteColumn(WorkpaperTable table, List<String> cellIds);

        void DeleteTable(WorkpaperTable table);

        void InsertPicture(WorkpaperPicture wpPicture);

        void DeletePicture(WorkpaperPicture wpPicture);

        void RecreateRow(WorkpaperTable table, RowContainer row);

        void RefreshTable(WorkpaperTable table);
        /// <summary>
        /// 通知Workpaper重绘的transcation完成
        /// </summary>
        void RefreshCompleted();

        /// <summary>
        /// Returns the number of rows of the given table as an int.
        /// </summary>
        int GetRowCount(WorkpaperTable table);

        void RecreateTable(WorkpaperTable table);
        /// <summary>
        /// 开始刷新一个transaction，在本transaction中可以直接遍历正文中的文本而不会导致集合修改异常。本transaction完成后应调用
        /// <see cref="EndRefreshTransaction"/>。
        /// </summary>
        void BeginRefreshTransaction();
        /// <summary>
        /// 结束当前的Refresh transaction。
        /// </summary>
        void EndRefreshTransaction();
    }
}
