using System;



namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{

    /// <summary>
    /// Data Model for the FundType table
    /// </summary>
    public  class FundTypeDataModel
	{


		#region private variables
		/// <summary>
		/// The same fields as the subtype model, except the range uses FundChar names and the
		/// created stamp is named CreateDtTm, not CreatedDtTm, so mapping code must use each name
		/// as it stands.
		/// </summary>
		private long _TrialBalanceIntId;
		private int _FundTypeIntId;
		private string _FundTypeIndex;
		private string _Description;
		/// <summary>
		/// Start and end are independent strings; nothing here keeps start at or below end or
		/// requires either to be set.
		/// </summary>
		private string _FundCharIdRangeStart;
		private string _FundCharIdRangeEnd;
		private int _Sequence;
		private DateTime _CreateDtTm;
		private DateTime _LastUpdatedDtTm;
		#endregion


		#region public variables
		/// <summary>The Trial Balance ID.</summary>
		public long TrialBalanceIntId
		{
			get
			{
				return _TrialBalanceIntId;
			}
			set
			{
				// Setters only assign, so null, empty or out-of-order values pass through as
				// given.
				_TrialBalanceIntId = value;
			}
		}
		/// <summary>Fund Type ID number.</summary>
		public int FundTypeIntId
		{
			get
			{
				return _FundTypeIntId;
			}
			set
			{
				_FundTypeIntId = value;
			}
		}
		/// <summary>Fund Type Index</summary>
		public string FundTypeIndex
		{
			get
			{
				return _FundTypeIndex;
			}
			set
			{
				_FundTypeIndex = value;
			}
		}
		/// <summary>Fund Type description.</summary>
		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				_Description = value;
			}
		}
		/// <summary>Starting index for values ing the range.</summary>
		public string FundCharIdRangeStart
		{
			get
			{
				return _FundCharIdRangeStart;
			}
			set
			{
				_FundCharIdRangeStart = value;
			}
		}
		/// <summary>Ending index for the character range.</summary>
		public string FundCharIdRangeEnd
		{
			get
			{
				return _FundCharIdRangeEnd;
			}
			set
			{
				_FundCharIdRangeEnd = value;
			}
		}
		/// <summary>Used for sorting this type when ouputting.</summary>
		public int Sequence
		{
			get
			{
				return _Sequence;
			}
			set
			{
				_Sequence = value;
			}
		}
		/// <summary>Record creation date/time</summary>
		public DateTime CreateDtTm
		{
			get
			{
				return _CreateDtTm;
			}
			set
			{
				_CreateDtTm = value;
			}
		}
		/// <summary>Record last updated date/time</summary>
		public DateTime LastUpdatedDtTm
		{
			get
			{
				return _LastUpdatedDtTm;
			}
			set
			{
				_LastUpdatedDtTm = value;
			}
		}
		#endregion

	}

}
