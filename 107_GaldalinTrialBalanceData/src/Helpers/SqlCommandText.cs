/*
 * Holds one SQL batch that sets NUMERIC_ROUNDABORT off and six ANSI-related session options on.
 */
namespace Galdalin.TrialBalance.Data.Helpers
{
    public class SqlCommandText
    {
        public const string SetGlobalSqlSettings =
            "SET NUMERIC_ROUNDABORT OFF; SET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON;";
    }
}
