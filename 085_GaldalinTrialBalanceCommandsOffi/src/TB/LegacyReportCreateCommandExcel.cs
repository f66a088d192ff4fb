/*
 * Declares an empty static class with no members, so nothing here runs.
 */
namespace Galdalin.TrialBalance.Commands.Office.TB
{
    public static class LegacyReportCreateCommandExcel
    {
    }
}
