/*
 * Abstract class implementing IM3JournalEntryHeader that leaves
 * InsertM3PlaceHolderJournalEntryHeader abstract for subclasses.
 */
using System;
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    internal abstract class IM3JournalEntryHeaderContract : IM3JournalEntryHeader
    {
        public abstract Guid InsertM3PlaceHolderJournalEntryHeader(ConsolidatedJournalEntryForM3ProcessRequest request);
    }
}
