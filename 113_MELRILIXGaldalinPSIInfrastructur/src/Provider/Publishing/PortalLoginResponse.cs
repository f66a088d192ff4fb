using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing;
using System.Xml.Serialization;
namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing
{
    /// <summary>
    /// This Response Class holds the Status and Description
    /// </summary>
    public class PortalLoginResponse
    {
        /// <summary>
        /// Gets or sets the login status.
        /// </summary>
        /// <value>
        /// The login status.
        /// </value>
        public PortalLoginStatus LoginStatus{get;set;}
        
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description{get;set;}
    }
}
