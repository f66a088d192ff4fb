/*
 * Edits the account types, account classes and ratio classes of one trial balance in a binder, and
 * serves them to grids as DataSets. Assigning TrialBalanceGuid is the pivot: it calls
 * ProcessUnloadShareTB on the previous editable trial balance, reconfigures _accessDataLayer and
 * TrialBalanceIntID, and recomputes IsTrialBalanceReadOnly. Every data method depends on that
 * assignment having happened. The Validate*Cell methods dispatch by column name and report
 * failures through the ref error string. The Add, Update and Delete methods write straight through
 * to the data layer and set Changed. Dispose calls ProcessUnloadShareTB for the current trial
 * balance.
 */
using System;
using System.Data;
using Galdalin.Common.InteropServices.StdOle.COMStructures;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.BL.Models
{
    public class ClassificationsModel : IDisposable
    {

        /// <summary>
        /// Assigned only by AoDB.Configure through a ref argument when the trial balance guid
        /// changes; it stays null if the constructor is given the empty guid, because the setter
        /// then sees no change.
        /// </summary>
        private AccessDataLayer _accessDataLayer;
        private TBLiveEditMgr _tbLiveEditMgr;
        public string BinderGuid;
        /// <summary>
        /// Starts as the empty guid, so the constructor's assignment of any non-empty guid counts
        /// as a change and configures the data layer.
        /// </summary>
        private WorkpaperGuid _trialBalanceGuid;
        public int ClassificationType;
        public bool FromAdvancedWindow;
        private bool _isTrialBalanceReadOnly;
        private bool _changed;
        /// <summary>
        /// Holds -1 until AoDB.Configure writes it by ref; every data layer call is keyed by it.
        /// </summary>
        public int TrialBalanceIntID;

        public ClassificationsModel(BinderGuid binderGuid, WorkpaperGuid trialBalanceGuid, bool fromAdvanceWindow = false)
        {
            // The field defaults must be set before the TrialBalanceGuid setter runs below,
            // because the setter compares against the old guid and reads IsTrialBalanceReadOnly.
            TrialBalanceIntID = -1;
            _tbLiveEditMgr = new TBLiveEditMgr();
            _trialBalanceGuid = (WorkpaperGuid)string.Empty;
            // Starting as read-only keeps the setter from calling ProcessUnloadShareTB for the
            // empty initial guid, since it unloads only when the old trial balance was editable.
            IsTrialBalanceReadOnly = true;
            // The manager must be initialized before the TrialBalanceGuid setter, which calls
            // ProcessComboBoxShareTB on it.
            _tbLiveEditMgr.Initialize(binderGuid, trialBalanceGuid);
            // BinderGuid must be assigned before TrialBalanceGuid, because the setter passes it to
            // Configure, IsCarbon and the share calls.
            BinderGuid = binderGuid;

            TrialBalanceGuid = trialBalanceGuid;
            FromAdvancedWindow = fromAdvanceWindow;
        }

        public WorkpaperGuid TrialBalanceGuid
        {
            get { return _trialBalanceGuid; }
            // The backing field is written only inside the handler, and only when the new value
            // differs from the current one.
            set { HandleTrialBalanceGuidChanging(_trialBalanceGuid, value); }
        }

        public bool IsTrialBalanceReadOnly
        {
            get { return _isTrialBalanceReadOnly; }
            private set { _isTrialBalanceReadOnly = value; }
        }

        public bool Changed
        {
            get { return _changed; }
            private set { _changed = value; }
        }

        public void Dispose()
        {
            try
            {
                // Setting the manager to null afterwards makes a second Dispose call do nothing.
                if (_tbLiveEditMgr != null)
                {
                    _tbLiveEditMgr.ProcessUnloadShareTB(BinderGuid, TrialBalanceGuid); 
                    _tbLiveEditMgr = null;
                }
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        private void HandleTrialBalanceGuidChanging(WorkpaperGuid oldTrialBalanceGuid, WorkpaperGuid newTrialBalanceGuid)
        {

            // Assigning the same guid again does nothing, so the current share and data layer are
            // kept.
            if (oldTrialBalanceGuid != newTrialBalanceGuid)
            {
                // Only an editable old trial balance went through ProcessComboBoxShareTB, so only
                // that case is unloaded.
                if (!IsTrialBalanceReadOnly)
                {
                    _tbLiveEditMgr.ProcessUnloadShareTB(BinderGuid, oldTrialBalanceGuid); 
                }

                // The field is updated before Configure because the next lines read the
                // TrialBalanceGuid property, which returns this field.
                _trialBalanceGuid = newTrialBalanceGuid;

                // Fills TrialBalanceIntID and _accessDataLayer by ref for the new trial balance.
                AoDB.Configure(BinderGuid, TrialBalanceGuid, ref TrialBalanceIntID, ref _accessDataLayer);
                // A carbon trial balance is always read-only. Otherwise it is editable only when
                // ProcessComboBoxShareTB returns true; for example, a non-carbon trial balance
                // whose share call returns false ends up read-only.
                IsTrialBalanceReadOnly = WorkpaperEntityQueries.IsCarbon(BinderGuid, TrialBalanceGuid);
                if (!IsTrialBalanceReadOnly)
                {
                    IsTrialBalanceReadOnly = !_tbLiveEditMgr.ProcessComboBoxShareTB(BinderGuid, TrialBalanceGuid); 
                }
            }
        }

        /// <summary>
        /// Builds a single-table DataSet with string ID and Name columns, one row per non-trashed
        /// trial balance, sorted by Index and then by Name.
        /// </summary>
        public DataSet GetTrialBalances()
        {
            var trialBalances = new DataSet();
            trialBalances.Tables.Add("TrialBalance");
            trialBalances.Tables[0].Columns.Add("ID");
            trialBalances.Tables[0].Columns.Add("Name");
            using (var context = Context.Instance)
            {
                var binder = context.GetBinder(BinderGuid);
                // When the binder is not found, an empty table is returned.
                if (binder != null)
                    foreach (var trialBalance in binder.GetTrialBalanceWorkpapers()
                        .Where(tb => !tb.IsTrash)
                        .OrderBy(tb => tb.Index)
                        .ThenBy(tb => tb.Name))
                    {
                        var newRow = trialBalances.Tables[0].NewRow();
                        newRow["ID"] = (string)(Galdalin.CommonLibrary.Infrastructure.EntityGuid)trialBalance.WorkpaperGuid;
                        // A non-empty Index is prefixed with a space, so Index "A" and Name "Cash"
                        // become "A Cash"; with an empty Index the Name is used alone.
                        newRow["Name"] = string.IsNullOrEmpty(trialBalance.Index)
                            ? trialBalance.Name
                            : $"{trialBalance.Index} {trialBalance.Name}";
                        trialBalances.Tables[0].Rows.Add(newRow);
                    }
            }
            // Accepting changes marks the rows Unchanged, so the new rows do not show up as
            // pending additions.
            trialBalances.AcceptChanges();
            return trialBalances;
        }

        /// <summary>
        /// Swaps the second and third rows returned by the DAL, column by column, so they appear in
        /// the other order. Fewer than three rows throws an index exception.
        /// </summary>
        public DataSet GetAccountTypes()
        {
            var accountTypes = DAL_Classifications.DAL_GetAccountTypes(_accessDataLayer, TrialBalanceIntID);
            foreach (DataColumn column in accountTypes.Tables[0].Columns)
            {
                var currentValue = accountTypes.Tables[0].Rows[1][column];
                accountTypes.Tables[0].Rows[1][column] = accountTypes.Tables[0].Rows[2][column];
                accountTypes.Tables[0].Rows[2][column] = currentValue;
            }
            // Accepting changes keeps the swap from showing up as row edits.
            accountTypes.AcceptChanges();
            return accountTypes;
        }

        public DataSet GetAccountClasses()
        {
            // Resequencing writes to the database, so it runs only when the trial balance is
            // editable; read-only callers get the stored order as it is.
            if (!IsTrialBalanceReadOnly)
            {
                DAL_Classifications.DAL_ReSequenceAccountClass(_accessDataLayer, TrialBalanceIntID);
            }
            return DAL_Classifications.DAL_GetAccountClasses(_accessDataLayer, TrialBalanceIntID);
        }

        public DataSet GetRatioClasses()
        {
            return DAL_Classifications.DAL_GetRatioClasses(_accessDataLayer, TrialBalanceIntID);
        }

        /// <summary>
        /// Only the Description column is checked, and every other column passes. Any exception is
        /// traced, its message is put into error, and false is returned.
        /// </summary>
        public bool ValidateAccountTypeCell(string column, object value, bool isNewRow, ref string error)
        {
            try
            {
                switch (column)
                {
                    case "Description":
                        return ValidateAccountTypeDescription(value as string, isNewRow, ref error);

                }
                return true;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                error = exception.Message;
                return false;
            }
        }

        public bool ValidateAccountTypeDescription(string value, bool isNewRow, ref string error)
        {

            // Unlike the class validators, an empty description is rejected even on a new row.
            if (string.IsNullOrEmpty(value))
            {
                error = Localizer.GetMessage(MessageId.FieldMustNotBeEmpty);
                return false;
            }
            // A result greater than zero from IsInvalidTBName is treated as invalid text.
            if (InvalidCharacters.IsInvalidTBName(value) > 0)
            {
                error = Localizer.GetMessage(MessageId.NamingError_0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A row counts as empty only when Abbreviation and Description are both empty strings and
        /// AccountTypeIntId is DBNull; a DBNull text column also reads as empty through ToString.
        /// </summary>
        public bool IsAccountClassEmpty(DataRow accountClass)
        {
            if (!string.IsNullOrEmpty(accountClass["Abbreviation"].ToString()))
                return false;
            if (!string.IsNullOrEmpty(accountClass["Description"].ToString()))
                return false;
            if (accountClass["AccountTypeIntId"].GetType() != typeof(DBNull))
                return false;
            return true;
        }

        public bool ValidateAccountClassCell(string column, object value, bool isNewRow, ref string error)
        {
            try
            {
                switch (column)
                {
                    case "Abbreviation":
                        return ValidateAccountClassAbbreviation(value as string, isNewRow, ref error);
                    case "Description":
                        return ValidateAccountClassDescription(value as string, isNewRow, ref error);
                    case "AccountTypeIntId":
                        // The value must be a boxed short; any other boxed type throws
                        // InvalidCastException, which the catch below turns into a validation
                        // error.
                        return ValidateAccountClassAccountType(value != null && !(value is DBNull) ? (short?)value : null, isNewRow, ref error);
                }
                return true;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                error = exception.Message;
                return false;
            }
        }

        public bool ValidateAccountClassAbbreviation(string value, bool isNewRow, ref string error)
        {
            // An empty value is rejected only on existing rows. On a new row it falls through to
            // the character and duplicate checks.
            if (string.IsNullOrEmpty(value) && !isNewRow)
            {
                error = Localizer.GetMessage(MessageId.AbbrevMustNotBeEmpty);
                return false;
            }
            if (InvalidCharacters.IsInvalidTBName(value) > 0)
            {
                error = Localizer.GetMessage(MessageId.NamingError_2);
                return false;
            }

            // Duplicates are checked against the classes stored for this trial balance.
            if (_accessDataLayer.IsDuplicateClassAbbrev(TrialBalanceIntID, value))
            {
                // SPrintF puts the offending abbreviation into the localized message.
                error = mdlPrintF.SPrintF(Localizer.GetMessage(MessageId.Class_0_Exists_1),value);
                return false;
            }
            return true;
        }

        public bool ValidateAccountClassDescription(string value, bool isNewRow, ref string error)
        {

            if (string.IsNullOrEmpty(value) && !isNewRow)
            {
                error = Localizer.GetMessage(MessageId.fmClassification_VLdAccountDesc);
                return false;
            }
            if (InvalidCharacters.IsInvalidTBName(value) > 0)
            {
                error = Localizer.GetMessage(MessageId.NamingError_3);
                return false;
            }

            if (_accessDataLayer.IsDuplicateClassDesc(TrialBalanceIntID, value))
            {
                error = mdlPrintF.SPrintF(Localizer.GetMessage(MessageId.Description_0_Exists_1),value);
                return false;
            }
            return true;
        }

        public bool ValidateAccountClassAccountType(short? value, bool isNewRow, ref string error)
        {
            // A missing account type is allowed only while the row is new.
            if (!value.HasValue && !isNewRow)
            {
                error = Localizer.GetMessage(MessageId.MustSelectAccountType);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the same emptiness rule as IsAccountClassEmpty, with AccountClassIntId as the link
        /// column.
        /// </summary>
        public bool IsRatioClassEmpty(DataRow ratioClass)
        {
            if (!string.IsNullOrEmpty(ratioClass["Abbreviation"].ToString()))
                return false;
            if (!string.IsNullOrEmpty(ratioClass["Description"].ToString()))
                return false;
            if (ratioClass["AccountClassIntId"].GetType() != typeof(DBNull))
                return false;
            return true;
        }

        public bool ValidateRatioClassCell(string column, object value, bool isNewRow, ref string error)
        {
            try
            {
                switch (column)
                {
                    case "Abbreviation":
                        return ValidateRatioClassAbbreviation(value as string, isNewRow, ref error);
                    case "Description":
                        return ValidateRatioClassDescription(value as string, isNewRow, ref error);
                    case "AccountClassIntId":
                        // Here the link value must be a boxed int, unlike the short used for
                        // account classes.
                        return ValidateRatioClassAccountClass(value != null && !(value is DBNull) ? (int?)value : null, isNewRow, ref error);
                }
                return true;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                error = exception.Message;
                return false;
            }
        }
        
        public bool ValidateRatioClassAbbreviation(string value, bool isNewRow, ref string error)
        {
            // An empty value is rejected only on existing rows, as for account class
            // abbreviations.
            if (string.IsNullOrEmpty(value) && !isNewRow)
            {
                error = Localizer.GetMessage(MessageId.RatioAbbrevMustNotBeEmpty);
                return false;
            }
            if (InvalidCharacters.IsInvalidTBName(value) > 0)
            {
                error = Localizer.GetMessage(MessageId.NamingError_2);
                return false;
            }

            if (_accessDataLayer.IsDuplicateRatioAbbrev(TrialBalanceIntID, value))
            {
                error = mdlPrintF.SPrintF(Localizer.GetMessage(MessageId.Ratio_0_Exists_1),value);
                return false;
            }
            return true;
        }

        public bool ValidateRatioClassDescription(string value, bool isNewRow, ref string error)
        {

            if (string.IsNullOrEmpty(value) && !isNewRow)
            {
                error = Localizer.GetMessage(MessageId.fmClassification_VLdRatioDesc);
                return false;
            }
            if (InvalidCharacters.IsInvalidTBName(value) > 0)
            {
                error = Localizer.GetMessage(MessageId.fmClassification_InvalidRatioDesc);
                return false;
            }

            // Duplicates are checked against the ratio classes stored for this trial balance.
            if (_accessDataLayer.IsDuplicateRatioDesc(TrialBalanceIntID, value))
            {
                error = mdlPrintF.SPrintF(Localizer.GetMessage(MessageId.RatioDescription_0_Exists_1),value);
                return false;
            }
            return true;
        }

        public bool ValidateRatioClassAccountClass(int? value, bool isNewRow, ref string error)
        {
            // A missing account class is allowed only while the row is new.
            if (!value.HasValue && !isNewRow)
            {
                error = Localizer.GetMessage(MessageId.MustSelectRatioClass);
                return false;
            }
            return true;
        }

        public void UpdateAccountType(DataRow accountType)
        {
            // The row is matched by its Name column, and only Description is written.
            DAL_Classifications.DAL_UpdateAccountTypeByName(_accessDataLayer, TrialBalanceIntID, accountType["Name"].ToString(), accountType["Description"].ToString());
            Changed = true;
        }

        public void AddAccountClass(DataRow accountClass)
        {
            // The insert returns the new id, which is stored back into the row. AccountTypeIntId
            // and Sequence must hold boxed shorts; DBNull there throws before anything is
            // inserted.
            accountClass["AccountClassIntId"] = _accessDataLayer.InsertAndGetAccountClassNextUID(
                "USP_TB_BIN_AccountClassIns",
                TrialBalanceIntID,
                accountClass["Abbreviation"].ToString(),
                accountClass["Description"].ToString(),
                (short)accountClass["AccountTypeIntId"],
                (short)accountClass["Sequence"]);
            // The row is marked Unchanged once it holds the database id.
            accountClass.AcceptChanges();
            Changed = true;
        }

        public void UpdateAccountClass(DataRow accountClass)
        {
            DAL_Classifications.DAL_UpdateAccountClass(
                _accessDataLayer,
                TrialBalanceIntID,
                (int)accountClass["AccountClassIntId"],
                accountClass["Abbreviation"].ToString(),
                accountClass["Description"].ToString(),
                !(accountClass["AccountTypeIntId"] is DBNull) ? (short?)accountClass["AccountTypeIntId"] : null);
            Changed = true;
        }


        /// <summary>
        /// Exchanges the Sequence values of two rows in the database and in the rows. For example,
        /// first at 3 and second at 4 leaves first at 4 and second at 3.
        /// </summary>
        public void UpdateAccountClassSequence(DataRow firstAccountClass, DataRow secondAccountClass)
        {
            var firstAccountClassIntId = (int)firstAccountClass["AccountClassIntId"];
            var firstAccountClassSequence = (short)firstAccountClass["Sequence"];
            var secondAccountClassIntId = (int)secondAccountClass["AccountClassIntId"];
            var secondAccountClassSequence = (short)secondAccountClass["Sequence"];
            // Both original sequences are read before either write, so the second update still
            // uses the first row's old value.
            DAL_Classifications.DAL_UpdateAccountClassSequence(_accessDataLayer, TrialBalanceIntID, firstAccountClassIntId, secondAccountClassSequence);
            DAL_Classifications.DAL_UpdateAccountClassSequence(_accessDataLayer, TrialBalanceIntID, secondAccountClassIntId, firstAccountClassSequence);
            firstAccountClass["Sequence"] = secondAccountClassSequence;
            // Each row is accepted after its change, so the exchange leaves no pending edits.
            firstAccountClass.AcceptChanges();
            secondAccountClass["Sequence"] = firstAccountClassSequence;
            secondAccountClass.AcceptChanges();
            Changed = true;
        }

        /// <summary>
        /// Returns true only when the class was deleted. Counting through GetAccountClasses also
        /// resequences the classes when the trial balance is editable.
        /// </summary>
        public bool DeleteAccountClass(int accountClassIntId)
        {
            // The last remaining class cannot be deleted; the user is told so and nothing changes.
            if (GetAccountClasses().Tables[0].Rows.Count <= 1)
            {
                MessageBox.Show(Localizer.GetMessage(MessageId.CannotRvdAllClasses), Localizer.GetMessage(MessageId.msg_AccessLibrary_Title), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // The confirmation text differs when ratio classes are linked to this class; only a
            // Yes answer deletes.
            if (MessageBox.Show(_accessDataLayer.IsClassHasRatio(TrialBalanceIntID, accountClassIntId) ?
               Localizer.GetMessage(MessageId.fmClassification_MsgRvdClassAssRatio) :
               Localizer.GetMessage(MessageId.fmClassification_MsgRvdClass), Localizer.GetMessage(MessageId.msg_AccessLibrary_Title),
               MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                DAL_Classifications.DAL_DeleteAccountClass(_accessDataLayer, TrialBalanceIntID, accountClassIntId);
                Changed = true;
                return true;
            }
            return false;
        }

        public void AddRatioClass(DataRow ratioClass)
        {
            // The returned id is written into the row before it is accepted. AccountClassIntId
            // must be a boxed int here.
            ratioClass["RatioClassIntId"] = _accessDataLayer.InsertAndGetRatioClassNextUID(
                "USP_TB_Bin_RatioClassIns",
                TrialBalanceIntID,
                ratioClass["Abbreviation"].ToString(),
                ratioClass["Description"].ToString(),
                (int)ratioClass["AccountClassIntId"]);
            ratioClass.AcceptChanges();
            Changed = true;
        }

        public void UpdateRatioClass(DataRow ratioClass)
        {
            // Ratio class and account class ids are both unboxed as int, so DBNull in either
            // throws.
            DAL_Classifications.DAL_UpdateRatioClass(
                _accessDataLayer,
                TrialBalanceIntID,
                (int)ratioClass["RatioClassIntId"],
                ratioClass["Abbreviation"].ToString(),
                ratioClass["Description"].ToString(),
                (int)ratioClass["AccountClassIntId"]);
            Changed = true;
        }

        public bool DeleteRatioClass(int ratioClassIntId)
        {
            // The last remaining ratio class cannot be deleted, mirroring the rule for account
            // classes.
            if (GetRatioClasses().Tables[0].Rows.Count <= 1)
            {
                MessageBox.Show(Localizer.GetMessage(MessageId.CannotRvdAllRatios), Localizer.GetMessage(MessageId.msg_AccessLibrary_Title), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // The confirmation uses the same message as an account class deletion; only a Yes
            // answer deletes and returns true.
            if (MessageBox.Show(Localizer.GetMessage(MessageId.fmClassification_MsgRvdClass), Localizer.GetMessage(MessageId.msg_AccessLibrary_Title),
               MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                DAL_Classifications.DAL_DeleteRatioClass(_accessDataLayer, TrialBalanceIntID, ratioClassIntId);
                Changed = true;
                return true;
            }
            return false;
        }

    }
}
