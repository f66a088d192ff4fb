/*
 * Edits the fund mask of a trial balance: a checkbox says whether account numbers carry a fund
 * segment, and two up-downs give that segment's length and start position. RefreshControl loads
 * the stored mask from the DataHelper of the parent FundsSetupView. Each Validated handler writes
 * the current state back through UpdateMask. Clearing the checkbox disables both up-downs and
 * resets them to 1. A length change caps the start position so that the segment ends at position
 * 64 or before.
 */
using System;

using Galdalin.TrialBalance.UI.Helpers;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.UserControls
{
	public partial class FundsMaskControl
	{
		#region Members Variables
		DataHelper _dataHelper;
		#endregion

		#region Constructors
		public FundsMaskControl()
		{
			//This call is required by the designer.
			InitializeComponent();
		}
		#endregion

		#region Member Functions

		/// <summary>
		/// The up-downs stay disabled unless the control is enabled and the checkbox is checked.
		/// </summary>
		public void EnableDisable(bool enabled)
		{
			_hasSegmentCheckBox.Enabled = enabled;
			_fundSegmentLengthUpDown.Enabled = enabled && _hasSegmentCheckBox.Checked;
			_fundSegmentPositionUpDown.Enabled = enabled && _hasSegmentCheckBox.Checked;
		}

		public void RefreshControl()
		{
			try
			{
				// If the parent is not a FundsSetupView, the cast yields null and the access
				// throws; the empty catch then stops the load at that step.
				_dataHelper = (ParentForm as FundsSetupView).DataHelper;

				_fundSegmentLengthUpDown.Value = _dataHelper.FundMask.iLength;
				_fundSegmentPositionUpDown.Value = _dataHelper.FundMask.iStartPosition;
				_hasSegmentCheckBox.Checked = !_dataHelper.FundMask.bNotUsed;

				if (!_hasSegmentCheckBox.Checked)
				{
					_fundSegmentLengthUpDown.Enabled = false;
					_fundSegmentPositionUpDown.Enabled = false;
					_fundSegmentLengthUpDown.Value = 1;
					_fundSegmentPositionUpDown.Value = 1;
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion


		#region Event Handlers
		private void FundSegmentLength_ValueChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			int length = (int) _fundSegmentLengthUpDown.Value;
			int startPosition = (int) _fundSegmentPositionUpDown.Value;
			// For example, a length of 5 gives a maximum of 64 - 5 + 1 = 60, so a segment starting
			// at 60 covers positions 60 to 64.
			_fundSegmentPositionUpDown.Maximum = 64 - length + 1;

			if (startPosition > 64 - length + 1)
			{
				_fundSegmentPositionUpDown.Value = 64 - length + 1;
			}
		}
		private void FundSegmentLength_Validated(System.Object eventSender, System.EventArgs eventArgs)
		{
			ChangeFundMaskSetUp();
		}

		private void FundSegmentStartPosition_Validated(System.Object eventSender, System.EventArgs eventArgs)
		{
			ChangeFundMaskSetUp();
		}

		private void HasSegment_CheckChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (_hasSegmentCheckBox.Checked)
			{
				_fundSegmentLengthUpDown.Enabled = true;
				_fundSegmentPositionUpDown.Enabled = true;
			}
			else
			{
				_fundSegmentLengthUpDown.Enabled = false;
				_fundSegmentPositionUpDown.Enabled = false;
				_fundSegmentLengthUpDown.Value = 1;
				_fundSegmentPositionUpDown.Value = 1;
			}
		}
		private void HasSegment_Validated(System.Object eventSender, System.EventArgs eventArgs)
		{
			ChangeFundMaskSetUp();
		}
		#endregion

		#region Other Functions
		private void ChangeFundMaskSetUp()
		{
			_dataHelper = (ParentForm as FundsSetupView).DataHelper;
			long tempIntId = _dataHelper.TrialBalanceIntId;
			int fundLength = (int) _fundSegmentLengthUpDown.Value;
			int fundStart = (int) _fundSegmentPositionUpDown.Value;
			// UpdateMask takes the not-used flag as a character: 'T' when the checkbox is cleared,
			// otherwise 'F'.
			char fundNotUsed = 'F';

			if (!_hasSegmentCheckBox.Checked)
			{
				fundNotUsed = 'T';
			}

			// The values are saved as shown, so after the checkbox is cleared the stored length
			// and start are both 1.
			_dataHelper.UpdateMask(tempIntId, "Fund", "Fund Segment", fundStart, fundLength, fundNotUsed);
		}
		#endregion
		#region Clean Up
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

	}
}
