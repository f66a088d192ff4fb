using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Entities;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.BL.Tax;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using BinderGuid = Galdalin.TrialBalance.Infrastructure.BinderGuid;
using Microsoft.VisualBasic;


namespace Galdalin.TrialBalance.BL.Models
{
	public class AccountGroupingsModel
	{
		private readonly AOPTX _aoptx;
		private readonly TBQuickLinkUpdate _tbQuickLinkUpdate;
		private AccessDataLayer _accessDataLayer;
		private bool _isInitialized;
		private TBLiveEditMgr _tbLiveEditMgr;
		private int _trialBalanceIntId;
		private string _trialBalanceName;
		private TrialBalanceType _trialBalanceType;
		private string _trialBalanceWorkpaperGuid;
		public int GroupingListId;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="commandContext"></param>
		/// <param name="groupingListId"></param>
		public AccountGroupingsModel(ICommandContext commandContext, int groupingListId)
		{
			_aoptx = new AOPTX();
			_tbQuickLinkUpdate = new TBQuickLinkUpdate();
			_tbLiveEditMgr = new TBLiveEditMgr();
			_trialBalanceIntId = -1;
			_trialBalanceName = string.Empty;
			_trialBalanceWorkpaperGuid = string.Empty;

			// IsReadOnly starts as true, so the setter's unload step is skipped for the first
			// workpaper.
			IsReadOnly = true;
			BinderGuid = commandContext.BinderGuid;
			// The setter also initializes the model and loads the trial balance, so BinderGuid
			// must be assigned before this line.
			TrialBalanceWorkpaperGuid = commandContext.DefaultTrialBalanceWorkpaperGuid ?? (WorkpaperGuid)Guid.Empty;
			GroupingListId = groupingListId;
		}

		private BinderGuid binderGuid;

		#region Properties

		public BinderGuid BinderGuid
		{
			get { return binderGuid; }
			set
			{
				binderGuid = value;
			}
		}

		public WorkpaperGuid TrialBalanceWorkpaperGuid
		{
			get { return (WorkpaperGuid)this._trialBalanceWorkpaperGuid; }
			set { HandleTrialBalanceGuidChanging((WorkpaperGuid)this._trialBalanceWorkpaperGuid, value); }
		}

		public int TrialBalanceIntId
		{
			get { return this._trialBalanceIntId; }
		}

		private bool isReadOnly;
		public bool IsReadOnly
		{
			get { return this.isReadOnly; }
			set { this.isReadOnly = value; }
		}

		/// <summary>
		/// Return AccessDataLayer
		/// </summary>
		public AccessDataLayer AccessDataLayer
		{
			get { return _accessDataLayer; }
		}

		private bool isChanged;
		public bool Changed
		{
			get { return isChanged; }
			set { isChanged = value; }
		}

		public bool IsQuickLinkCancelled
		{
			get
			{
				return _tbQuickLinkUpdate.CheckCriteria() == GlobalEnums.EnumMessageResult.Cancel;
			}
		}

		public bool IsM3Applicable
		{
			get
			{
				// Both the tax-side check and the stored M-3 status of 1 must hold for M-3 to
				// apply.
				if (_aoptx.IsM3Applicable(BinderGuid, TrialBalanceWorkpaperGuid, GroupingListId))
					return _accessDataLayer.GetM3Status(_trialBalanceIntId, GroupingListId) == 1;

				return false;
			}
		}

		/// <summary>
		/// Return Tax Country
		/// </summary>
		public AOPTX.TaxCountry TaxCountry
		{
			get { return _aoptx.GetTaxCountry((int)TaxType); }
		}

		/// <summary>
		/// Return Tax Type of GroupingList.
		/// </summary>
		public TaxType TaxType
		{
			get { return GetTaxType(GroupingListId.ToString()); }
		}

		#endregion Properties

		#region Public

		public void Dispose()
		{
			if (_tbLiveEditMgr != null)
			{
				_tbLiveEditMgr.ProcessUnloadShareTB(BinderGuid, TrialBalanceWorkpaperGuid);
				// Clearing the manager makes a second Dispose call do nothing.
				_tbLiveEditMgr = null;
			}
		}

		#endregion Public

