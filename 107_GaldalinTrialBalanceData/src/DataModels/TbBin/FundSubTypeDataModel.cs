using System;



namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{

    /// <summary>
    /// Data Model for the FundSubType table
    /// </summary>
    public  class FundSubTypeDataModel
	{


		#region private variables
		/// <summary>
		/// Plain backing fields with no initializers, so a new instance holds 0 for the ids and
		/// Sequence, null for the strings, and DateTime.MinValue for both timestamps until set.
		/// </summary>
		private long _TrialBalanceIntId;
		private int _FundSubTypeIntId;
		private string _FundSubTypeIndex;
		private string _Description;
		/// <summary>
		/// Refers to a FundTypeIntId on a fund type record; nothing here checks that it exists or
		/// shares the same TrialBalanceIntId.
		/// </summary>
		private int _FundTypeIntId;
		/// <summary>
		/// The range bounds are strings, so any ordering between them is by text, not number: "9"
		/// sorts after "10".
		/// </summary>
		private string _FundRangeStart;
		private string _FundRangeEnd;
		/// <summary>
		/// Sequence has no range or uniqueness rule here, so two subtypes may share a value and
		/// their relative order is left to the caller.
		/// </summary>
		private int _Sequence;
		private DateTime _CreatedDtTm;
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
				// Setters store the value unchanged, with no validation, trimming or null check.
				_TrialBalanceIntId = value;
			}
		}
		/// <summary>Fund SubType ID.</summary>
		public int FundSubTypeIntId
		{
			get
			{
				return _FundSubTypeIntId;
			}
			set
			{
				_FundSubTypeIntId = value;
			}
		}
		/// <summary>Fund SubType Index.</summary>
		public string FundSubTypeIndex
		{
			get
			{
				return _FundSubTypeIndex;
			}
			set
			{
				_FundSubTypeIndex = value;
			}
		}
		/// <summary>FundSubType description.</summary>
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
		/// <summary>Id of the Fund Type for this SubType.</summary>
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
		/// <summary>Starting index for values ing the range.</summary>
		public string FundRangeStart
		{
			get
			{
				return _FundRangeStart;
			}
			set
			{
				_FundRangeStart = value;
			}
		}
		/// <summary>Ending index for values in the range.</summary>
		public string FundRangeEnd
		{
			get
			{
				return _FundRangeEnd;
			}
			set
			{
				_FundRangeEnd = value;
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
		public DateTime CreatedDtTm
		{
			get
			{
				return _CreatedDtTm;
			}
			set
			{
				_CreatedDtTm = value;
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
