/*
 * ReportIndexes records where the inside (original) area of a new and an old report region ends,
 * and derives from those bounds an outside area for user content that starts one row or column
 * past them. The six stored values are plain settable properties. Every calculated property
 * recomputes from them on each read, so changing a stored bound moves every outside index at once
 * with no refresh step. The outside area spans a fixed number of rows and columns.
 */
using System;
using Galdalin.CommonLibrary;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
	namespace Common
	{
		/// <summary>
		/// All fields are ints or nullable ints, so an instance can be serialized whole together
		/// with its calculated values' inputs.
		/// </summary>
		[Serializable]
		public class ReportIndexes
		{
			int _hiddenNewInsideLastColumn;
			/// <summary>
			/// Nullable start rows stay null until a caller sets them; no calculation here reads
			/// them, and ToString is their only use in this class.
			/// </summary>
			int? _hiddenNewStartRow;
			int _hiddenNewInsideLastRow;

			int _hiddenOldInsideLastColumn;
			int? _hiddenOldStartRow;
			int _hiddenOldInsideLastRow;

			/// <summary>
			/// Added to an outside start index to get its outside last index, so they fix the
			/// outside area's size whatever the inside bounds are.
			/// </summary>
			public const int MaximumOutsideUserRows = 100;
			public const int MaximumOutsideUserColumns = 50;

			public int NewInsideLastColumn { [ExceptionTrace(DontPropogate = true)] get { return _hiddenNewInsideLastColumn; } [ExceptionTrace(DontPropogate = true)] set { _hiddenNewInsideLastColumn = value; } }
			public int? NewStartRow { [ExceptionTrace(DontPropogate = true)] get { return _hiddenNewStartRow; } [ExceptionTrace(DontPropogate = true)] set { _hiddenNewStartRow = value; } }
			public int NewInsideLastRow { [ExceptionTrace(DontPropogate = true)] get { return _hiddenNewInsideLastRow; } [ExceptionTrace(DontPropogate = true)] set { _hiddenNewInsideLastRow = value; } }

			public int OldInsideLastColumn { [ExceptionTrace(DontPropogate = true)] get { return _hiddenOldInsideLastColumn; } [ExceptionTrace(DontPropogate = true)] set { _hiddenOldInsideLastColumn = value; } }
			public int? OldStartRow { [ExceptionTrace(DontPropogate = true)] get { return _hiddenOldStartRow; } [ExceptionTrace(DontPropogate = true)] set { _hiddenOldStartRow = value; } }
			public int OldInsideLastRow { [ExceptionTrace(DontPropogate = true)] get { return _hiddenOldInsideLastRow; } [ExceptionTrace(DontPropogate = true)] set { _hiddenOldInsideLastRow = value; } }

			#region Calculated properties.
			// Calculated new properties.
			public int NewOutsideStartColumn
			{
				[FunctionTrace]
				get { return NewInsideLastColumn + 1; }
			}
			/// <summary>
			/// For example, NewInsideLastColumn 10 gives NewOutsideStartColumn 11 and
			/// NewOutsideLastColumn 61.
			/// </summary>
			public int NewOutsideLastColumn
			{
				[FunctionTrace]
				get { return NewOutsideStartColumn + MaximumOutsideUserColumns; }
			}
			public int OldOutsideStartColumn
			{
				[FunctionTrace]
				get { return OldInsideLastColumn + 1; }
			}
			public int OldOutsideLastColumn
			{
				[FunctionTrace]
				get { return OldOutsideStartColumn + MaximumOutsideUserColumns; }
			}
			/// <summary>
			/// The start column cancels out, so this always equals MaximumOutsideUserColumns; for
			/// example 61 - 11 = 50.
			/// </summary>
			public int OldOutsideColumnCount
			{
				[FunctionTrace]
				get { return OldOutsideLastColumn - OldOutsideStartColumn; }
			}

			/// <summary>
			/// Must always add at least 1 in order to get to the
			/// correct cell so that the data does not end on the same region as the originally formatted
			/// data.
			/// </summary>
			public int NewOutsideStartRow
			{
				[FunctionTrace]
				get { return NewInsideLastRow + 1; }
			}

			/// <summary>
			/// For example, OldInsideLastRow 20 gives OldOutsideStartRow 21 and OldOutsideLastRow
			/// 121.
			/// </summary>
			public int OldOutsideLastRow
			{
				[FunctionTrace]
				get { return OldOutsideStartRow + MaximumOutsideUserRows; }
			}

			public int OldOutsideStartRow
			{
				[FunctionTrace]
				get { return OldInsideLastRow + 1; }
			}

			/// <summary>
			/// Like the column count, this always equals MaximumOutsideUserRows, for example 121 -
			/// 21 = 100.
			/// </summary>
			public int OldOutsideRowCount
			{
				[FunctionTrace]
				get { return OldOutsideLastRow - OldOutsideStartRow; }
			}
			#endregion

			/// <summary>
			/// Builds a multi-line dump that opens with a newline and puts ", " after every value;
			/// a null start row formats as an empty string.
			/// </summary>
			[ExceptionTrace]
			public override string ToString()
			{
				return Environment.NewLine +
					"NewInsideLastColumn: " + string.Format("{0}, ", NewInsideLastColumn) +
					"NewStartRow: " + string.Format("{0}, ", NewStartRow) +
					"NewInsideLastRow: " + string.Format("{0}, ", NewInsideLastRow) + Environment.NewLine +
					"NewOutsideStartColumn: " + string.Format("{0}, ", NewOutsideStartColumn) +
					"NewOutsideStartRow: " + string.Format("{0}, ", NewOutsideStartRow) + Environment.NewLine +
					"OldInsideLastColumn: " + string.Format("{0}, ", OldInsideLastColumn) +
					"OldStartRow: " + string.Format("{0}, ", OldStartRow) +
					"OldInsideLastRow: " + string.Format("{0}, ", OldInsideLastRow) + Environment.NewLine +
					"OldOutsideStartColumn: " + string.Format("{0}, ", OldOutsideStartColumn) +
					"OldOutsideLastColumn: " + string.Format("{0}, ", OldOutsideLastColumn) +
					"OldOutsideColumnCount: " + string.Format("{0}, ", OldOutsideColumnCount) + Environment.NewLine +
					"OldOutsideStartRow: " + string.Format("{0}, ", OldOutsideStartRow) +
					"OldOutsideLastRow: " + string.Format("{0}, ", OldOutsideLastRow) +
					"OldOutsideRowCount: " + string.Format("{0}, ", OldOutsideRowCount) + Environment.NewLine;
			}
		}
	}
}
