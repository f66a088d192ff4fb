/*
 * Synchronises two DataViews by walking both in parallel, merge-style, and comparing the current
 * rows' identifiers. Algorithm does not change either view itself: it raises add, update or delete
 * events, and subscribed handlers must apply the changes. Constructor flags decide which kinds of
 * event are raised at all. In one-way mode, rows found only in the second view are deleted rather
 * than copied to the first. When a handler changes the second view's row count, Execute moves its
 * index to stay on the right row. The small argument classes carry the rows and the target view to
 * the handlers.
 */
using System;
using System.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

namespace Galdalin.CommonLibrary.Infrastructure.Sync
{
    public class Algorithm
    {
        /// <summary>
        /// Its DetermineMatch sign steers the walk: negative adds the first row to the second view,
        /// positive handles the second row alone, zero treats the two rows as the same item.
        /// </summary>
        readonly IIdentifierPattern _identifierPattern;
        readonly IComparisonPattern _comparisonPattern;
        /// <summary>
        /// When the add, update or delete flag is false, that event is never raised, so the views
        /// keep their counts and no index adjustment happens.
        /// </summary>
        readonly bool _addRows;
        readonly bool _updateRows;
        readonly bool _deleteRows;
        readonly bool _oneWayFirstToSecond;

        /// <summary>
        /// Handlers must make the change on args.View; a null handler means the step is silently
        /// skipped.
        /// </summary>
        public EventHandler<AddRowToViewEventArgs> OnAddRow;
        public EventHandler<UpdateRowInViewEventArgs> OnUpdateRow;
        public EventHandler<DeleteRowFromViewEventArgs> OnDeleteRow;

        public Algorithm(IIdentifierPattern identifierPattern, IComparisonPattern comparisonPattern, bool addRows, bool updateRows, bool deleteRows, bool oneWayFirstToSecond = false)
        {
            _identifierPattern = identifierPattern;
            _comparisonPattern = comparisonPattern;
            _addRows = addRows;
            _updateRows = updateRows;
            _deleteRows = deleteRows;
            _oneWayFirstToSecond = oneWayFirstToSecond;
        }

