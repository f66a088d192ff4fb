/*
 * Chooses the table name for a tax country and tax year.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    public class AoptxTableNameHelper
    {
        private const string Canada = "CAN";
        private const string UnitedStatesPrefix = "MELRILIX";

        /// <summary>
        /// Returns the name of the AOP table.
        /// </summary>
        [Log(AttributeExclude=true)]
        internal static string GetAoptxTableName(TaxCountry country, int taxYear)
        {
            switch (country)
            {
                case TaxCountry.Canada:
                    return Canada;
                default:
                    // Every country other than Canada gets the prefix plus taxYear % 2000. For
                    // example, 2019 gives 19, and 2009 gives 9 with no leading zero.
                    return string.Format("{0}{1}", UnitedStatesPrefix, taxYear % 2000);
            }
        }
    }
}
