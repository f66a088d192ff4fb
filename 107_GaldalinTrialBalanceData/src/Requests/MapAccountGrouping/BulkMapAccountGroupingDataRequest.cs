/*
 * Gathers the inputs for mapping groupings in one bulk call: a numeric trial balance id, typed
 * identifiers for the trial balance, workpaper, binder and file room, a grouping list id, and a
 * list of UpdateInputMapGroupingDataModel entries. Every member is a plain settable property with
 * no validation, so the numeric ids read 0 and Models reads null until assigned.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.Requests.MapAccountGrouping
{
	using Galdalin.TrialBalance.Data.DataModels.TbBin;
	public class BulkMapAccountGroupingDataRequest
	{
		/// <summary>
		/// Kept alongside TrialBalanceGuid; nothing here checks that the two identify the same
		/// trial balance.
		/// </summary>
		private long _trialBalanceIntId;
		private TrialBalanceGuid _TrialBalanceGuid;
		private WorkpaperGuid _WorkpaperGuid;
		private BinderGuid _binderGuid;
		private FileRoomGuid _FileRoomGuid;
		private int _groupingListId;
		/// <summary>
		/// The list reference is stored as given, so later changes the caller makes to that list
		/// show through Models.
		/// </summary>
		private List<UpdateInputMapGroupingDataModel> _Models;

		public long TrialBalanceIntId
		{
			get
			{
				return this._trialBalanceIntId;
			}
			set
			{
				this._trialBalanceIntId = value;
			}
		}

		public TrialBalanceGuid TrialBalanceGuid
		{
			get
			{
				return this._TrialBalanceGuid;
			}
			set
			{
				this._TrialBalanceGuid = value;
			}
		}

		public WorkpaperGuid WorkpaperGuid
		{
			get
			{
				return this._WorkpaperGuid;
			}
			set
			{
				this._WorkpaperGuid = value;
			}
		}

		public BinderGuid BinderGuid
		{
			get
			{
				return this._binderGuid;
			}
			set
			{
				this._binderGuid = value;
			}
		}

		public FileRoomGuid FileRoomGuid
		{
			get
			{
				return this._FileRoomGuid;
			}
			set
			{
				this._FileRoomGuid = value;
			}
		}

		public int GroupingListId
		{
			get
			{
				return this._groupingListId;
			}
			set
			{
				this._groupingListId = value;
			}
		}

		public List<UpdateInputMapGroupingDataModel> Models
		{
			get
			{
				return this._Models;
			}
			set
			{
				this._Models = value;
			}
		}
	}
}