		#region Private
		private void HandleTrialBalanceGuidChanging(WorkpaperGuid oldTrialBalanceGuid, WorkpaperGuid newTrialBalanceGuid)
		{
			// Initialize runs once, before the equality check, so the live-edit manager is set up
			// even when the first GUID equals the current one.
			if (!this._isInitialized)
				this.Initialize(newTrialBalanceGuid);

			// Assigning the same GUID again is a no-op, so nothing is unloaded or reloaded.
			if (oldTrialBalanceGuid == newTrialBalanceGuid)
				return;

			// Unload old working paper
			if (!this.IsReadOnly)
				this._tbLiveEditMgr.ProcessUnloadShareTB(BinderGuid, oldTrialBalanceGuid);

			// Switch the stored GUID only after the old workpaper has been unloaded, because the
			// unload call above needs the previous GUID.
			this._trialBalanceWorkpaperGuid = (string)(EntityGuid)newTrialBalanceGuid;

			using (var context = Context.Instance)
			{
				var trialBalance = context.GetBinder(BinderGuid).GetTrialBalance((WorkpaperGuid)this._trialBalanceWorkpaperGuid);
				this.IsReadOnly = trialBalance.IsReadOnly;
				this._trialBalanceName = trialBalance.Name;
			}

			#region Quick Link Update
			_tbQuickLinkUpdate.LoadQuickUpdateInfo(BinderGuid, TrialBalanceWorkpaperGuid);
			#endregion Quick Link Update

			// AoDB.Configure fills _trialBalanceIntId and _accessDataLayer by ref, so every
			// data-layer call made after this point depends on it running first.
			AoDB.Configure(BinderGuid, TrialBalanceWorkpaperGuid, ref _trialBalanceIntId, ref _accessDataLayer);
			// If any other tab is open with Working Paper open in edit access, make current tab open in readOnly.

			if (!this.IsReadOnly)
				this.IsReadOnly = !this._tbLiveEditMgr.ProcessComboBoxShareTB(BinderGuid, TrialBalanceWorkpaperGuid);

			// Resequencing writes to the database, so it runs only when this tab kept edit access.
			if (!this.IsReadOnly)
				DAL_Classifications.DAL_ReSequenceAccountClass(_accessDataLayer, _trialBalanceIntId);

			SetTrialBalanceType();
		}
		#endregion Private

		#region Methods

		/// <summary>
		/// Get Trial Balance working paper
		/// from trial balance tab.
		/// </summary>
		/// <returns>Table of working papers</returns>
		public DataTable GetTrialBalances()
		{
			DataSet trialBalances = new DataSet();
			trialBalances.Tables.Add("TrialBalance");
			trialBalances.Tables[0].Columns.Add("ID");
			trialBalances.Tables[0].Columns.Add("Name");

			using (var context = Context.Instance)
			{
				foreach (var tb in context.GetBinder(BinderGuid).GetTrialBalanceWorkpapers().Where(tb => !tb.IsTrash))
				{
					var row = trialBalances.Tables[0].NewRow();
					row["ID"] = tb.WorkpaperGuid;
					row["Name"] = tb.Name;
					trialBalances.Tables[0].Rows.Add(row);
				}
			}

			trialBalances.AcceptChanges();
			trialBalances.Tables[0].DefaultView.Sort = "Name";
			// The sorted view is copied to a new table so callers get rows already ordered by
			// name.
			return trialBalances.Tables[0].DefaultView.ToTable();
		}

		/// <summary>
		/// Get list of all grouping list.
		/// </summary>
		/// <returns></returns>
		public DataTable GetGroupingLists()
		{
			return _accessDataLayer.SelectAllGroupingList(TrialBalanceIntId).Tables[0];
		}

		/// <summary>
		/// Get All the Groups applicable for the selected Grouping List
		/// </summary>
		/// <returns></returns>
		public DataTable GetAllGroups()
		{
			//Read Grouping and Sub Groups and fix the sequence.
			AssignSequenceForGroupingOutOfSequence(GroupingListId);
			ValidateAndFixGroupingSequence(GroupingListId);
			return _accessDataLayer.getGroupsSubgroups(TrialBalanceIntId, GroupingListId).Tables[0];
		}

