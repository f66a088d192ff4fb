using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Infrastructure.Guids;
using System;

namespace Galdalin.Engagement.API.Binder
{
	/// <summary>
	/// Plain request carrier with no validation: every field is stored as given, so checks on
	/// names, dates and periods must happen wherever the request is consumed.
	/// </summary>
	public class BinderAddRequestDto
	{
		private BinderGuid binderGuid;

		private string binderName;

		private FileRoomGuid fileRoomId;

		private ClientGuid clientId;

		/// <summary>
		/// Uses the same FileRoomGuid type as FileRoomId, so the compiler cannot catch the two
		/// being swapped; assign them by name.
		/// </summary>
		private FileRoomGuid centralFileRoomId;

		private string binderIndex;

		private string description;

		/// <summary>
		/// Kept as a raw short rather than an enum, so any value in the short range is accepted
		/// here.
		/// </summary>
		private short binderType;

		/// <summary>
		/// Nullable, so an absent due date arrives as null rather than DateTime.MinValue; readers
		/// must handle null.
		/// </summary>
		private DateTime? dueDate;

		private string chargeCode;

		private StaffGuid leadPartner;

		private DateTime? yearEndDate;

		/// <summary>
		/// Defaults to the enum's zero value when unset, whether or not that value is a named
		/// member of PeriodSequence.
		/// </summary>
		private PeriodSequence periodSequenceTypeId;

		/// <summary>
		/// A plain int that defaults to zero when never set, so zero cannot be told apart from "not
		/// supplied".
		/// </summary>
		private int periodNumber;

		/// <summary>
		/// Nothing here requires BeginningDate to fall before EndingDate, or either date to be
		/// present.
		/// </summary>
		private DateTime? beginningDate;

		private DateTime? endingDate;

		/// <summary>
		/// Gets or sets to BinderGuid
		/// </summary>
		public BinderGuid BinderGuid
		{
			get
			{
				return this.binderGuid;
			}
			set
			{
				this.binderGuid = value;
			}
		}

		/// <summary>
		/// Gets or sets to BinderName
		/// </summary>
		public string BinderName
		{
			get
			{
				return this.binderName;
			}
			set
			{
				this.binderName = value;
			}
		}

		/// <summary>
		/// Gets or sets to FileRoomId
		/// </summary>
		public FileRoomGuid FileRoomId
		{
			get
			{
				return this.fileRoomId;
			}
			set
			{
				this.fileRoomId = value;
			}
		}

		/// <summary>
		/// Gets or sets to ClientId
		/// </summary>
		public ClientGuid ClientId
		{
			get
			{
				return this.clientId;
			}
			set
			{
				this.clientId = value;
			}
		}

		/// <summary>
		/// Gets or sets to CentralFileRoomId
		/// </summary>
		public FileRoomGuid CentralFileRoomId
		{
			get
			{
				return this.centralFileRoomId;
			}
			set
			{
				this.centralFileRoomId = value;
			}
		}

		/// <summary>
		/// Gets or sets to BinderIndex
		/// </summary>
		public string BinderIndex
		{
			get
			{
				return this.binderIndex;
			}
			set
			{
				this.binderIndex = value;
			}
		}

		/// <summary>
		/// Gets or sets to Description
		/// </summary>
		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				this.description = value;
			}
		}

		/// <summary>
		/// Gets or sets to BinderType
		/// </summary>
		public short BinderType
		{
			get
			{
				return this.binderType;
			}
			set
			{
				this.binderType = value;
			}
		}

		/// <summary>
		/// Gets or sets to DueDate
		/// </summary>
		public DateTime? DueDate
		{
			get
			{
				return this.dueDate;
			}
			set
			{
				this.dueDate = value;
			}
		}

		/// <summary>
		/// Gets or sets to ChargeCode
		/// </summary>
		public string ChargeCode
		{
			get
			{
				return this.chargeCode;
			}
			set
			{
				this.chargeCode = value;
			}
		}

		/// <summary>
		/// Gets or sets to LeadPartner
		/// </summary>
		public StaffGuid LeadPartner
		{
			get
			{
				return this.leadPartner;
			}
			set
			{
				this.leadPartner = value;
			}
		}

		/// <summary>
		/// Gets or sets to YearEndDate
		/// </summary>
		public DateTime? YearEndDate
		{
			get
			{
				return this.yearEndDate;
			}
			set
			{
				this.yearEndDate = value;
			}
		}

		/// <summary>
		/// Gets or sets to PeriodSequenceTypeId
		/// </summary>
		public PeriodSequence PeriodSequenceTypeId
		{
			get
			{
				return this.periodSequenceTypeId;
			}
			set
			{
				this.periodSequenceTypeId = value;
			}
		}

		/// <summary>
		/// Gets or sets to PeriodNumber
		/// </summary>
		public int PeriodNumber
		{
			get
			{
				return this.periodNumber;
			}
			set
			{
				this.periodNumber = value;
			}
		}

		/// <summary>
		/// Gets or sets to BeginningDate
		/// </summary>
		public DateTime? BeginningDate
		{
			get
			{
				return this.beginningDate;
			}
			set
			{
				this.beginningDate = value;
			}
		}

		/// <summary>
		/// Gets or sets to EndingDate
		/// </summary>
		public DateTime? EndingDate
		{
			get
			{
				return this.endingDate;
			}
			set
			{
				this.endingDate = value;
			}
		}
	}
}
