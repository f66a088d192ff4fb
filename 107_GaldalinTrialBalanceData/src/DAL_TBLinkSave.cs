/*
 * Builds T-SQL batches for trial balance link formulas by formatting values into command text and
 * passing that text to AccessDataLayer.GetConnDataSetCI. The update and delete methods address a
 * formula by name or by id, always together with the trial balance internal id. The count query
 * checks a name across the whole TrialBalanceLinkFormula table. Every string value goes through
 * GlobalFunctions.EscapeForSql before it is wrapped in single quotes. The update and delete
 * methods discard the DataSet that comes back.
 */
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure;
using System.Data;
using System.Linq;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data
{
    public class DAL_TBLinkSave
    {
        public static void UpdateFormulaByName(int tbIntId, string formula, string formulaName, string formulaDescription, AccessDataLayer accessDataLayer)
        {
            // Only the formula text changes here: the name parameter selects the existing formula,
            // and the 'T' flag marks the formula column as changed.
            string cmdText = string.Format(@"
exec USP_TB_TrialBalanceLinkFormulasByNameUpd 
    @i_iTrialBalanceIntID = {0}, 
    @i_sNameParam = '{1}', 
    @i_sFormula = '{2}', 
    @i_cFormula_ChgFlg = 'T' ", tbIntId, GlobalFunctions.EscapeForSql(formulaName), GlobalFunctions.EscapeForSql(formula));
            // The description arguments are appended only for a non-empty description, so an empty
            // string leaves the stored description alone. formulaDescription must not be null,
            // because .Length is read directly.
            if (formulaDescription.Length > 0)
            {
                cmdText = string.Format("{0}, @i_sDescription = '{1}', @i_cDescription_ChgFlg = 'T' ", cmdText, GlobalFunctions.EscapeForSql(formulaDescription));
            }
            accessDataLayer.GetConnDataSetCI(cmdText);
        }

        /// <summary>
        /// The result holds one row with a single column named COUNT, which callers can read to see
        /// whether a name is already in use.
        /// </summary>
        public static DataSet GetFormulaCount(string formulaName, AccessDataLayer accessDataLayer)
        {
            string cmdText = string.Format(@"
SELECT     
    COUNT(*) AS COUNT
from 
    TrialBalanceLinkFormula with (NOLOCK)
where       
    Name = '{0}'", GlobalFunctions.EscapeForSql(formulaName));
            DataSet retcolclDataSet = accessDataLayer.GetConnDataSetCI(cmdText);
            return retcolclDataSet;
        }

        /// <summary>
        /// formulaExistingName selects the row and fromulaName becomes its new name, so one call
        /// both renames the formula and rewrites it.
        /// </summary>
        public static void UpdateFormula(int tbIntId, string formula, string fromulaName, string formulaDescription, string formulaExistingName, AccessDataLayer accessDataLayer)
        {
            string cmdText = string.Format(@"
exec USP_TB_TrialBalanceLinkFormulasByNameUpd
    @i_iTrialBalanceIntID = {0}, 
    @i_sNameParam = '{1}', 
    @i_sName = '{2}', 
    @i_cName_ChgFlg = 'T', 
    @i_sFormula = '{3}', 
    @i_cFormula_ChgFlg = 'T' ", tbIntId, GlobalFunctions.EscapeForSql(formulaExistingName), GlobalFunctions.EscapeForSql(fromulaName), GlobalFunctions.EscapeForSql(formula));
            // Unlike UpdateFormulaByName, a null description is accepted here and is treated like
            // an empty one.
            if (!string.IsNullOrEmpty(formulaDescription))
            {
                cmdText = cmdText + ", @i_sDescription = '" + GlobalFunctions.EscapeForSql(formulaDescription) + "', @i_cDescription_ChgFlg = 'T' ";
            }
            accessDataLayer.GetConnDataSetCI(cmdText);
        }

        public static void DeleteFormulaByName(int tbIntId, string fromulaName, AccessDataLayer accessDataLayer)
        {
            string cmdText = string.Format(@"
exec USP_TB_Bin_TrialBalanceLinkFormulasByNameDel
    @i_iTrialBalanceIntID = {0}, 
    @i_sName = '{1}'", tbIntId, GlobalFunctions.EscapeForSql(fromulaName));
            accessDataLayer.GetConnDataSetCI(cmdText);
        }

        public static void DeleteFormula(int tbIntId, string formulaUid, AccessDataLayer accessDataLayer)
        {
            string cmdText = string.Format(@"
exec USP_TB_Bin_TrialBalanceLinkFormulasDel 
    @i_iTrialBalanceIntID = {0}, 
    @i_iFormulaIntID = '{1}'", tbIntId, GlobalFunctions.EscapeForSql(formulaUid));
            accessDataLayer.GetConnDataSetCI(cmdText);
        }

    }
}