		/// <summary>
		/// Gets all accounts that ar eunassigned for the grouping.
		/// </summary>
		/// <returns></returns>
		public DataTable GetUnassignedAccounts()
		{
			DataSet rs = DAL_AccountGroupings.DAL_GetUnassignedAccounts(GroupingListId, TrialBalanceIntId, _accessDataLayer);

			return rs.Tables[0];
		}

		/// <summary>
		/// Returns list of period types.
		/// </summary>
		/// <returns></returns>
		public DataTable GetPeriodTypes()
		{
			DataSet periodTypes = new DataSet();
			periodTypes.Tables.Add("PeriodTypes");
			periodTypes.Tables[0].Columns.Add("Description");
			DataRow addRow = periodTypes.Tables[0].NewRow();
			addRow["Description"] = "Current";
			periodTypes.Tables[0].Rows.Add(addRow);

			// Get Consolidation Comparative periods
			if (_trialBalanceType == TrialBalanceType.Consolidation)
				GetConsolidationPeriodTypes(ref periodTypes);

			// Get Period Types functionality included
			GetPeriodTypes(ref periodTypes);

			periodTypes.AcceptChanges();
			return periodTypes.Tables[0];
		}

		/// <summary>
		/// Add Period Types.
		/// </summary>
		private void GetPeriodTypes(ref DataSet periodTypes)
		{
			int iReport = 0;
			// Standard and tax trial balances use report format 2, and all other types use 0.
			if (_trialBalanceType == TrialBalanceType.StandardTrialBalance || _trialBalanceType == TrialBalanceType.TaxTrialBalance)
				iReport = 2;

			using (DataSet columnRS = _accessDataLayer.GetColumnsByTypeID(TrialBalanceIntId, iReport, 2, 2, ">"))
			{
				foreach (DataRow row in columnRS.Tables[0].Rows)
				{
					if (_trialBalanceType == TrialBalanceType.Consolidation)
					{
						// For consolidations, the BBAL column is left out of the comparative
						// period list.
						if (Convert.ToString(row["Abbrev"]) != "BBAL")
							AddPeriodTypes(ref periodTypes, row);
					}
					else
						AddPeriodTypes(ref periodTypes, row);
				}
			}
		}

		/// <summary>
		/// get Consolidation Period Type.
		/// </summary>
		private void GetConsolidationPeriodTypes(ref DataSet periodTypes)
		{
			// 103 is the balance type passed for consolidation comparative periods.
			using (DataSet rs = DAL_AccountGroupings.DAL_GetBalanceTypePeriods(103, TrialBalanceIntId, _accessDataLayer))
			{
				foreach (DataRow dr in rs.Tables[0].Rows)
				{
					if (Convert.ToString(dr["Abbrev"]) != "BBAL")
						AddPeriodTypes(ref periodTypes, dr);
				}
			}
		}

		/// <summary>
		/// Get Balance Types
		/// </summary>
		/// <param name="periodType"></param>
		/// <returns></returns>
		public DataTable GetBalanceTypes(string periodType)
		{
			// "Current" must match the first row's Description in GetPeriodTypes. Any other text
			// is passed to GetColumnsPP as a period description.
			DataTable balanceTypeTbl = periodType == "Current" ? GetCurrentBalanceTypes() :
				_accessDataLayer.GetColumnsPP(TrialBalanceIntId, "Description", periodType, 0).Tables[0];

			DataSet balanceTypes = new DataSet();
			balanceTypes.Tables.Add("BalanceTypes");
			balanceTypes.Tables[0].Columns.Add("ID");
			balanceTypes.Tables[0].Columns.Add("Name");

			foreach (DataRow row in balanceTypeTbl.Rows)
			{
				// Rows named "Booked Balance" are always left out of the returned list.
				if (Convert.ToString(row["Name"]) != "Booked Balance")
				{
					DataRow addRow = balanceTypes.Tables[0].NewRow();
					addRow["ID"] = GaldalinConvert.ToInt32(row["UID"]);
					addRow["Name"] = Convert.ToString(row["Name"]);
					balanceTypes.Tables[0].Rows.Add(addRow);
				}
			}

			balanceTypes.AcceptChanges();
			return balanceTypes.Tables[0];
		}

