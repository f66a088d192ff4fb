/*
 * Groups related data models into plain holder classes, so a binder with its Bin_BinderDataModel
 * and bin, or a document with its trial balance, travels as one object.
 */
using Galdalin.TrialBalance.Data.DataModels.WmBin;
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;

namespace Galdalin.TrialBalance.Data.DataModels
{
    
    public class BinderDataModels
    {
        public WmAdmin.BinderDataModel AdminBinder { get; set; }
        public WmAdmin.Bin_BinderDataModel BinBinder { get; set; }
        public WmAdmin.BinDataModel Bin { get; set; }

    }

    /// <summary>
    /// Like WorkpaperDataModels, but it pairs the trial balance with a DocConflictDataModel instead
    /// of a DocDataModel.
    /// </summary>
    public class ConflictWorkpaperDataModels
    {
        public WmBin.DocConflictDataModel ConflictDoc { get; set; }
        public WmBin.TrialBalanceDataModel TrialBalance { get; set; }
    }

    public class WorkpaperDataModels
    {
        public WmBin.DocDataModel Doc { get; set; }
        public WmBin.TrialBalanceDataModel TrialBalance { get; set; }
    }
}
