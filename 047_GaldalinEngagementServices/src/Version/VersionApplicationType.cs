/*
 * Lists three application kinds, with implicit values 0, 1 and 2.
 */
namespace Galdalin.Engagement.Services.Version
{
  public enum VersionApplicationType
  {
    WorkpaperManagement,
    TrialBalance,
    KnowledgeCoach
  }
}
