/*
 * Supplies DataSets for a quick view of a binder's trial balances: the list of trial balance
 * workpapers, and balance column abbreviations and grouping for one selected workpaper. Setting
 * WorkpaperGuid calls AoDB.Configure, which fills the trial balance id and the data layer through
 * ref parameters. GetBalanceAbbreviation and GetGrouping read those two fields, so they depend on
 * that setter having run, as the constructor ensures. The workpaper list is built separately from
 * the binder entity through Context.Instance.
 */
using System.Data;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.BL.Models
{
    public class QuickViewModel
    {
        private AccessDataLayer _accessDataLayer;

        //Binder guid is necessary to get TB type
        public string BinderGuid;

        private int _trialBalanceIntId;

        private string _workpaperGuid;

        public QuickViewModel(string binderGuid, string workpaperGuid)
        {
            // Starting values before the WorkpaperGuid setter below hands these fields to
            // Configure.
            _trialBalanceIntId = -1;
            _workpaperGuid = string.Empty;
            // BinderGuid is assigned before WorkpaperGuid because the setter passes it to
            // Configure.
            BinderGuid = binderGuid;
            WorkpaperGuid = workpaperGuid;
        }

        public string WorkpaperGuid {
            get { return _workpaperGuid; }
            set {
                _workpaperGuid = value;
                // Every assignment reconfigures, even when the value is unchanged.
                AoDB.Configure(BinderGuid, value, ref _trialBalanceIntId, ref _accessDataLayer);
            }
        }

        public DataSet GetTrialBalance()
        {
            var tbCollection = new DataSet();

            // A null or empty BinderGuid gives a DataSet with no tables.
            if (!string.IsNullOrEmpty(BinderGuid))
            {
                var trialBalanceTable = InitializeTrialBalanceDataTable(BinderGuid);
                tbCollection.Tables.Add(trialBalanceTable);
            }

            return tbCollection;
        }

        public DataSet GetBalanceAbbreviation()
        {
            // Both column sets are queried, then the trial balance type picks one.
            ADORecordSetHelper rsType = _accessDataLayer.GetTbType(_trialBalanceIntId);
            DataSet balanceAbbreviationDB = _accessDataLayer.SelectDistinctBalanceColumns(_trialBalanceIntId, 0);
            DataSet balanceAbbreviationANC = _accessDataLayer.SelectDistinctBalanceColumns(_trialBalanceIntId, 2);

            // Type comes from the first row of the type query; a non-zero type returns the set
            // fetched with argument 0, a zero type the set fetched with argument 2.
            if (System.Convert.ToInt32(rsType.Tables[0].Rows[0]["Type"]) != 0)
                return balanceAbbreviationDB;
            else
                return balanceAbbreviationANC;
        }

        public DataSet GetGrouping()
        {
            var grouping = Galdalin.TrialBalance.Data.DAL_QuickView.DAL_GetGrouping(_trialBalanceIntId, _accessDataLayer);

            return grouping;
        }

        public DataTable InitializeTrialBalanceDataTable(string binderGuid)
        {
            using (var context = Context.Instance)
            {
                var xlTB = new DataTable();
                xlTB.Columns.Add("ID", typeof (string));
                xlTB.Columns.Add("Name", typeof (string));

                // The lookup uses the BinderGuid field; the binderGuid parameter is not read.
                var wps = context.GetBinder(BinderGuid).GetTrialBalanceWorkpapers();

                // Trashed workpapers are skipped and rows are ordered by name, each row holding
                // the workpaper guid as ID.
                foreach (var tb in wps.Where(tb => !tb.IsTrash).OrderBy(tb => tb.Name))
                {
                    xlTB.Rows.Add((string) tb.WorkpaperGuid, tb.Name);
                }

                return xlTB;
            }
        }
    }
}
