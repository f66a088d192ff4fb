/*
 * TransferRange pairs the Excel source range of the current line with the destination range it is
 * copied to.
 */
using System;
using Galdalin.CommonLibrary;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{ 
	namespace Common
	{
		// Contains the current line to transfer.
		public class TransferRange
		{
			/// <summary>
			/// Both ranges are held only by reference and start out null until a caller assigns
			/// them.
			/// </summary>
			Microsoft.Office.Interop.Excel.Range _hiddenFrom; // From this range.
			Microsoft.Office.Interop.Excel.Range _hiddenTo;   // To this range.

			public Microsoft.Office.Interop.Excel.Range From { [ExceptionTrace(DontPropogate = true)] get { return _hiddenFrom; } [ExceptionTrace(DontPropogate = true)] set { _hiddenFrom = value; } }

			public Microsoft.Office.Interop.Excel.Range To { [ExceptionTrace(DontPropogate = true)] get { return _hiddenTo; } [ExceptionTrace(DontPropogate = true)] set { _hiddenTo = value; } }
		}
	}
}
