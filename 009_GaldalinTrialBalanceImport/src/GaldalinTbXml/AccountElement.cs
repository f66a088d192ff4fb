/*
 * Wraps one account element of the trial balance XML. The constructor first scrubs the ID,
 * description, lead, sublead and tax line child values through the base class's cleaning helpers,
 * then reads them into string properties. It also wraps each matching unadjusted balance child.
 * Grouping is not set here: it stays null until ResolveGroupingIdentity is called with the parsed
 * sublead elements.
 */
using Galdalin.TrialBalance.Infrastructure;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

using Galdalin.TrialBalance.Import;

namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
    public class AccountElement : GaldalinTbXmlElement
    {
        const string IdElement = "ID";
        const string DescriptionElement = "DESCRIPTION";
        const string LeadIdElement = "LEAD_ID";
        const string SubleadIdElement = "SUBLEAD_ID";
        const string TaxlineIdElement = "TAXLINE_ID";

        public AccountElement(XElement element)
            : base(element)
        {
            // Cleaning must run before any value is read so the properties below receive the
            // scrubbed text; the ID uses the account number rule and the other four use the
            // description rule.
            UnderScoreInvalidAccNum(IdElement);
            UnderScoreInvalidAccDesc(DescriptionElement);
            UnderScoreInvalidAccDesc(LeadIdElement);
            UnderScoreInvalidAccDesc(SubleadIdElement);
            UnderScoreInvalidAccDesc(TaxlineIdElement);

            Id = SelectSingleNodeInnerText(IdElement);
            Description = SelectSingleNodeInnerText(DescriptionElement);

            LeadId = SelectSingleNodeInnerText(LeadIdElement);
            SubleadId = SelectSingleNodeInnerText(SubleadIdElement);

            TaxLineId = SelectSingleNodeInnerText(TaxlineIdElement);

            // Builds one UnadjustedBalanceElement per child the balance XPath matches, in document
            // order.
            UnadjustedBalances = this.XPathSelectElements(Xpath.GetXpath(GaldalinTbElementType.Uadjbl))
            .Select(b => new UnadjustedBalanceElement(b)).ToList();
        }

        public List<UnadjustedBalanceElement> UnadjustedBalances { get; private set; }

        public string Id { get; private set; }

        public string Description { get; private set; }

        public IGroupingIdentity Grouping { get; private set; }

        public string LeadId { get; private set; }

        public string SubleadId { get; private set; }

        public string TaxLineId { get; private set; }

        /// <summary>
        /// A non-empty SubleadId wins: Grouping takes the first sublead with an equal Id, or null
        /// if none matches. Only when there is no sublead does a non-empty LeadId build Grouping
        /// from the lead index; with both empty Grouping keeps its prior value.
        /// </summary>
        internal void ResolveGroupingIdentity(IEnumerable<SubleadElement> subleadElements)
        {
            if (!string.IsNullOrEmpty(SubleadId))
            {
                Grouping = subleadElements.Where(sl => sl.Id == SubleadId).Select(sl => sl.Grouping).FirstOrDefault();
            }
            else if (!string.IsNullOrEmpty(LeadId))
            {
                Grouping = GroupingIdentity.CreateFromGroupIndex(LeadId);
            }
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Id, Description);
        }
    }
}
