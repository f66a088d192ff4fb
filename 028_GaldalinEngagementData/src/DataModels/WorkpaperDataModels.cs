/*
 * Groups a document model with a trial balance model. One pairing carries a conflict document and
 * the other a plain document.
 */
using Galdalin.Engagement.Data.DataModels.WmBin;

namespace Galdalin.Engagement.Data.DataModels
{
  public class ConflictWorkpaperDataModels
  {
    public DocConflictDataModel ConflictDoc { get; set; }
    public TrialBalanceDataModel TrialBalance { get; set; }
  }

  public class WorkpaperDataModels
  {
    public DocDataModel Doc { get; set; }
    public TrialBalanceDataModel TrialBalance { get; set; }
  }
}