		/// <summary>
		/// Get Current Balance Type
		/// </summary>
		/// <returns></returns>
		private DataTable GetCurrentBalanceTypes()
		{
			int rptFormat = 0;

			// Only detail trial balances use report format 0.
			if (_trialBalanceType != TrialBalanceType.DetailTrialBalance)
				rptFormat = 2;

			return _accessDataLayer.GetColumnsByTypeID(TrialBalanceIntId, rptFormat, 2, 6, ">").Tables[0];
		}

		/// <summary>
		/// Get M3 Return
		/// </summary>
		/// <param name="firstLevelIndex"></param>
		public int GetM3Return(string firstLevelIndex)
		{
			if (IsM3Applicable)
				return _aoptx.GetGroupOrSubgroupDefaultM3Type(BinderGuid, TrialBalanceWorkpaperGuid, GroupingListId, firstLevelIndex);
			else
				return 0;
		}

		/// <summary>
		/// Set Trial Balance Model
		/// </summary>
		public void SetTrialBalanceType()
		{
			using (var context = Context.Instance)
			{
				var tbEntity = context.GetTrialBalance(this.BinderGuid, this.TrialBalanceWorkpaperGuid);
				this._trialBalanceType = tbEntity.TrialBalanceType;
			}
		}

		/// <summary>
		/// Get Group Balance with passed values.
		/// </summary>
		/// <returns></returns>
		public double GetGroupBalance(string firstLevelIndex, int balanceTypeIntId)
		{
			using (var context = Context.Instance)
			{
				var groupTBLink = TBLinkFactory.CreateTBLink(TBLinkType.Group, context.GetBinder(this.BinderGuid));
				groupTBLink.Target = firstLevelIndex;
				groupTBLink.TrialBalanceName = this._trialBalanceName;
				groupTBLink.BalanceTypePeriodMappingIntID = balanceTypeIntId;
				groupTBLink.GroupingListIntID = GroupingListId;
				// Value is unboxed as decimal first, so it must hold a decimal, and is then
				// widened to double.
				return (double)(decimal)groupTBLink.Value;
			}
		}

		/// <summary>
		/// Get SubGroup Balance with passed values.
		/// </summary>
		public double GetSubgroupBalance(string firstLevelIndex, string secondLevelIndex, int balanceTypeIntId)
		{
			using (var context = Context.Instance)
			{
				var groupTBLink = new SubgroupTBLink(context.GetBinder(this.BinderGuid))
				{
					GroupIndex = { Target = firstLevelIndex },
					SubgroupIndex = { Target = secondLevelIndex },
					TrialBalanceName = this._trialBalanceName,
					BalanceTypePeriodMappingIntID = balanceTypeIntId,
					GroupingListIntID = GroupingListId,
				};

				return (double)(decimal)groupTBLink.Value;
			}
		}

		/// <summary>
		/// Get Account Balance with passed values.
		/// </summary>
		/// <returns></returns>
		public double GetAccountBalance(string account, int balanceTypeIntId)
		{
			using (var context = Context.Instance)
			{
				var accountTBLink = TBLinkFactory.CreateTBLink(TBLinkType.Account, context.GetBinder(this.BinderGuid));
				accountTBLink.Target = account;
				accountTBLink.TrialBalanceName = this._trialBalanceName;
				accountTBLink.BalanceTypePeriodMappingIntID = balanceTypeIntId;
				accountTBLink.GroupingListIntID = GroupingListId;
				return (double)(decimal)accountTBLink.Value;
			}
			
		}

		/// <summary>
		/// Return Tax type of Grouping List.
		/// </summary>
		/// <param name="groupingListId"></param>
		/// <returns></returns>
		private TaxType GetTaxType(string groupingListId)
		{
			// This value is kept when the grouping list has no tax row.
			TaxType taxType = TaxType.CDN_Income; // Initialize to lowest value.

			using (DataSet rs = DAL_AccountGroupings.DAL_GetGroupingListTax(groupListId: groupingListId, trialBalanceIntId: TrialBalanceIntId, accessDataLayer: _accessDataLayer))
			{
				if (rs.Tables[0].Rows.Count > 0)
					taxType = (TaxType)(Int16)Convert.ToInt32(rs.Tables[0].Rows[0]["iTax"]);
			}

			return taxType;
		}

