using Infragistics.Windows.OutlookBar;

namespace MELRILIX.CommonUIFramework.Controls
{
    //========================GALDALINOutlookBarGroups====================================

    /// <summary>
    /// This class defines members of the outlook bar group.
    /// </summary>
    public class GALDALINOutlookBarGroupCollection : OutlookBarGroupCollection
    {
        /// <summary>
        /// Constructors
        /// </summary>
        static GALDALINOutlookBarGroupCollection()
        { 
        }

        /// <summary>
        /// Adds nothing beyond the base collection; it is a GALDALIN-named type for markup and code.
        /// </summary>
        public GALDALINOutlookBarGroupCollection() : base()
        { 
            
        }
    }
    //====================================================== 
}
