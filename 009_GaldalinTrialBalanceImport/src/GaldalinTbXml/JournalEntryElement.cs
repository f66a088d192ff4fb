using System.Xml.Linq;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
    public class JournalEntryElement : GaldalinTbXmlElement
    {
        readonly string DescriptionElement = "DESCRIPTION";        
        private const string PeriodIdAttribute = "PERIODID";
        readonly string JeNumberElement = "NUMBER";
        readonly string WpRefElement = "WPREF";

        public JournalEntryElement(XElement element) : base(element)
        {
            // Cleaned before reading so Description holds the corrected text.
            UnderScoreInvalidAccDesc(DescriptionElement);

            PeriodId = Attribute(PeriodIdAttribute).Value;
            Description = SelectSingleNodeInnerText(DescriptionElement);
            WpRef = SelectSingleNodeInnerText(WpRefElement);
            // The number is read from a child element here, whereas detail lines read it from a
            // type-specific attribute.
            JeNumber = GaldalinConvert.ToInt32(SelectSingleNodeInnerText(JeNumberElement));
        }

        /// <summary>
        /// PeriodId attribute contains a literal date in the format MM/DD/YYYY
        /// We return this instead of a converted date to avoid edge case conversion issues.  
        /// </summary>
        public string PeriodId { get; private set; }
        public string Description { get; private set; }
        public string WpRef { get; private set; }
        public int JeNumber { get; private set; }

        /// <summary>
        /// Prints only the entry number, which is what identifies the entry in listings.
        /// </summary>
        public override string ToString()
        {
            return $"{JeNumber}";
        }
    }
}
