/*
 * Wraps one journal entry detail XML element and reads its entry number, period, account, debit
 * and credit when it is constructed, after the account fields have gone through the base class's
 * account-number handling. The detail's element type is mapped back to its parent journal entry
 * type to find which attribute holds the entry number. Balance combines the stored debit and
 * credit strings on each read. Static helpers convert between journal entry types and detail types
 * in both directions and build the detail XPath for a parent type.
 */
using System;
using System.Xml.Linq;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.Common.UpgradeHelpers.VB6;

namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
    public class JournalEntryDetailElement : GaldalinTbXmlElement
    {
        private const string PeriodIdAttributeIndex = "PERIODID";

        public JournalEntryDetailElement(XElement element) : base(element)
        {
            // Both account fields go through this before any of them are read below, so the stored
            // values are the ones left after that step.
            UnderScoreInvalidAccNum("ACCOUNT_ID");
            UnderScoreInvalidAccNum("ACCTORTAX_ID");

            // The attribute name comes from the parent type, e.g. an AjeDetail element maps to
            // Aje, giving "AJE_NUMBER"; an unmapped type yields "UNDEFINED_NUMBER".
            JeNumberAttribute = $"{GetJeTypeForJeDetailType(ElementType).ToString().ToUpper()}_NUMBER";
            // Convert.ToInt32 throws a FormatException if the attribute text is not an integer.
            JeNumber = Convert.ToInt32(Attribute(JeNumberAttribute).Value);

            PeriodId = Attribute(PeriodIdAttributeIndex).Value;
            AccountId = SelectSingleNodeInnerText("ACCOUNT_ID");

            var accTaxId = SelectSingleNodeInnerText("ACCTORTAX_ID");
            // An empty or missing ACCTORTAX_ID falls back to the account id, so a line with only
            // ACCOUNT_ID "1000" gets "1000" here too.
            AccountOrTaxId = !string.IsNullOrEmpty(accTaxId) ? accTaxId : AccountId;

            Debit = SelectSingleNodeInnerText("DEBIT");
            Credit = SelectSingleNodeInnerText("CREDIT");
        }

        
        private string JeNumberAttribute { get; set; }
        public int JeNumber { get; private set; }
        /// <summary>
        /// PeriodId attribute contains a literal date in the format MM/DD/YYYY
        /// We return this instead of a converted date to avoid edge case conversion issues.  
        /// </summary>
        public string PeriodId { get; private set; }
        public string AccountId { get; private set; }
        public string AccountOrTaxId { get; private set; }
        public string Debit { get; private set; }
        public string Credit { get; private set; }

        /// <summary>
        /// Returns the balance of the journal entry detail as Debit - Credit
        /// </summary>
        /// <remarks>
        /// If either debit or credit is null or an empty string, then the missing value or values will be substituted with a 0.
        /// The negation / subtraction is calculated after.
        /// </remarks>
        public double Balance
        {
            get
            {
                var debit = Debit;
                var credit = Credit;

                // Blank amounts become "0" before parsing, so a line with only a credit gives zero
                // minus that credit, which is negative.
                if (string.IsNullOrEmpty(debit))
                {
                    debit = "0";
                }
                if (string.IsNullOrEmpty(credit))
                {
                    credit = "0";
                }

                // Both strings are parsed by BalanceFormatter and the difference is cast to double
                // on every read, since nothing is cached.
                var balance = (double)(BalanceFormatter.ExtractBalanceFromString(debit) - BalanceFormatter.ExtractBalanceFromString(credit));

                return balance;
            }
        }

        /// <summary>
        /// Inverse of GetJeTypeForJeDetailType for the five paired types; any other input,
        /// including a detail type, maps to Undefined.
        /// </summary>
        public static GaldalinTbElementType GetJeDetailTypeForJeType(GaldalinTbElementType elementType)
        {
            switch (elementType)
            {
                case GaldalinTbElementType.Aje:
                    return GaldalinTbElementType.AjeDetail;
                case GaldalinTbElementType.Paje:
                    return GaldalinTbElementType.PajeDetail;
                case GaldalinTbElementType.Rje:
                    return GaldalinTbElementType.RjeDetail;
                case GaldalinTbElementType.Tje:
                    return GaldalinTbElementType.TjeDetail;
                case GaldalinTbElementType.Eje:
                    return GaldalinTbElementType.EjeDetail;
                default:
                    return GaldalinTbElementType.Undefined;
            }
        }

        /// <summary>
        /// Used by the constructor to name the entry-number attribute; non-detail types return
        /// Undefined.
        /// </summary>
        public static GaldalinTbElementType GetJeTypeForJeDetailType(GaldalinTbElementType elementType)
        {
            switch (elementType)
            {
                case GaldalinTbElementType.AjeDetail:
                    return GaldalinTbElementType.Aje;
                case GaldalinTbElementType.PajeDetail:
                    return GaldalinTbElementType.Paje;
                case GaldalinTbElementType.RjeDetail:
                    return GaldalinTbElementType.Rje;
                case GaldalinTbElementType.TjeDetail:
                    return GaldalinTbElementType.Tje;
                case GaldalinTbElementType.EjeDetail:
                    return GaldalinTbElementType.Eje;
                default:
                    return GaldalinTbElementType.Undefined;
            }
        }
        /// <summary>
        /// Maps a parent type to its detail type first, so an unmapped type asks Xpath for the
        /// Undefined path.
        /// </summary>
        public static string GetJeDetailXpathForJeType(GaldalinTbElementType elementType)
        {
            return Xpath.GetXpath(GetJeDetailTypeForJeType(elementType));
        }

    }
}
