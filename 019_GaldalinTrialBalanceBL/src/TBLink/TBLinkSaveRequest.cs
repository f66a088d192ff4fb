/*
 * Saves a named trial balance link formula through DAL_TBLinkSave and the data access layer,
 * choosing between updating a stored formula and inserting a new one. A request is built either
 * empty or copied from a TBLinkSavedFormulasModel, then passed to SaveFormulaAction, which stores
 * it in the static _saveRequest field that every private helper reads. When OpenView is true it
 * optionally deletes by name and then updates; otherwise it counts the name and either updates by
 * name or inserts a record. Each step runs inside a FunctionTimer.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.DAL.COMInterop;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public class TBLinkSaveRequest
    {
        public string BinderGuid { get; set; }
        public string TbWorkpaperGuid { get; set; }
        public bool OpenView { get; set; }
        public AccessDataLayer DataAccessLayer { get; set; }
        public string TrialBalanceName { get; set; }
        public int TrialBalanceIntId { get; set; }
        public string FormulaName { get; set; }
        public string FormulaDescription { get; set; }
        public string Formula { get; set; }
        public string OldFormulaName { get; set; }
        public string FormulaUid { get; set; }
        
        /// <summary>
        /// Holds the request from the latest SaveFormulaAction call; the helpers take their values
        /// from here rather than from their own parameters.
        /// </summary>
        private static TBLinkSaveRequest _saveRequest;
        
        /// <summary>
        /// With no model, the strings start empty, the id is zero and DataAccessLayer stays null;
        /// with a model, every property, DataAccessLayer included, is copied across.
        /// </summary>
        public TBLinkSaveRequest(TBLinkSavedFormulasModel model = null)
        {
            if (model == null)
            {
                BinderGuid = string.Empty;
                TbWorkpaperGuid = string.Empty;
                OpenView= false;
                TrialBalanceName = string.Empty;
                TrialBalanceIntId = 0;
                FormulaName = string.Empty;
                FormulaDescription = string.Empty;
                Formula = string.Empty;
                OldFormulaName = string.Empty;
                FormulaUid = string.Empty;
                return;
            }
            
            BinderGuid = model.BinderGuid;
            TbWorkpaperGuid = model.TbWorkpaperGuid;
            OpenView = model.OpenView;
            DataAccessLayer = model.DataAccessLayer;
            TrialBalanceName = model.TrialBalanceName;
            TrialBalanceIntId = model.TrialBalanceIntId;
            FormulaName = model.FormulaName;
            FormulaDescription = model.FormulaDescription;
            Formula = model.Formula;
            OldFormulaName = model.OldFormulaName;
            FormulaUid = model.FormulaUid;
        }

        /// <summary>
        /// The overwrite flag is read only in the OpenView branch, where DeleteFormulaByName runs
        /// before UpdateFormula, which is also given OldFormulaName.
        /// </summary>
        public static void SaveFormulaAction(TBLinkSaveRequest saveRequest, bool overwrite)
        {
            using (new FunctionTimer())
            {
                // This must be assigned before any helper runs, since each helper dereferences
                // _saveRequest.
                _saveRequest = saveRequest;
                if (_saveRequest.OpenView)
                {
                    if (overwrite)
                        DeleteFormulaByName();

                    UpdateFormula();
                }
                else
                {
                    SaveNewFormula(_saveRequest.TrialBalanceIntId, _saveRequest.Formula, _saveRequest.FormulaName,
                        _saveRequest.FormulaDescription);
                }
            }
        }

        private static void UpdateFormula()
        {
            using (new FunctionTimer())
            {
                DAL_TBLinkSave.UpdateFormula(_saveRequest.TrialBalanceIntId, _saveRequest.Formula,
                    _saveRequest.FormulaName, _saveRequest.FormulaDescription, _saveRequest.OldFormulaName,
                    _saveRequest.DataAccessLayer);
            }
        }

        /// <summary>
        /// This method for Rename Formula and Overwrite in existing formula
        /// </summary>
        private static void DeleteFormulaByName()
        {
            using (new FunctionTimer())
            {
                DAL_TBLinkSave.DeleteFormulaByName(_saveRequest.TrialBalanceIntId, _saveRequest.FormulaName,
                    _saveRequest.DataAccessLayer);
            }
        }

        private static void SaveNewFormula(int tbIntId, string formula, string formulaName, string formulaDescription)
        {
            using (new FunctionTimer())
            {
                // A name that is already counted takes the UpdateFormulaByName path instead of
                // inserting a second record.
                if (IsFormulaNameUsed(formulaName))
                {
                    DAL_TBLinkSave.UpdateFormulaByName(_saveRequest.TrialBalanceIntId, _saveRequest.Formula,
                        _saveRequest.FormulaName, _saveRequest.FormulaDescription, _saveRequest.DataAccessLayer);
                }
                else
                {
                    AddFormulaRecord(_saveRequest.TrialBalanceIntId, _saveRequest.Formula, _saveRequest.FormulaName,
                        _saveRequest.FormulaDescription);
                }
            }
        }

        private static bool IsFormulaNameUsed(string formulaName)
        {
            using (new FunctionTimer())
            {
                // Reads the COUNT column of the first row of the first returned table, so a count
                // of 2 gives true and 0 gives false; the query is given only the name, not the
                // trial balance id.
                return Convert.ToInt32(DAL_TBLinkSave.GetFormulaCount(formulaName, _saveRequest.DataAccessLayer)
                    .Tables[0].Rows[0]["COUNT"]) > 0;
            }
        }

        private static void AddFormulaRecord(int tbIntId, string formula, string formulaName, string formulaDescription)
        {
            using (new FunctionTimer())
            {
                // A null or empty description stays empty, so Replace is never called on null.
                string description = string.Empty;
                if (!string.IsNullOrEmpty(formulaDescription))
                    description = formulaDescription.Replace("'", "''");

                // Each single quote is doubled, so it's becomes it''s; formulaName and formula
                // must be non-null here.
                _saveRequest.DataAccessLayer.InsertTrialBalanceLinkFormula(tbIntId, formulaName.Replace("'", "''"),
                    description, formula.Replace("'", "''"));
            }
        }
    }
}
