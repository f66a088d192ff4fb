/*
 * Holds the constant file name string for the tickmark mdb file.
 */
namespace Galdalin.TrialBalance.Data.Tickmarks
{
    public class Constants
    {
        public const string TickmarkMdbFileName = "tickmark.mdb";
    }
}
