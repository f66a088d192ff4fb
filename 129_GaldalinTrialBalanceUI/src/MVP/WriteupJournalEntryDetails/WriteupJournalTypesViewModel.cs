/*
 * Holds the list of journal type rows and the row currently selected in it.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
    public class WriteupJournalTypesViewModel
    {
        public WriteupJournalTypeViewModel CurrentJournalType {get;set;}
        public List<WriteupJournalTypeViewModel> JournalTypes {get;set;}
    }
}
