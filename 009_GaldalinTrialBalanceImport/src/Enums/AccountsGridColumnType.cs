using Galdalin.TrialBalance.Import.Helpers;

namespace Galdalin.TrialBalance.Import.Enums
{
    // ReSharper disable once IdentifierTypo
    public enum AccountsGridColumnType
    {
        /// <summary>
        /// EnumValue gives the text form of each type; Group and Subgroup use prefixes rather than
        /// numbers.
        /// </summary>
        [EnumValue("1")]
        AccountBalance = 1,

        [EnumValue("0")]
        None = 0,

        [EnumValue("-1")]
        AccountNumber = -1,

        [EnumValue("-2")]
        AccountDescription = -2,

        [EnumValue("-3")]
        Fund = -3,

        [EnumValue("G.")]
        Group = -4,

        [EnumValue("SGX.")]
        Subgroup = -5
    }
}
