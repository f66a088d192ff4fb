/*
 * A cell link ties a binder, trial balance, grouping list, column and target together; its Formula
 * and Value come from ITBLinkBase, and it round-trips through XML.
 */
using Galdalin.TrialBalance.BL.Entities;
using System.Xml;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public interface ITBLink : ITBLinkBase
    {
        IBinderEntity Binder { get; }

        ITrialBalanceEntity TrialBalance { get; set; }

        string TrialBalanceName { get; set; }

        IFundLink FundLink { get; set; }

        int BalanceTypePeriodMappingIntID { get; set; }

        string Target { get; set; }

        int GroupingListIntID { get; set; }

        TBLinkType LinkType { get; }

        IColumnEntity Column { get; }

        string BalanceTypePeriodMappingAbbreviation { get; }

        /// <summary>
        /// Returns a balance type category, not the TBLink ColumnType enum, despite the property's
        /// name.
        /// </summary>
        Enums.BalanceTypeCategory ColumnType { get; }

        XmlElement ToXml();

        void ReadXml(XmlElement element);
    }
}