		/// <summary>
		/// Delete selected group Using index.
		/// </summary>
		public void DeleteGroup(int groupId)
		{
			this._accessDataLayer.ExecuteStoredProcedureADODB("USP_TB_Bin_GroupingDel", "@i_iTrialBalanceIntID", "@i_iGroupingIntID", this.TrialBalanceIntId, groupId);
			this.Changed = true;
		}

		/// <summary>
		/// Delete Account From Group.
		/// </summary>
		/// <param name="groupId"></param>
		/// <param name="accountId"></param>
		public void DeleteAccountFromGroup(int groupId, int accountId)
		{
			DAL_AccountGroupings.DAL_MapAccountGroupingDelete(groupIntId: groupId.ToString(), accountIntId: accountId, trialBalanceIntId: TrialBalanceIntId, accessDataLayer: _accessDataLayer);

			// Optimize workflow and only update link that is affected by this batch job
			QuickLinkUpdateGroup(groupId);

			// An empty index asks for the default M-3 type after the account is removed from its
			// group.
			SetM3(accountId, GetM3Return(string.Empty));

			this.Changed = true;
		}


		/// <summary>
		/// Returns true if Do Not Modify flag is selected.
		/// </summary>
		/// <param name="groupId"></param>
		/// <returns></returns>
		public bool IsDonotModifyGroupFlagSet(int groupId)
		{
			using (DataSet rs = DAL_AccountGroupings.DAL_GetGroupingDoNotModifyFlag(groupId: groupId.ToString(), trialBalanceIntId: TrialBalanceIntId, accessDataLayer: _accessDataLayer))
			{
				// Only the first column of the first row is read. A true flag shows a message as
				// well as returning true.
				if (rs.Tables[0].Rows.Count > 0 && Convert.ToString(rs.Tables[0].Rows[0][0]).IsT())
				{
                    ErrorHandler.DisplayMessageBox(MessageId.cMsgCannotModify, MsgBoxStyle.Critical);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Updates group to file.
		/// </summary>
		public void QuickLinkUpdateGroup(int groupId)
		{
			_tbQuickLinkUpdate.ResetTrialBalanceEntity();
			_tbQuickLinkUpdate.UpdateGroup(GroupingListId, groupId);
		}

		/// <summary>
		/// Check Index does exist or not.
		/// </summary>
		/// <param name="firstLevelIndex"></param>
		public bool DoesGroupExist(string firstLevelIndex)
		{
			using (DataSet rs = DAL_AccountGroupings.DAL_GetGroupsCount(firstLevelIndex: firstLevelIndex, groupingListId: GroupingListId, trialBalanceIntId: TrialBalanceIntId, accessDataLayer: _accessDataLayer))
			{
				// A count above zero means the index is already in use. No rows counts as not
				// existing.
				if (rs.Tables[0].Rows.Count > 0 && Convert.ToDouble(rs.Tables[0].Rows[0][0]) > 0)
					return true;
			}
			return false;
		}


		/// <summary>
		/// Gets a value that indicates Index Index both First and second Level are same or not.
		/// </summary>
		/// <param name="firstLevelIndex">First Level Index.</param>
		/// <param name="secondLevelIndex">New Index That need to verify.</param>
		/// <param name="groupingListId">GroupingIntID.</param>
		/// <returns>true is failed false is success.</returns>
		public bool IsSubGroupIndexExist(string firstLevelIndex, string secondLevelIndex, int groupingListId)
		{
			using (DataSet rs = DAL_AccountGroupings.DAL_GetGroupId(firstLevelIndex: firstLevelIndex, secondLevelIndex: secondLevelIndex, groupingListId: groupingListId, trialBalanceId: TrialBalanceIntId, accessDataLayer: _accessDataLayer))
			{
				// Any matching row counts as a duplicate, and the user is told before this
				// returns.
				if (rs.Tables[0].Rows.Count > 0)
				{
					ErrorHandler.DisplayMessageBox(MessageId.cMsgIndexExist, MsgBoxStyle.Information, string.Empty, string.Empty);
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Gets a value that indicates whether the specified Second Level Index has exceeded Tax Grouping limits.
		/// </summary>
		/// <param name="firstLevelIndex">Parent Group RootID1.</param>
		/// <returns>Gets a <em>true</em> value if any error occurred, other wise <em>false</em>.</returns>
		public bool IsSubGroupInLimitForTax(string firstLevelIndex)
		{
			int TaxRowLimit = 0;
			string Syntax = string.Empty;
			// The limit and syntax come back through the ref arguments and fill the message text.
			if (SubGroupLimitsForTax.VerifySubGroupForTaxGrouping(GroupingListId.ToString(), firstLevelIndex, ref TaxRowLimit, ref Syntax, TrialBalanceIntId, _accessDataLayer))
			{
				MessageBox.Show(mdlPrintF.SPrintF(Localizer.GetMessage(MessageId.cMsgCantAddNewSubGroup), Syntax, TaxRowLimit.ToString()), Localizer.GetMessage(MessageId.cMsgCantAddNewSubGroupTitle), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Add Period Types.
		/// </summary>
		private static void AddPeriodTypes(ref DataSet periodTypes, DataRow row)
		{
			DataRow addRow = periodTypes.Tables[0].NewRow();
			addRow["Description"] = "Comparative - " + Convert.ToString(row["Name"]);
			periodTypes.Tables[0].Rows.Add(addRow);
		}

		/// <summary>
		/// Assign sequence forGrouping, Sub-grouping where it is not set.
		/// </summary>
		/// <param name="groupingListId"></param>
		public void ValidateAndFixGroupingSequence(int groupingListId)
		{
			using (DataSet rs = DAL_AccountGroupings.DAL_GetGroupingWithoutSequenceCount(groupingListId, TrialBalanceIntId, _accessDataLayer))
			{
				// Only the first cell of the count row is read, so the query must always return
				// one row.
				if (Convert.ToDouble(rs.Tables[0].Rows[0][0]) > 0)
				{
					// Rows without a sequence are numbered from max + 1 first. The full pass then
					// renumbers everything contiguously. For example, with a max of 7, two
					// unsequenced rows get 8 and 9, and then all rows become 1..n.
					AssignSequenceForGroupsWithNoSequence(groupingListId);
					AssignSequenceForGroupingOutOfSequence(groupingListId);
				}
			}
		}

		/// <summary>
		/// Assign sequence for Grouping which does not have sequence.
		/// </summary>
		/// <param name="groupingListId"></param>
		private void AssignSequenceForGroupsWithNoSequence(int groupingListId)
		{
			int sequence;
			using (DataSet rs = DAL_AccountGroupings.DAL_GetGroupingMaxSequence(groupingListId, TrialBalanceIntId, _accessDataLayer))
			{
				// MaxSequence is read as a double and then incremented. For example, 7 becomes 8.
				sequence = Convert.ToInt32(Convert.ToDouble(rs.Tables[0].Rows[0]["MaxSequence"]) + 1);
			}

			using (DataSet rs = DAL_AccountGroupings.DAL_GetGroupsWithNoSequence(groupingListId, TrialBalanceIntId, _accessDataLayer))
			{
				UpdateSequence(rs, sequence);
			}
		}

		/// <summary>
		/// Assign correct sequence for Grouping which does not have sequence,
		/// as well as Ensures sequence sorting consistency.
		/// </summary>
		/// <param name="groupingListId">Unique identifier for Grouping List.</param>
		public void AssignSequenceForGroupingOutOfSequence(int groupingListId)
		{
			// Numbering is shared by groups and their subgroups in tree order. For example, group
			// A gets 1, its two subgroups get 2 and 3, and group B gets 4.
			int iGroupingSequence = 1;

			DAL_AccountGroupings.DAL_MoveOrphanedGroupingsToFirstLevel(groupingListId, TrialBalanceIntId, _accessDataLayer);

			using (DataSet rsGroups = DAL_AccountGroupings.DAL_GetGroups(groupingListId, TrialBalanceIntId, _accessDataLayer))
			{
				foreach (DataRow drGroups in rsGroups.Tables[0].Rows)
				{
					String sRootID1 = Convert.ToString(drGroups["RootID1"]);
					Int32 GroupingIntID = Convert.ToInt32(drGroups["GroupingIntID"]);
					// Field<int> throws if Sequence is DBNull, so every group must already have a
					// sequence here.
					Int32 CurrentSequence = drGroups.Field<int>("Sequence");

					// A row is written only when its stored sequence differs, which avoids
					// needless updates.
					if (iGroupingSequence != CurrentSequence)
					{
						DAL_AccountGroupings.DAL_GroupingUpdateSequence(iGroupingSequence, GroupingIntID, TrialBalanceIntId, _accessDataLayer);
					}
					iGroupingSequence += 1;

					using (DataSet rsSubGroups = DAL_AccountGroupings.DAL_GetSubGroups(sRootID1, groupingListId, TrialBalanceIntId, _accessDataLayer))
					{
						// UpdateSequence returns the next free number, so the next group continues
						// right after this group's last subgroup.
						iGroupingSequence = UpdateSequence(rsSubGroups, iGroupingSequence);
					}
				}
			}
		}

		/// <summary>
		/// Update sequence to recordset.
		/// </summary>
		/// <param name="ds"> Dataset to update.</param>
		/// <param name="sequence"></param>
		private int UpdateSequence(DataSet ds, int sequence)
		{
			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				// Field<Int32> throws on a DBNull sequence, so this must not be used on rows whose
				// Sequence is null.
				Int32 iSubGroupSequence = dr.Field<Int32>("Sequence");

				if (sequence != iSubGroupSequence)
				{
					DAL_AccountGroupings.DAL_GroupingUpdateSequence(sequence, Convert.ToInt32(dr["GroupingIntID"]), TrialBalanceIntId, _accessDataLayer);
				}
				// The counter advances for every row, whether or not it was written, so numbering
				// stays contiguous.
				sequence++;
			}
			return sequence;
		}

		/// <summary>
		/// Updates group to file.
		/// </summary>
		public void UpdateGroup(string firstLevelIndex, int groupId)
		{
			DAL_AccountGroupings.DAL_GroupingUpdate(firstLevelIndex: firstLevelIndex, groupId: groupId, trialBalanceIntId: TrialBalanceIntId, accessDataLayer: _accessDataLayer);
			this.Changed = true;
		}

		/// <summary>
		/// Create sub group for selected group.
		/// </summary>
		public int InsertSubGroup(int parentGroupId, string index, string description)
		{
			// Rows[0] throws if parentGroupId has no grouping row.
			DataRow parentGroup = _accessDataLayer.SelectAllGroupingByUID(TrialBalanceIntId, parentGroupId).Tables[0].Rows[0];
			string parentRootId1 = parentGroup["RootID1"].ToString();
			int taxSuffix;
			int result;

			//Verify No of rows catağorily designated to the Tax Grouping
			if (IsSubGroupInLimitForTax(parentRootId1))
			{
				return -1;
			}

			if (IsSubGroupIndexExist(parentRootId1, index, GroupingListId))
			{
				return -1;
			}

			// The tax suffix is fetched only after both checks pass, so a rejected insert never
			// reserves one.
			taxSuffix = AoDBTax.GetNextTaxSuffix(_accessDataLayer,
				GroupingListId.ToString(), parentRootId1, TrialBalanceIntId);
			// Level 2 marks the new row as a subgroup. It copies class, FS, vendor, property, tax
			// page, WP reference and option settings from the parent.
			result = _accessDataLayer.InsertGrouping(TrialBalanceIntId, GlobalFunctions.EscapeForSql(parentRootId1),
				GlobalFunctions.EscapeForSql(index), GlobalFunctions.EscapeForSql(description), 2, GroupingListId, 0, "F",
				Convert.IsDBNull(parentGroup["RatioClassID"]) ? 0 : Convert.ToInt32(parentGroup["RatioClassID"]),
				Convert.IsDBNull(parentGroup["AccClassID"]) ? 0 : Convert.ToInt32(parentGroup["AccClassID"]),
				Convert.ToString(parentGroup["bFS"]), Convert.ToString(parentGroup["bFSLineItem"]),
				Convert.IsDBNull(parentGroup["iVendor"]) ? 0 : Convert.ToInt32(parentGroup["iVendor"]),
				Convert.ToString(parentGroup["bDetail"]), Convert.ToString(parentGroup["bOverride"]),
				Convert.ToInt32(parentGroup["iProperty"]), Convert.ToInt32(parentGroup["TaxPage"]),
				taxSuffix, Convert.ToString(parentGroup["WPRef"]), Convert.ToString(parentGroup["OptionCode"]), string.Empty);
			return result;
		}

		public int MoveGroup(int parentGroupId, int groupId, string index, string description)
		{
			DataRow parentGroup = _accessDataLayer.SelectAllGroupingByUID(TrialBalanceIntId, parentGroupId).Tables[0].Rows[0];
			string parentRootId1 = parentGroup["RootID1"].ToString();

			//Verify No of rows catağorily designated to the Tax Grouping
			if (IsSubGroupInLimitForTax(parentRootId1))
			{
				return -1;
			}

			if (IsSubGroupIndexExist(parentRootId1, index, GroupingListId))
			{
				return -1;
			}

			// The group is deleted before the insert, and InsertSubGroup runs its checks again. If
			// the insert then returns -1, the deleted group is not restored.
			DeleteGroup(groupId);

			return InsertSubGroup(parentGroupId, index, description);
		}

		/// <summary>
		/// Insert Grouping from imported file.
		/// </summary>
		/// <param name="filePath">Path of the file.</param>
		private void ImportGroupInsert(string filePath)
		{
			DAL_AccountGroupings.DAL_ImportGroupInsert(filePath, TrialBalanceIntId, _accessDataLayer);
			this.Changed = true;
		}

		/// <summary>
		/// Insert map Account Grouping from imported file.
		/// </summary>
		/// <param name="filePath">Path of the file.</param>
		private void ImportMapAccountGroupingInsert(string filePath)
		{
			DAL_AccountGroupings.DAL_MapAccountGroupingInsert(filePath, TrialBalanceIntId, _accessDataLayer);
			this.Changed = true;
		}

		/// <summary>
		/// Import Data from imported file.
		/// </summary>
		/// <param name="sInsertText">Data that need to be imported.</param>
		/// <param name="operation">Name of the operation.</param>
		public void ImportDataFromFile(StringBuilder sInsertText, String operation)
		{
            // Empty text creates no file and imports nothing.
            if (sInsertText.ToString() != String.Empty)
            {
                // A fresh GUID directory under the user's document path keeps concurrent imports
                // from sharing a file.
                string tempDir = Path.Combine(CurrentUserEntity.DocPath, GlobalFunctions.GenerateGUID());
                string filepath = Path.Combine(tempDir, "TempXMLImportFile.txt");
                Directory.CreateDirectory(tempDir);
                if (Directory.Exists(tempDir))
                {
                    File.WriteAllText(filepath, sInsertText.ToString());
                    // An unrecognized operation writes the file and then deletes it without
                    // importing anything.
                    switch (operation)
                    {
                        case "InsertMapAccountGrouping":
                            ImportMapAccountGroupingInsert(filepath);
                            break;

                        case "InsertGroups":
                            ImportGroupInsert(filepath);
                            break;
                    }

                    // The directory is not removed if an import throws, because there is no
                    // try/finally.
                    Directory.Delete(tempDir, true);
                }
            }
        }
        #endregion Methods

        /// <summary>
        /// Called for saving M3 Status
        /// </summary>
        public void SetM3(int accountId, int m3Type)
        {
            // M-3 type is stored only for US tax when M-3 applies, and otherwise nothing happens.
            if (TaxCountry == AOPTX.TaxCountry.USATax && IsM3Applicable)
                _aoptx.UpdateFederalTaxJournalEntriesM3Type(TrialBalanceIntId, accountId, m3Type);
        }

		/// <summary>
		///  Initializes
		/// </summary>
		/// <param name="newTrialBalanceGuid"></param>
		public void Initialize(WorkpaperGuid newTrialBalanceGuid)
		{
			if (!this._isInitialized)
			{
				_tbLiveEditMgr.Initialize(this.BinderGuid, newTrialBalanceGuid);
				this._isInitialized = true;
			}
		}
	}
}
