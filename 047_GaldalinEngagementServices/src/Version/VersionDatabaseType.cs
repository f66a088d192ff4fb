/*
 * Lists six database kinds, an Admin and a Bin per application, numbered 0 to 5.
 */
namespace Galdalin.Engagement.Services.Version
{
  public enum VersionDatabaseType
  {
    WorkpaperManagementAdmin,
    WorkpaperManagementBin,
    TrialBalanceAdmin,
    TrialBalanceBin,
    KnowledgeCoachAdmin,
    KnowledgeCoachBin
  }
}
