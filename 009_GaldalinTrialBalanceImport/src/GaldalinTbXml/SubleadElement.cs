/*
 * Wraps one sublead XML element, cleaning its ID, description and lead child values through
 * base-class helpers and then reading them into read-only properties. It keeps the record number
 * and the associated lead's record number from two attributes. The lead ID and the sublead's own
 * ID are combined into a grouping identity, so each sublead is keyed under its lead.
 */
using System;
using System.Xml.Linq;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
    public class SubleadElement : GaldalinTbXmlElement
    {
        private const string SubleadIdAttribute = "SubleadId";
        private const string AssociatedLeadAttribute = "AssociatedLead";
        private const string IdElement = "ID";
        private const string DescriptionElement = "DESCRIPTION";
        private const string LeadElement = "Lead";
        public SubleadElement(XElement element) : base(element)
        {
            // The cleaning calls all run before any value is read, so the reads below see the
            // adjusted text; moving a read above them would capture the raw value instead.
            UnderScoreInvalidGroupCode(IdElement);
            UnderScoreInvalidAccDesc(DescriptionElement);
            UnderScoreInvalidGroupCode(LeadElement);

            // Both attributes are read through .Value on the base Attribute helper's result, so
            // each sublead element needs SubleadId and AssociatedLead to be present.
            RecordNumber = Attribute(SubleadIdAttribute).Value;
            AssociatedLeadRecordNumber = Attribute(AssociatedLeadAttribute).Value;
            Id = SelectSingleNodeInnerText(IdElement);
            Description = SelectSingleNodeInnerText(DescriptionElement);
            
            LeadId = SelectSingleNodeInnerText(LeadElement);
            // Lead comes first and sublead ID second; LeadId must be assigned above before this
            // call.
            Grouping = GroupingIdentity.Create(LeadId, Id);
        }

        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        public string RecordNumber { get; private set; }
        public string AssociatedLeadRecordNumber { get; private set; }

        public string Id { get; private set; }
        public string Description { get; private set; }
        public string LeadId { get; private set; }
        public IGroupingIdentity Grouping { get; private set; }

        /// <summary>
        /// For example, ID "100" with description "Cash" gives "100 - Cash".
        /// </summary>
        public override string ToString()
        {
            return $"{Id} - {Description}";
        }
    }
}
