using Infragistics.Windows.OutlookBar;
using System.Windows;
using Melrilix.Galdalin.ResourceLibrary;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    //========================GALDALINOutlookBarGroups====================================

    /// <summary>
    /// This class defines members of the outlook bar group.
    /// </summary>
    public class GALDALINOutlookBarGroup : OutlookBarGroup 
    {
        /// <summary>
        /// Constructors
        /// </summary>
        static GALDALINOutlookBarGroup() 
        {
        }
        /// <summary>
        /// Adds no members; the GALDALIN type lets SaveCustomizations and LoadCustomizations cast each
        /// group to GALDALINOutlookBarGroup.
        /// </summary>
        public GALDALINOutlookBarGroup()
            : base() 
        {
           
        }
    }
    //======================================================================
}
