/// FileName: GALDALINOutlookGroupCustomization.cs
/// Description: This class defines members of the outlook group customization.

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// One saved group entry. Name is the match key used on load.
    /// </summary>
    public class GALDALINOutlookGroupCustomization
    {
        public string Name { get; set; }
        public bool IsSelected { get; set; }
    }
}
