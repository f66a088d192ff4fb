/*
 * Copies one SQL computer name and central flag into the static singleton settings of both
 * WMDataContext and TBDataContext, keeping the two in step; Configure is static and the
 * constructor does nothing.
 */
using Galdalin.TrialBalance.Data;

namespace Galdalin.TrialBalance.BL
{
    public class SingletonContextContainerConfiguration
    {
        public static void Configure(string sqlComputerName, bool isCentral)
        {
            WMDataContext.SingletonSqlComputerName = sqlComputerName;
            WMDataContext.SingletonIsCentral = isCentral;

            TBDataContext.SingletonSqlComputerName = sqlComputerName;
            TBDataContext.SingletonIsCentral = isCentral;
        }

        public SingletonContextContainerConfiguration()
        {
        }

    }
}
