using System.Diagnostics.CodeAnalysis;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// Defines an enumeration of version numbers of tax data quick link template
    /// </summary>
    public enum TemplateVersions
    {
        /// <summary>
        /// Initial version. Holds the detailed tag-column information.
        /// </summary>
        Version_1 = 1,

        /// <summary>
        /// BAL-601 tag-column information.
        /// </summary>
        Version_2 = 2,

        /// <summary>
        /// To add MappedAttribute value.
        /// </summary>
        Version_3 = 3,

        /// <summary>
        /// To add ValueMap.
        /// </summary>
        Version_4 = 4,

        /// <summary>
        /// To add VXMForProductFeature in FilterList Expression.
        /// </summary>
        Version_5 = 5
    }
}
