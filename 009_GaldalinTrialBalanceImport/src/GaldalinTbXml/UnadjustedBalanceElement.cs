/*
 * Holds one balance entry: the constructor reads its Period and Year attributes, and Balance
 * converts the element's text on each access.
 */
using Galdalin.TrialBalance.Import.Helpers;
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
    public class UnadjustedBalanceElement : GaldalinTbXmlElement
    {
        const string PeriodAttribute = "Period";
        const string YearAttribute = "Year";


        public UnadjustedBalanceElement(XElement element)
            : base(element)
        {
            // Both attributes must be present: Attribute returns null for a missing one, and
            // reading Value then throws.
            PeriodTag = Attribute(PeriodAttribute).Value;
            YearLabel = Attribute(YearAttribute).Value;

        }

        public string PeriodTag { get; private set; }

        public string YearLabel { get; private set; }

        public double Balance
        {
            get
            {
                return (double)BalanceFormatter.ExtractBalanceFromString(InnerText);
            }
        }
    }
}
