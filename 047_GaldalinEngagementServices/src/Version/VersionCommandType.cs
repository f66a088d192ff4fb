/*
 * Lists four version request kinds, implicitly numbered 0 through 3 in order.
 */
namespace Galdalin.Engagement.Services.Version
{
  public enum VersionCommandType 
  { 
    GetApplicationVersionOf, 
    GetMinimumSupportedApplicationVersionOf, 
    GetDatabaseVersionOf, 
    GetMinimumSupportedDatabaseVersionOf 
  }
}
