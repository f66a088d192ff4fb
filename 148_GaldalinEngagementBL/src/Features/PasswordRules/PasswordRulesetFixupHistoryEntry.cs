/*
 * Records one automated ruleset fixup and when it ran; XmlSerializer writes the two values as
 * elements named fixup and when.
 */
using System;
using System.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    [Serializable]
    public class PasswordRulesetFixupHistoryEntry
    {
        private PasswordRulesetAutomatedFixup fixup_;
        private DateTime dateTime_;

        /// <summary>
        /// XmlSerializer requires this parameterless constructor.
        /// </summary>
        public PasswordRulesetFixupHistoryEntry()
        {
        }

        /// <summary>
        /// Copies both values from r; a null r throws NullReferenceException.
        /// </summary>
        public PasswordRulesetFixupHistoryEntry(PasswordRulesetFixupHistoryEntry r)
        {
            Fixup = r.Fixup;
            DateTime = r.DateTime;
        }

        [XmlElement("fixup")]
        public PasswordRulesetAutomatedFixup Fixup
        {
            get { return fixup_; }
            set { fixup_ = value; }
        }

        [XmlElement("when")]
        public DateTime DateTime
        {
            get { return dateTime_; }
            set { dateTime_ = value; }
        }

    }
}
