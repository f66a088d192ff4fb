using System;
using System.Xml.Serialization;
using Galdalin.Engagement.BL.Features.PasswordRules;

namespace Galdalin.Engagement.BL.Features.GlobalOptions
{
    /// <summary> Dedicated class to hold the value of the password rules global options item. </summary>
    [Serializable]
    [XmlRoot("password-rules-global-options-item-data")]
    public class PasswordRulesGlobalOptionsItemData
    {
        public PasswordRulesGlobalOptionsItemData()
        {
            // Starts non-null so defaults, and deserialized data whose XML omits the
            // password-rules element, still carry a rules object.
            PasswordRules = new PasswordRulesData();
        }

        /// <summary> Gets or sets the password rules data. </summary>
        [XmlElement("password-rules")]
        public PasswordRulesData PasswordRules { get; set; }
    }
}
