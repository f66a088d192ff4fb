/*
 * Read-only copy of a trial balance's index, name and workpaper guid, plus a display string built
 * from them.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.UI.MVP.JournalEntrySummary.ViewModel
{
    public class TrialBalanceViewModel
    {
        public readonly string Index;
        public readonly string Name;
        public readonly WorkpaperGuid WorkpaperGuid;

        public TrialBalanceViewModel(IWorkpaperEntity trialBalance)
        {
            {
                Index = trialBalance.Index;
                Name = trialBalance.Name;
                WorkpaperGuid = trialBalance.WorkpaperGuid;
            }
        }

        /// <summary>
        /// Index "A1" with Name "Cash" gives "A1 Cash"; a null or empty index shows just the name.
        /// </summary>
        public string Display { get { return String.IsNullOrEmpty(Index) ? Name : Index + " " + Name; } }
    }
}
