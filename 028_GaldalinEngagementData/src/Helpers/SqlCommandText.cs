/*
 * Holds one SQL batch of SET statements that fix session ANSI and arithmetic options.
 */
namespace Galdalin.Engagement.Data.Helpers
{
  public class SqlCommandText
  {
    public const string SetGlobalSqlSettings =
      "SET NUMERIC_ROUNDABORT OFF; " +
      "SET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, " +
      "ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON;";
  }
}
