/// FileName: GALDALINOutlookCustomization.cs
/// Description: This class defines members of the outlook bar customization.

using System.Collections.Generic;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Serialized form of a GALDALINOutlookBar. OutlookGroups order is the saved display order of the
    /// groups.
    /// </summary>
    public class GALDALINOutlookCustomization
    {
        public string Name { get; set; }
        public double Width { get; set; }
        public int NavigationMaxGroups { get; set; }
        public List<GALDALINOutlookGroupCustomization> OutlookGroups { get; set; }
    }
}
