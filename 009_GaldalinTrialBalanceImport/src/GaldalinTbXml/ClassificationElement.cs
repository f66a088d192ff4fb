/*
 * Wraps one classification XML element. Its ID, DESCRIPTION and ACCOUNT_TYPE child texts are
 * cleaned in place, then copied with the ClassificationId attribute into read-only properties.
 */
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
    using PostSharp.Patterns.Diagnostics;

    using Galdalin.TrialBalance.BL;

    [NonLogged]
    public class ClassificationElement : GaldalinTbXmlElement
    {
        const string ClassificationIdAttributeIndex = "ClassificationId";

        const string IdElement = "ID";
        const string DescriptionElement = "DESCRIPTION";
        const string AccountTypeElement = "ACCOUNT_TYPE";

        public string RecordNumber { get; private set; }

        public string Id { get; private set; }
        public string Description { get; private set; }
        public string AccountType { get; private set; }

        public ClassificationElement(XElement element)
            : base(element)
        {
            // Cleaning runs before the reads below, so the properties receive the cleaned text.
            // DESCRIPTION uses the account-description rule, and the two code fields use the
            // group-code rule.
            UnderScoreInvalidGroupCode(IdElement);
            UnderScoreInvalidAccDesc(DescriptionElement);
            UnderScoreInvalidGroupCode(AccountTypeElement);

            RecordNumber = Attribute(ClassificationIdAttributeIndex).Value;
            Id = SelectSingleNodeInnerText(IdElement);
            Description = SelectSingleNodeInnerText(DescriptionElement);
            AccountType = SelectSingleNodeInnerText(AccountTypeElement);
        }

        public override string ToString()
        {
            // Shown as id and description joined by a spaced dash, for example "100 - Cash".
            return $"{Id} - {Description}";
        }
    }
}
