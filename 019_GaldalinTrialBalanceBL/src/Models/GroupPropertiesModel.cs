/*
 * Holds the editable state behind a dialog that adds or edits a group or subgroup in a trial
 * balance grouping list, and writes it back through AccessDataLayer and DAL_GroupProperties. A
 * caller first runs one of the Load_ methods, which fills the shared private fields from the
 * database and then snapshots index, send-to-tax and option code into the _old fields. The UI then
 * sets properties, calls ValidateInput, and finishes with the matching Add or Update method.
 * Send-to-tax is stored inverted in the bDetail column, so a group that is sent to tax has bDetail
 * F. Tax-only behaviour depends on the grouping list's iTax, vendor type and year.
 */
using Microsoft.VisualBasic;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.TrialBalance.BL.Tax;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace Galdalin.TrialBalance.BL.Models
{
    public class GroupPropertiesModel : IGroupPropertiesModel, IDisposable
    {
        #region External Enums

        /// <summary>
        /// Which dialog mode loaded this model; ValidateInput picks its duplicate and
        /// subgroup-format checks from it. Values run 1 to 4 in declared order.
        /// </summary>
        public enum GroupPropertyOption
        {
            AddGroup = 1,
            AddSubGroup,
            EditGroup,
            EditSubGroup,
        };

        #endregion

        #region External Properties

        /// <summary>
        /// Compares against the snapshot taken at the end of every Load_ method, so it is false
        /// until the user changes the index; ValidateInput uses it to skip the duplicate check on
        /// unchanged edits.
        /// </summary>
        public bool IndexChanged
        {
            get
            {
                return _index != _oldIndex;
            }
        }

        public bool SendToTaxChanged
        {
            get
            {
                return (_sendToTax != _oldSendToTax);
            }
        }

        public bool OptionCodeChanged
        {
            get
            {
                return _optionCode != _oldOptionCode;
            }
        }

        public bool IsTaxGrouping
        {
            get
            {
                return (_taxEntity > 0);
            }
        }

        /// <summary>
        /// True for vendor type 2 with a tax year after 2003, or for vendor type 4 or 5, whatever
        /// the year; all three values come from LoadGroupingListFromDb.
        /// </summary>
        public bool IsMELRILIX04PlusOrAusOrCan
        {
            get
            {
                return (_taxVendor == 2 && _taxYear > 2003 ||
                        _taxVendor == 4 ||
                        _taxVendor == 5);
            }
        }

        /// <summary>
        /// All five conditions must hold. _optionCodeId is only set by the edit and add-subgroup
        /// loads for a USA tax list with vendor type 2, so after Load_AddGroup this stays false
        /// unless the field kept a value from an earlier load.
        /// </summary>
        public bool IsM3Eligible
        {
            get
            {
                bool status = false;

                if (_groupingListM3Enabled
                    && _taxVendor == 2
                    && _optionCodeId != 0
                    && _taxYear > 2005
                    && (_taxEntity == 1 || _taxEntity == 2 || _taxEntity == 3))
                {
                    status = true;
                }

                return status;
            }
        }

        #endregion

        #region External Functions

        /// <summary>
        /// GetSequence(int) returns 1 when no group is selected (id 0), otherwise the selected
        /// group's max sequence plus 1. The new row is level 1, with the index as its first root
        /// and the literal string NULL as its second. _groupId is overwritten with the key the
        /// insert returns.
        /// </summary>
        public void AddGroup()
        {
            // get the sequence number for the new group
            int sequence = GetSequence(_selectedGroupId);

            // enter the group info into the Grouping SQL table, and get the UID (PK) for the new group
            _groupId = _accessDataLayer.InsertGrouping(TrialBalanceId, _index, "NULL",
                _description, 1, _groupingListId, sequence, FalseOrTrue.F.ToString(),
                _ratioClassId, _accountClassId, FalseOrTrue.F.ToString(),
                FalseOrTrue.F.ToString(), 0, GlobalFunctions.ConvertToTorF(!_sendToTax), 
                FalseOrTrue.F.ToString(), 
                0, 0, 0, string.Empty, 
                _optionCode, string.Empty);

            // update the group grouping, to make sure account totals are in a proper places
            DAL_GroupProperties.DAL_UpdateGrouping(sequence, _groupingListId, TrialBalanceId, _accessDataLayer);
        }

        /// <summary>
        /// The sequence comes from the parent's first-level index, and the tax suffix is requested
        /// for that same parent before the insert. The row is level 2, with the parent index first
        /// and the subgroup index second, and unlike AddGroup it passes taxsuffix instead of 0.
        /// </summary>
        public void AddSubGroup()
        {
            // get the sequence number for the new group
            int sequence = GetSequence(_parentGroup);
            int taxsuffix = AoDBTax.GetNextTaxSuffix(_accessDataLayer, _groupingListId.ToString(),
                _parentGroup, TrialBalanceId);

            // enter the group info into the Grouping SQL table, and get the UID (PK) for the new group
            _groupId = _accessDataLayer.InsertGrouping(TrialBalanceId, _parentGroup, _index,
                _description, 2, _groupingListId, sequence, FalseOrTrue.F.ToString(),
                _ratioClassId, _accountClassId, FalseOrTrue.F.ToString(),
                FalseOrTrue.F.ToString(), 0, GlobalFunctions.ConvertToTorF(!_sendToTax), 
                FalseOrTrue.F.ToString(),
                0, 0, taxsuffix, string.Empty, 
                _optionCode, string.Empty);
        }

        /// <summary>
        /// Zero class ids become the string NULL so the columns are cleared rather than set to 0.
        /// The subgroup update passes both _oldIndex and _index, which means this relies on the
        /// snapshot from a Load_ call; without a prior load the old index is empty.
        /// </summary>
        public void UpdateGroup()
        {
            // udpate Grouping SQL table
            string accountClassId = _accountClassId == 0 ? "NULL" : _accountClassId.ToString();
            string ratioClassId = _ratioClassId == 0 ? "NULL" : _ratioClassId.ToString();
            DAL_GroupProperties.DAL_UpdateGrouping(accountClassId, ratioClassId, _index,
                _description, _groupId, TrialBalanceId, _accessDataLayer);

            // udpate Grouping SQL table for all subgroups, including startswith indexes that are numeric
            // those will not fall with the Like by itself
            DAL_GroupProperties.DAL_UpdateGroupingForAllSubGroups(_oldIndex, _index, _groupingListId,
                TrialBalanceId, _accessDataLayer);
        }

        /// <summary>
        /// The group row itself is always written with the inverted send-to-tax flag and the option
        /// code. Only under SendToTax1 are the subgroups renamed and re-flagged and the option code
        /// copied down. Under any other option, such as the ZGroup default, the subgroups keep
        /// their old values.
        /// </summary>
        public void UpdateGroupWithTax()
        {
            // udpate Grouping SQL table
            string accountClassId = _accountClassId == 0 ? "NULL" : _accountClassId.ToString();
            string ratioClassId = _ratioClassId == 0 ? "NULL" : _ratioClassId.ToString();
            DAL_GroupProperties.DAL_UpdateGrouping(accountClassId, ratioClassId, !_sendToTax, _optionCode,
                _index, _description, _groupId, TrialBalanceId, _accessDataLayer);

            if (_sendToTaxOption == AOPTX.SendToTaxOption.SendToTax1)
            {
                // udpate Grouping SQL table for all subgroups, including startswith indexes that are numeric
                // those will not fall with the Like by itself
                DAL_GroupProperties.DAL_UpdateGroupingForAllSubGroups(_groupingListId, _oldIndex, _index,
                    !_sendToTax, TrialBalanceId, _accessDataLayer);

                // Runs after the subgroup update and looks rows up by the new _index, so it
                // depends on that call having already moved the subgroups under the new index.
                UpdateOptionCode();
            }
        }

        /// <summary>
        /// Writes the current option code to every grouping row whose first-level index equals
        /// _index, one update per row returned; it does nothing when the query returns no rows.
        /// </summary>
        private void UpdateOptionCode()
        {
            DataSet ds = DAL_GroupProperties.DAL_GetGroupingIntIdByFirstLevelIndex(_groupingListId, _index, TrialBalanceId, _accessDataLayer);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                DAL_GroupProperties.DAL_UpdateGrouping(Convert.ToInt32(dr["groupingintid"]), _optionCode, TrialBalanceId, _accessDataLayer);
            }
        }

        /// <summary>
        /// Rewrites every subgroup of the current group with the new inverted flag and collects the
        /// UIDs whose stored bDetail differed from the new value. For example, if _sendToTax is
        /// true the new bDetail is F, so a subgroup stored as T is listed. The parent group row is
        /// updated last. The list is empty when there are no subgroups or none needed a change.
        /// </summary>
        public List<int> UpdateSubGroupSendToTax()
        {
            List<int> plInvalidSubGroupUID = new List<int>();
            int subgroupUid;
            foreach (DataRow dr in DAL_GroupProperties.DAL_GetSubGroup(_groupingListId, _index, TrialBalanceId, _accessDataLayer).Tables[0].Rows)
            {
                subgroupUid = Convert.ToInt32(dr["UID"]);

                if (GlobalFunctions.IsT(Convert.ToString(dr["bDetail"])) != (!_sendToTax))
                {
                    plInvalidSubGroupUID.Add(subgroupUid);
                }

                DAL_GroupProperties.DAL_UpdateGrouping(subgroupUid, Convert.ToString(dr["RootID1"]), Convert.ToString(dr["RootID2"]), !_sendToTax,
                    TrialBalanceId, _accessDataLayer);
            }

            // update the main group
            DAL_GroupProperties.DAL_UpdateGrouping(_groupingListId, _index, !_sendToTax, TrialBalanceId, _accessDataLayer);

            return plInvalidSubGroupUID;
        }

        /// <summary>
        /// A single-row write for the subgroup, using the same zero-to-NULL class mapping as
        /// UpdateGroup; nothing cascades and the old index is not used.
        /// </summary>
        public void UpdateSubGroup()
        {
            string accountClassId = _accountClassId == 0 ? "NULL" : _accountClassId.ToString();
            string ratioClassId = _ratioClassId == 0 ? "NULL" : _ratioClassId.ToString();
            DAL_GroupProperties.DAL_UpdateGrouping(_groupId, _index, _description, accountClassId, ratioClassId, 
                !_sendToTax, _optionCode, TrialBalanceId, _accessDataLayer);
        }

        #endregion

        #region External Functions for UI use

        /// <summary>
        /// The blank row with UID 0 lets the user pick no class; UpdateGroup and UpdateSubGroup
        /// turn that 0 into NULL.
        /// </summary>
        public DataSet GetAccountClasses()
        {
            DataSet ds = DAL_GroupProperties.DAL_GetAccountClassBySeqAbbrev(TrialBalanceId, _accessDataLayer);

            if (ds.Tables.Count > 0)
            {
                InsertEmptyRow(ref ds, true);
            }
            return ds;
        }

        /// <summary>
        /// An account class of 0 lists every ratio class, otherwise only those for that account
        /// class. The inserted blank row also sets AccClass to 0.
        /// </summary>
        public DataSet GetRatioClasses(int accountClassId)
        {
            var ds = accountClassId == 0
                ? DAL_GroupProperties.DAL_GetRatioClass(TrialBalanceId, _accessDataLayer)
                : DAL_GroupProperties.DAL_GetRatioClass(accountClassId, TrialBalanceId, _accessDataLayer);

            if (ds.Tables.Count > 0)
            {
                InsertEmptyRow(ref ds, false);
            }
            return ds;
        }

        /// <summary>
        /// Returns null unless a load found a non-zero option code id, which only happens for USA
        /// tax lists with vendor type 2. The codes are looked up by entity, year and parent group
        /// index.
        /// </summary>
        public DataSet GetOptionCodes()
        {
            return ((_optionCodeId == 0) ? null : Aoptx.GetOptionCodes(_taxEntity, _taxYear, _parentGroup));
        }

        #endregion

        #region Private Fields

        private int _groupingListId;
        /// <summary>
        /// -1 until a Load_ method or an insert sets it; Load_AddGroup and Load_AddSubGroup leave
        /// it as it was.
        /// </summary>
        private int _groupId = -1;
        /// <summary>
        /// For a level-1 group this is its first-level index; for a subgroup it is the second-level
        /// part only, with the parent's index held in _parentGroup.
        /// </summary>
        private string _index = string.Empty;
        private string _description = string.Empty;
        private int _accountClassId;
        private int _ratioClassId;
        private bool _sendToTax;
        private string _optionCode = string.Empty;
        /// <summary>
        /// First-level index of the parent, or of the group itself when a level-1 group is loaded;
        /// the value Z marks the Z group, which is never treated as sent to tax.
        /// </summary>
        private string _parentGroup = string.Empty;
        private bool _parentSendToTax;
        private string _parentOptionCode = string.Empty;
        /// <summary>
        /// Only used by AddGroup to choose the new group's sequence; 0 means start at 1.
        /// </summary>
        private int _selectedGroupId;

        /// <summary>
        /// Snapshot fields written at the end of each Load_ method and compared by the *Changed
        /// properties; UpdateGroup and UpdateGroupWithTax also use _oldIndex to find the subgroups
        /// to rename.
        /// </summary>
        private string _oldIndex = string.Empty;
        private bool _oldSendToTax;
        private string _oldOptionCode = string.Empty;
        /// <summary>
        /// The grouping list's iTax value; any value above 0 makes it a tax grouping.
        /// </summary>
        private int _taxEntity;
        /// <summary>
        /// Vendor type, year and country are only loaded for tax groupings and otherwise keep their
        /// existing values.
        /// </summary>
        private int _taxVendor;
        private int _taxYear;
        private AOPTX.TaxCountry _taxCountry;
        private int _optionCodeId;
        private bool _groupingListM3Enabled;
        /// <summary>
        /// Stays ZGroup until a Load_ method replaces it with the result of GetSendToTaxOption.
        /// </summary>
        private AOPTX.SendToTaxOption _sendToTaxOption = AOPTX.SendToTaxOption.ZGroup;

        #endregion

        #region External Properties for UI use

        /// <summary>
        /// Created on first use and then reused for every later call on this instance.
        /// </summary>
        private AOPTX Aoptx => _aoptx ?? (_aoptx = new AOPTX());
        
        public GroupPropertyOption GroupOption 
        { 
            get { return _groupOption; } 
            set { _groupOption = value; }
        }

        public AOPTX.SendToTaxOption SendToTaxOption 
        { 
            get { return _sendToTaxOption; } 
            set { _sendToTaxOption = value; }
        }

        public bool ParentSendToTax 
        { 
            get { return _parentSendToTax; } 
            set { _parentSendToTax = value; }
        }

        public bool SendToTax 
        { 
            get { return _sendToTax; } 
            set { _sendToTax = value; }
        }

        public string Index 
        { 
            get { return _index; } 
            set { _index = value; }
        }

        public string Description 
        { 
            get { return _description; } 
            set { _description = value; }
        }

        public int AccountClassID 
        { 
            get { return _accountClassId; } 
            set { _accountClassId = value; }
        }

        public int RatioClassID 
        { 
            get { return _ratioClassId; } 
            set { _ratioClassId = value; }
        }

        public string OptionCode 
        { 
            get { return _optionCode; } 
            set { _optionCode = value; }
        }

        public int TaxYear 
        { 
            get { return _taxYear; } 
            set { _taxYear = value; }
        }

        public int GroupingListID 
        { 
            get { return _groupingListId; } 
            set { _groupingListId = value; }
        }

        public int GroupID 
        { 
            get { return _groupId; } 
            set { _groupId = value; }
        }
        #endregion
        #region External Variables

        /// <summary>
        /// Set again by each Load_ method; every database call in this class is scoped by it.
        /// </summary>
        public int TrialBalanceId = 0;     // File ID
        private GroupPropertyOption _groupOption; // which dlg option is calling this class
        private readonly AccessDataLayer _accessDataLayer;
        private AOPTX _aoptx;
        #endregion

        #region Constructor

        /// <summary>
        /// The two guid strings are stored for GetSendToTaxOption, which passes them to AOPTX for
        /// USA and Australian lists.
        /// </summary>
        public GroupPropertiesModel(AccessDataLayer accessDataLayer, string binderGuid, string workpaperGuid)
        {
            _accessDataLayer = accessDataLayer;
            BinderGuid = binderGuid;
            WorkpaperGuid = workpaperGuid;
        }

        public void Dispose()
        {
            // No disposable fields at this time.
        }

        #endregion

        #region External Functions

        /// <summary>
        /// No group row is read, so index, description, send-to-tax and option code keep their
        /// current values (empty or false on a new instance) and become the snapshot. Class ids are
        /// reset to 0 so that a new group starts with no class.
        /// </summary>
        public void Load_AddGroup(int trialBalanceId, int groupingListId, int selectedGroupId)
        {
            _groupOption = GroupPropertyOption.AddGroup;
            _selectedGroupId = selectedGroupId;
            TrialBalanceId = trialBalanceId;
            _groupingListId = groupingListId;
            _accountClassId = 0;
            _ratioClassId = 0;

            LoadGroupingListFromDb();
            _sendToTaxOption = GetSendToTaxOption();

            _oldIndex = _index;
            _oldSendToTax = _sendToTax;
            _oldOptionCode = _optionCode;
        }

        /// <summary>
        /// The parent load must come first, because it sets _parentGroup and the class ids that the
        /// option code lookup and GetSendToTaxOption use. The new subgroup inherits the parent's
        /// send-to-tax flag, option code and classes before the snapshot is taken, so starting from
        /// these inherited values does not count as a change.
        /// </summary>
        public void Load_AddSubGroup(int trialBalanceId, int groupingListId, int parentGroupId)
        {
            _groupOption = GroupPropertyOption.AddSubGroup;
            TrialBalanceId = trialBalanceId;
            _groupingListId = groupingListId;

            LoadParentGroupFromDb(parentGroupId);
            LoadGroupingListFromDb();

            // need option code for R form
            if (IsTaxGrouping && _taxCountry == AOPTX.TaxCountry.USATax && _taxVendor == 2)
            {
                _optionCodeId = Aoptx.GetOptionCodeId(_parentGroup, _taxYear, _taxEntity);
            }
            _sendToTax = _parentSendToTax;
            _optionCode = _parentOptionCode;
            _sendToTaxOption = GetSendToTaxOption();

            _oldIndex = _index;
            _oldSendToTax = _sendToTax;
            _oldOptionCode = _optionCode;
        }

        /// <summary>
        /// LoadGroupFromDb sets _parentGroup to the group's own first-level index, and the option
        /// code lookup then uses it. The grouping list must be loaded before the IsTaxGrouping
        /// check reads _taxEntity.
        /// </summary>
        public void Load_EditGroup(int trialBalanceId, int groupingListId, int groupId)
        {
            _groupOption = GroupPropertyOption.EditGroup;
            TrialBalanceId = trialBalanceId;
            _groupingListId = groupingListId;
            _groupId = groupId;

            LoadGroupFromDb();
            LoadGroupingListFromDb();

            // need option code for R form
            if (IsTaxGrouping && _taxCountry == AOPTX.TaxCountry.USATax && _taxVendor == 2)
            {
                _optionCodeId = Aoptx.GetOptionCodeId(_parentGroup, _taxYear, _taxEntity);
            }
            _sendToTaxOption = GetSendToTaxOption();

            _oldIndex = _index;
            _oldSendToTax = _sendToTax;
            _oldOptionCode = _optionCode;
        }

        /// <summary>
        /// The subgroup is read first to learn its parent's index, and the string overload then
        /// loads the parent's send-to-tax flag and option code by that index. The class ids stay as
        /// they were read from the subgroup row.
        /// </summary>
        public void Load_EditSubGroup(int trialBalanceId, int groupingListId, int groupId)
        {
            _groupOption = GroupPropertyOption.EditSubGroup;
            TrialBalanceId = trialBalanceId;
            _groupingListId = groupingListId;
            _groupId = groupId;

            LoadGroupFromDb();
            LoadParentGroupFromDb(_parentGroup);
            LoadGroupingListFromDb();

            // need option code for R form
            if (IsTaxGrouping && _taxCountry == AOPTX.TaxCountry.USATax && _taxVendor == 2)
            {
                _optionCodeId = Aoptx.GetOptionCodeId(_parentGroup, _taxYear, _taxEntity);
            }
            _sendToTaxOption = GetSendToTaxOption();

            _oldIndex = _index;
            _oldSendToTax = _sendToTax;
            _oldOptionCode = _optionCode;
        }

        /// <summary>
        /// Load group from database using current tb file id
        /// </summary>
        private void LoadGroupFromDb()
        {
            DataSet ds = _accessDataLayer.SelectAllGroupingByUID(TrialBalanceId, _groupId);

            // An empty result leaves every field unchanged rather than clearing it.
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];

                // set the globals
                var grpLevel = Convert.ToInt32(dr["grpLevel"]);
                _parentGroup = Convert.ToString(dr["RootID1"]);
                _index = Convert.ToString(grpLevel == 1 ? dr["RootID1"] : dr["RootID2"]);
                _description = Convert.ToString(dr["Name"]);
                _accountClassId = Convert.IsDBNull(dr["AccClassID"]) ? 0 : Convert.ToInt32(dr["AccClassID"]);
                _ratioClassId = Convert.IsDBNull(dr["RatioClassID"]) ? 0 : Convert.ToInt32(dr["RatioClassID"]);
                // Fills in the account class from the ratio class when only the ratio class is
                // stored.
                _accountClassId = VerifyAccountClassId(_ratioClassId);

                // _parentGroup was set a few lines earlier, so IsZGroup already reflects this row;
                // a Z group reads as not sent to tax even when its bDetail is F.
                _sendToTax = !GlobalFunctions.IsT(Convert.ToString(dr["bDetail"])) && !IsZGroup;
                _optionCode = Convert.IsDBNull(dr["optioncode"]) ? string.Empty : Convert.ToString(dr["OptionCode"]);
            }
        }

        /// <summary>
        /// Load parent group from database using current tb file id and index
        /// </summary>
        private void LoadParentGroupFromDb(string parentGroup)
        {
            // An empty parent index skips the lookup. Only a level-1 row is used, and unlike the
            // int overload this one leaves the class ids alone.
            if (!string.IsNullOrEmpty(parentGroup))
            {
                DataSet ds = _accessDataLayer.SelectAllGroupingByIDFirstLevelIndex(TrialBalanceId, _groupingListId, parentGroup);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];

                    if (Convert.ToInt32(dr["grpLevel"]) == 1) // top level
                    {
                        // set the globals
                        _parentSendToTax = !GlobalFunctions.IsT(Convert.ToString(dr["bDetail"])) && !IsZGroup;
                        _parentOptionCode = Convert.IsDBNull(dr["optioncode"]) ? string.Empty : Convert.ToString(dr["OptionCode"]);
                    }
                }
            }
        }

        /// <summary>
        /// Load parent group from database using current tb file id and parent group UID
        /// </summary>
        private void LoadParentGroupFromDb(int parentGroupId)
        {
            // Any id of 0 or above is queried. Only a level-1 row sets the parent's index, flag,
            // option code and classes; a level-2 row leaves them untouched.
            if (parentGroupId >= 0)
            {
                DataSet ds = _accessDataLayer.SelectAllGroupingByUID(TrialBalanceId, parentGroupId);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];

                    if (Convert.ToInt32(dr["grpLevel"]) == 1) // top level
                    {
                        // set the globals
                        _parentGroup = Convert.ToString(dr["RootID1"]);
                        _parentSendToTax = !GlobalFunctions.IsT(Convert.ToString(dr["bDetail"])) && !IsZGroup;
                        _parentOptionCode = Convert.IsDBNull(dr["optioncode"]) ? string.Empty : Convert.ToString(dr["OptionCode"]);
                        // A missing class on the parent becomes 0 here, which means no class.
                        _accountClassId = Convert.IsDBNull(dr["AccClassID"]) ? 0 : Convert.ToInt32(dr["AccClassID"]);
                        _ratioClassId = Convert.IsDBNull(dr["RatioClassID"]) ? 0 : Convert.ToInt32(dr["RatioClassID"]);
                        _accountClassId = VerifyAccountClassId(_ratioClassId);
                    }
                }
            }
        }

        private void LoadGroupingListFromDb()
        {
            // get more information about this current grouping list
            DataSet ds = DAL_GroupProperties.DAL_GetGroupingList(_groupingListId, TrialBalanceId, _accessDataLayer);

            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];

                _taxEntity = Convert.ToInt32(dr["iTax"]);

                // is tax grouping
                if (Convert.ToInt32(dr["iTax"]) > 0)
                {
                    _taxCountry = Aoptx.GetTaxCountry(_taxEntity);
                    _taxVendor = Convert.ToInt32(dr["VendorTypeID"]);
                    _taxYear = Convert.ToInt32(dr["iyear"]);

                    if (!(dr["iM3Status"] is DBNull))
                    {
                        _groupingListM3Enabled = Convert.ToInt32(dr["iM3Status"]) == 1;
                    }
                }
            }
        }

        /// <summary>
        /// USA and Australian lists ask AOPTX, passing the stored guid strings through explicit
        /// casts to the Infrastructure guid types. Canadian lists, and any other country value, get
        /// SendToTax1.
        /// </summary>
        private AOPTX.SendToTaxOption GetSendToTaxOption()
        {
            switch (_taxCountry)
            {
                case AOPTX.TaxCountry.USATax:
                case AOPTX.TaxCountry.AUSTax:
                    return Aoptx.GetSendToTax((Infrastructure.BinderGuid)BinderGuid, (Infrastructure.WorkpaperGuid)WorkpaperGuid, _groupingListId, _parentGroup);

                case AOPTX.TaxCountry.CanTax:
                    return AOPTX.SendToTaxOption.SendToTax1;

                default:
                    return AOPTX.SendToTaxOption.SendToTax1;
            }
        }

        /// <summary>
        /// Inserts at position 0 so the blank entry is listed first. The AccClass column is filled
        /// only for ratio class tables.
        /// </summary>
        private static void InsertEmptyRow(ref DataSet ds, bool isAccountClass)
        {
            DataRow newRow = ds.Tables[0].NewRow();

            newRow["UID"] = 0;
            newRow["Abbrev"] = string.Empty;
            newRow["Name"] = string.Empty;

            if (!isAccountClass)
            {
                newRow["AccClass"] = 0;
            }

            ds.Tables[0].Rows.InsertAt(newRow, 0);
        }

        /// <summary>
        /// Get first level group sequence
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        private int GetSequence(int groupId)
        {
            // A group id of 0 skips the query and starts at 1.
            if (groupId != 0)
            {
                DataSet ds = DAL_GroupProperties.DAL_GetGroupingMaxSequence(groupId.ToString(), _groupingListId, TrialBalanceId, _accessDataLayer);
                return GetNextSequence(ds);
            }
            return 1;
        }

        /// <summary>
        /// Get sub group sequence
        /// </summary>
        /// <param name="firstLevelIndex"></param>
        /// <returns></returns>
        private int GetSequence(string firstLevelIndex)
        {
            DataSet ds = DAL_GroupProperties.DAL_GetGroupingMaxSequence(_groupingListId, firstLevelIndex, TrialBalanceId, _accessDataLayer);
            return GetNextSequence(ds);
        }

        /// <summary>
        /// Parses dataset for max sequence number to use
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        private int GetNextSequence(DataSet ds)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];
                if (!Convert.IsDBNull(dr[0]))
                {
                    return Convert.ToInt32(Convert.ToDouble(dr[0]) + 1);
                }
                return 1;
            }
            return 1;
        }

        /// <summary>
        /// Reports failure by throwing ErrorMessageException with a message id, so it only ever
        /// returns true. The checks run in order: blank index, invalid characters, tax subgroup
        /// format, duplicate index, blank description. The first failure wins.
        /// </summary>
        public bool ValidateInput()
        {
            if (_index.Length == 0)
            {
                throw new ErrorMessageException(MessageId.BlankIndex, MsgBoxStyle.Critical);
            }

            if (InvalidCharacters.IsInvalidGroupIndex(_index) > 0)
            {
                throw new ErrorMessageException(MessageId.InvalidIndex, MsgBoxStyle.Critical);
            }
            if (_groupOption == GroupPropertyOption.AddSubGroup || _groupOption == GroupPropertyOption.EditSubGroup)
            {
                if (IsTaxGrouping && !IsValidTaxSubGroupIndex(_index))
                {
                    throw new ErrorMessageException(MessageId.InvalidSubGroupIndex, MsgBoxStyle.Information);
                }
            }
            // && binds tighter than ||, so AddGroup always checks for duplicates while EditGroup
            // checks only when the index changed, the same rule the next block spells out with
            // parentheses.
            if (_groupOption == GroupPropertyOption.AddGroup || _groupOption == GroupPropertyOption.EditGroup && IndexChanged)
            {
                if (IsGroupIndexExisting(_index))
                {
                    throw new ErrorMessageException(MessageId.GroupIndexExists, MsgBoxStyle.Information);
                }
            }
            if (_groupOption == GroupPropertyOption.AddSubGroup ||
                (_groupOption == GroupPropertyOption.EditSubGroup && IndexChanged))
            {
                if (IsSubGroupIndexExisting(_index))
                {
                    throw new ErrorMessageException(MessageId.GroupIndexExists, MsgBoxStyle.Information);
                }
            }
            if (_description.Length == 0)
            {
                throw new ErrorMessageException(MessageId.BlankDescription, MsgBoxStyle.Critical);
            }
            return true;
        }

        /// <summary>
        /// The index must have exactly one dot, with a number after it in the current culture. For
        /// example, 100.5 passes, while 100, 1.2.3, 100.a and 100. all fail. The part before the
        /// dot is not checked.
        /// </summary>
        private bool IsValidTaxSubGroupIndex(string index)
        {
            if (index.IndexOf('.') == -1)
            {
                return false;
            }

            var items = index.Split('.');
            if (items.Length != 2)
            {
                return false;
            }

            double result;
            return double.TryParse(items[1], NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out result);
        }

        /// <summary>
        /// Counts matching first-level indexes in this grouping list; any count above 0 means a
        /// duplicate. This assumes the count query always returns a row.
        /// </summary>
        private bool IsGroupIndexExisting(string index)
        {
            DataSet ds = DAL_GroupProperties.DAL_GetGroupingCount(index, _groupingListId, TrialBalanceId, _accessDataLayer);
            return Convert.ToDouble(ds.Tables[0].Rows[0][0]) > 0;
        }

        /// <summary>
        /// The duplicate check is scoped to the current parent's index, so the same subgroup index
        /// may exist under a different parent. The index is escaped for SQL before it is passed
        /// down.
        /// </summary>
        private bool IsSubGroupIndexExisting(string index)
        {
            DataSet ds = DAL_GroupProperties.DAL_GetGroupingCount(_parentGroup, GlobalFunctions.EscapeForSql(index), _groupingListId, TrialBalanceId, _accessDataLayer);
            return Convert.ToDouble(ds.Tables[0].Rows[0][0]) > 0;
        }

        /// <summary>
        /// Looks up the owning account class only when no account class is set but a ratio class
        /// is. For example, with account class 0 and ratio class 7, it returns the
        /// AccountClassIntID from the first row for ratio 7. This requires at least one row and an
        /// int column value. Otherwise the current _accountClassId is returned unchanged.
        /// </summary>
        private int VerifyAccountClassId(int ratioClassId)
        {
            // verify account class is valid
            if (_accountClassId == 0 && ratioClassId != 0)
            {
                // update Account Class purposefully
                DataSet ds = DAL_GroupProperties.DAL_GetAccountClassByRatioId(ratioClassId, TrialBalanceId, _accessDataLayer);
                return (int)ds.Tables[0].Rows[0]["AccountClassIntID"];
            }
            return _accountClassId;
        }

        #endregion
        /// <summary>
        /// An exact, case-sensitive match on the parent index Z; it is read while rows are loaded,
        /// so _parentGroup must already be set.
        /// </summary>
        public bool IsZGroup
        {
            get
            {
                return _parentGroup == "Z";
            }
        }

        public string BinderGuid { get; set; }
        public string WorkpaperGuid { get; set; }
    }
}
