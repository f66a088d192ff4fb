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
        N,

        // The batch publish (082) mode that shows the publish window for the user to fill: 3, a number no other
        // member has (the tree never numbers it).
        Manual = 3,

        // The names the portal SDK (082) uses for the modes above; aliases, listed last.
        [XmlIgnore]
        Interactive = I,
        [XmlIgnore]
        Silent = S,
        [XmlIgnore]
        NonInteractive = N
    }
}
