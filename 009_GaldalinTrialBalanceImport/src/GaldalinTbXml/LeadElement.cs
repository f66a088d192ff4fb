/*
 * Wraps one lead XML element and reads its id, description and classification at construction,
 * after the id and description have gone through the base class's group-code and description
 * handling. Grouping builds a grouping identity from the stored id.
 */
using System.Xml.Linq;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
    public class LeadElement : GaldalinTbXmlElement
    {
        const string LeadIdAttributeIndex = "LeadId";

        const string IdElement = "ID";
        const string DescriptionElement = "DESCRIPTION";
        const string ClassificationElement = "CLASSIFICATION";

        public LeadElement(XElement element) : base(element)
        {
            // Runs before the reads below so Id and Description hold the values left after this
            // handling.
            UnderScoreInvalidGroupCode(IdElement);
            UnderScoreInvalidAccDesc(DescriptionElement);

            Id = SelectSingleNodeInnerText(IdElement);
            Description = SelectSingleNodeInnerText(DescriptionElement);
            ClassificationId = SelectSingleNodeInnerText(ClassificationElement);
        }

        /// <summary>
        /// Builds a new identity from Id on every access rather than storing one.
        /// </summary>
        public IGroupingIdentity Grouping 
            => GroupingIdentity.CreateFromGroupingIndex(Id);

        public string Id { get; private set; }
        public string Description { get; private set; }
        public string ClassificationId { get; private set; }

        public override string ToString()
        {
            // Gives "Id - Description", for example "100 - Cash".
            return $"{Id} - {Description}";
        }
    }
}
