/*
 * A link whose target is a journal entry detail ID held as an int and exposed through Target as
 * text.
 */
using System;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public class JournalEntryDetailTBLink : TBLink
    {
        public int JournalEntryDetailIntID;

        public JournalEntryDetailTBLink(IBinderEntity binder) : base(binder)
        {
        }

        public JournalEntryDetailTBLink(JournalEntryDetailTBLink copy) : base(copy)
        {
        }

        public override string Target
        {
            get { return JournalEntryDetailIntID.ToString(); }
            // Int32.Parse throws on null, empty or non-numeric text, and the old ID then stays in
            // place.
            set { JournalEntryDetailIntID = Int32.Parse(value); }
        }

        public override TBLinkType LinkType
        {
            get { return TBLinkType.JournalEntryDetail; }
        }
    }
}
