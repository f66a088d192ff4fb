/*
 * Describes a source application by id, name and display name; only the display label has logic.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink;
using System.Globalization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi.BatchClientLink
{
    public class SourceApplication:ISourceApplication
    {
        public int SystemID
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string DisplayName
        {
            get;
            set;
        }

        public string DisplayNameWithSystemId
        {
            get 
            {
                // Ids of 5000 or more get the id appended, formatted with the invariant culture:
                // DisplayName "Ledger" with id 5012 gives "Ledger (5012)", and id 4999 gives just
                // "Ledger".
                if (SystemID >= 5000)
                {
                    return DisplayName + " (" + SystemID.ToString(CultureInfo.InvariantCulture.NumberFormat) + ")";
                }
                return DisplayName;
            }
        }
    }
}