        /// <summary>
        /// 比较两个视图表格，然后进行同步. <br/>
        /// 效果：<br/>
        /// 1. 假定表格[主]所有行排列有序. <br/>
        /// 2. 新增表格[从]中没有的主行。<br/>
        /// 3. 修改表格[从]中已有的主行。<br/>
        /// 4. 表格[从]中多出来的行：双向时新增到表格[主]，单向时删除。
        /// </summary>
        /// <param name="viewFirst">主，不能有重号的同类行</param>
        /// <param name="viewSecond">从，受影响。表格相同的入口目录，主从关系才对</param>
        public void Execute(DataView viewFirst, DataView viewSecond)
        {
            /* 算法：
                while ( 表格[主] || 表格[从] 非空) {
                    if ( 行[主]键 <小于> 行[从]键 ) {
                        新增 行[主];     // 忽略 行[从]
                    }
                    else if ( 行[主]键 <大于> 行[从]键 ) {
                        新增 行[从]；   // 忽略 行[主]
                    }
                    else {
                        修改 行[从]；   // 忽略 行[主] 和 行[从]
                    }
                }
             */
            int countFirst = viewFirst.Count;
            // The counts are read here; countSecond is read again below when a handler adds rows to
            // or deletes rows from the second view. Other changes while Execute runs leave the
            // indexes wrong.
            int countSecond = viewSecond.Count;
            // index1 walks viewFirst and index2 walks viewSecond; each loop pass advances at least
            // one of them.
            int index1 = 0, index2 = 0;

            while (index1 < countFirst || index2 < countSecond)
            {
                if (index1 < countFirst && index2 < countSecond)
                {
                    // Both views must be sorted in the order this comparison assumes, or rows that
                    // match will be added again instead of being updated.
                    int identify = _identifierPattern.DetermineMatch(viewFirst[index1].Row, viewSecond[index2].Row);
                    if (identify < 0)
                    {
                        int countBefore = viewSecond.Count;
                        AddRow(viewFirst[index1], viewSecond);
                        // The inserted row is assumed to sit at index2, before the row just
                        // compared. For example, with index2 = 1 and the count going from 3 to 4,
                        // index2 becomes 2 and points again at that row.
                        if (viewSecond.Count > countBefore)
                        {
                            countSecond = viewSecond.Count;
                            index2++;
                        }

                        index1++;
                    }
                    else if (identify > 0)
                    {
                        if (!_oneWayFirstToSecond)
                        {
                            AddRow(viewSecond[index2], viewFirst);
                        }
                        else
                        {
                            // Only second-view-only rows are deleted, and only in one-way mode
                            // with deleting enabled.
                            int countBefore = viewSecond.Count;
                            DeleteRow(viewSecond[index2], viewSecond);
                            if (viewSecond.Count < countBefore)
                            {
                                countSecond = viewSecond.Count;
                                // A removal shifts later rows down one place, so this cancels the
                                // index2++ below. For example, after deleting at index 2, the next
                                // row now at index 2 is examined.
                                index2--;
                            }
                        }

                        index2++;
                    }
                    else
                    {
                        // Runs only when both rows have the same identifier and decides which copy
                        // is newer.
                        int compare = _comparisonPattern.DetermineWinner(viewFirst[index1].Row, viewSecond[index2].Row);
                        // compare > 0, 选 first
                        // compare < 0, 选 second
                        // compara = 0, ignored
                        if (compare > 0)
                        {
                            // The old value is the row in the target view and the new value is the
                            // winning row from the other view.
                            UpdateRow(viewSecond[index2], viewFirst[index1], viewSecond);
                        }
                        else if (compare < 0)
                        {
                            // In one-way mode viewFirst is never modified, so a tie won by the
                            // second row is dropped.
                            if (!_oneWayFirstToSecond)
                            {
                                UpdateRow(viewFirst[index1], viewSecond[index2], viewFirst);
                            }
                        }

                        index1++;
                        index2++;
                    }
                }
                else if (index1 < countFirst)
                {
                    // viewSecond is exhausted, so every remaining first row is offered as an add;
                    // countSecond is not refreshed here.
                    AddRow(viewFirst[index1], viewSecond);

                    index1++;
                }
                else
                {
                    // viewFirst is exhausted; the remaining second rows are copied back or
                    // deleted, as in the positive-match branch.
                    if (!_oneWayFirstToSecond)
                    {
                        AddRow(viewSecond[index2], viewFirst);
                    }
                    else
                    {
                        int countBefore = viewSecond.Count;
                        DeleteRow(viewSecond[index2], viewSecond);
                        if (viewSecond.Count < countBefore)
                        {
                            countSecond = viewSecond.Count;
                            index2--;
                        }
                    }

                    index2++;
                }
            }
        }

        void AddRow(DataRowView rowView, DataView view)
        {
            if (!_addRows)
                return;

            var eh = new AddRowToViewEventArgs { RowView = rowView, View = view };

            OnAddRow?.Invoke(this, eh);
        }

        void UpdateRow(DataRowView rowViewOld, DataRowView rowViewNew, DataView view)
        {
            if (!_updateRows)
                return;

            var eh = new UpdateRowInViewEventArgs
            {
                OldRowView = rowViewOld,
                NewRowView = rowViewNew,
                View = view
            };

            OnUpdateRow?.Invoke(this, eh);
        }

        void DeleteRow(DataRowView rowView, DataView view)
        {
            if (!_deleteRows)
                return;

            var eh = new DeleteRowFromViewEventArgs
            {
                RowView = rowView,
                View = view
            };

            OnDeleteRow?.Invoke(this, eh);
        }
    }

    /// <summary>
    /// Carries the row to remove and the view it should be removed from.
    /// </summary>
    public class DeleteRowFromViewEventArgs
    {
        public DataRowView RowView { get; set; }
        public DataView View { get; set; }
    }

    /// <summary>
    /// Carries the row to copy and the view that should receive it.
    /// </summary>
    public class AddRowToViewEventArgs
    {
        public DataRowView RowView { get; set; }
        public DataView View { get; set; }
    }

    /// <summary>
    /// Orders the two rows by the source flag, so RowSource is always the row selected as the
    /// source.
    /// </summary>
    public class RowChangeEventArgs : EventArgs
    {
        public System.Data.DataRow RowSource { get; set; }
        public System.Data.DataRow RowDestination { get; set; }
        public bool Source { get; set; }

        public RowChangeEventArgs(System.Data.DataRow rowSource, System.Data.DataRow rowDestination,
            bool source)
        {
            // For example, with source false, RowSource becomes rowDestination and RowDestination
            // becomes rowSource.
            this.RowSource = source ? rowSource : rowDestination;
            this.RowDestination = source ? rowDestination : rowSource;
            this.Source = source;
        }
    }
}
