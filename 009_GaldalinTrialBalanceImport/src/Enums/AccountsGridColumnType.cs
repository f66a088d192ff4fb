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
        Subgroup = -5,

        // The value columns the import wizard lets the user edit (tagged by name), numbered nowhere in the tree: each
        // takes a number of 009's range (24000+), which collides with no other.
        [EnumValue("V01")]
        V01 = 24000,

        [EnumValue("V02")]
        V02 = 24001,

        [EnumValue("V03")]
        V03 = 24002,

        [EnumValue("VForTheYear")]
        VForTheYear = 24003,

        [EnumValue("VDebitOrCredit")]
        VDebitOrCredit = 24004,

        // Aliases by which the wizard's column menu names the grouping list columns, with their string values (the name
        // the runtime gives a shared value may be either).
        [EnumValue("G.")]
        GroupingListGroup = Group,

        [EnumValue("SGX.")]
        GroupingListSubgroup = Subgroup
    }
}
