/*
 * Wraps one tax line XML element: it cleans the ID and description child values, then reads the
 * record number attribute, the ID text, a typed tax line ID built from that text, and the
 * description.
 */
using System;
using System.Xml.Linq;
using Galdalin.TrialBalance.Import.GaldalinTb;

namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
    public class TaxLineElement : GaldalinTbXmlElement
    {
        const string TaxLineIdAttributeIndex = "TaxlineId";
        
        private const string IdElement = "ID";
        private const string DescriptionElement = "DESCRIPTION";

        public TaxLineElement(XElement element): base(element)
        {
            // Cleaning runs first so the values read afterward, and the typed ID built from them,
            // see the adjusted text.
            UnderScoreInvalidGroupCode(IdElement);
            UnderScoreInvalidAccDesc(DescriptionElement);
            
            RecordNumber = Attribute(TaxLineIdAttributeIndex).Value;
            Id = SelectSingleNodeInnerText(IdElement);
            // Inside this class the name TaxLineId on the right resolves to the type, so this
            // calls its static factory; Id must already be set.
            TaxLineId = TaxLineId.Create(Id);
            Description = SelectSingleNodeInnerText(DescriptionElement);
        }

        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        public string RecordNumber { get; private set; }
        public string Id { get; private set; }
        public TaxLineId TaxLineId { get; private set; }
        public string Description { get; private set; }

        public override string ToString()
        {
            return $"{Id} - {Description}";
        }
    }
}
