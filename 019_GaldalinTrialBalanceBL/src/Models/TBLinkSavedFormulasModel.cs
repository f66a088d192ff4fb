/*
 * Holds the state of one trial balance link formula save. The constructor copies the request
 * fields and the context's binder GUID, then has AoDB.Configure fill the data layer that loading
 * and deleting formulas use. Name, description, UID and the modified flag start empty or false, so
 * callers set them before ValidateFormulaConditions or DeleteFormula relies on them.
 */
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.BL.Models
{
    public class TBLinkSavedFormulasModel
    {
        public TBLinkSavedFormulasModel(ICommandContext commandContext, TBLinkSaveRequest saveRequest)
        {
            _commandContext = commandContext;
            BinderGuid = (string)_commandContext.BinderGuid;
            TbWorkpaperGuid = saveRequest.TbWorkpaperGuid;
            OpenView = saveRequest.OpenView;
            Formula = saveRequest.Formula;
            TrialBalanceName = saveRequest.TrialBalanceName;
            TrialBalanceIntId = saveRequest.TrialBalanceIntId;
            FormulaName = string.Empty;
            FormulaDescription = string.Empty;
            OldFormulaName = string.Empty;
            FormulaUid = string.Empty;
            FormulaInfoModified = false;
            // Properties cannot be passed by ref, so a local copy goes to Configure, and any value
            // Configure writes back into it is not copied to TrialBalanceIntId.
            int trialBalanceIntId = TrialBalanceIntId;
            // The readonly data layer field can be filled by ref only inside the constructor.
            // GetLinkFormulas and DeleteFormula read it afterwards.
            AoDB.Configure(BinderGuid, TbWorkpaperGuid, ref trialBalanceIntId, ref _accessDataLayer);
        }

        private readonly ICommandContext _commandContext;
        private readonly AccessDataLayer _accessDataLayer;
        public string BinderGuid { get; set; }
        public string TbWorkpaperGuid { get; set; }
        public bool OpenView { get; set; }
        public string TrialBalanceName { get; set; }
        public int TrialBalanceIntId { get; set; }
        public string FormulaName { get; set; }
        public string FormulaDescription { get; set; }
        public string Formula { get; set; }
        public string OldFormulaName { get; set; }
        public string FormulaUid { get; set; }
        public bool FormulaInfoModified { get; set; }
        public AccessDataLayer DataAccessLayer => _accessDataLayer;
        public System.Data.DataSet GetLinkFormulas()
        {
            return DataAccessLayer.GetTrialBalanceLinkFormula(TrialBalanceIntId);
        }

        public void DeleteFormula()
        {
            // Deletes by FormulaUid, which stays empty until a caller sets it.
            DAL_TBLinkSave.DeleteFormula(TrialBalanceIntId, FormulaUid, DataAccessLayer);
        }

        /// <summary>
        /// Returns true only when the formula has a name and no prompt is pending; otherwise it
        /// sets the message and box style to show. The empty-name check runs first, so an unnamed
        /// formula in a modified open view reports C1099 with a Critical box.
        /// </summary>
        public bool ValidateFormulaConditions(ref MessageId messageId, ref MsgBoxStyle style)
        {
            // check is formula is new
            if (FormulaName.CompareTo(string.Empty) == 0)
            {
                messageId = MessageId.C1099_ERR_FORMULA_0;
                style = MsgBoxStyle.Critical;
                return false;
            }
            // prompt if formula information has been modified after opening the formula view
            if (OpenView == true && FormulaInfoModified == true)
            {
                messageId = MessageId.C1273_Q_FORMAT_MOD_SAVE_0;
                style = MsgBoxStyle.YesNo;
                return false;
            }
            return true;
        }

    }
}
