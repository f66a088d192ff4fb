// The short caption names by which 037's Excel and Word command bars name the prior-year and prior-period captions
// (the mapping Localizer.MenuItem.cs states: Py, Pye, Ppb, Ppe); declared nowhere in the tree.
namespace Galdalin.TrialBalance.Infrastructure
{
    public partial class Localizer
    {
        public static partial class MenuItem
        {
            public static string Py => PriorYearBalance;
            public static string Pye => PriorYearEndBalance;
            public static string Ppb => PriorPeriodBalance;
            public static string Ppe => PriorPeriodEndDate;
        }
    }
}
