/*
 * Lists service command kinds, implicitly numbered 0 through 6 in declaration order.
 */
namespace Galdalin.Engagement.Services
{
  public enum ServiceCommandType
  {
    Version,
    Broker,
    BinManager,
    TaskScheduler,
    DatabaseSettings,
    ElevatedFileAccess,
    ElevatedRegistryAccess
  }
}
