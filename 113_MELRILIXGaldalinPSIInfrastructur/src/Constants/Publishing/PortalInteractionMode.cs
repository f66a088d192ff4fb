using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing
{
    /// <summary>
    /// Portal Interaction Mode
    /// </summary>
    public enum PortalInteractionMode
    {
        /// <summary>
        /// Interactive mode
        /// </summary>
        [XmlEnum(Name = "InteractiveMode")]
        I,

        /// <summary>
        /// Silent mode
        /// </summary>
        [XmlEnum(Name = "SilentMode")]
        S,

        /// <summary>
        /// Non interactive mode
        /// </summary>
        [XmlEnum(Name = "NonInteractiveMode")]
        N
    }
}
