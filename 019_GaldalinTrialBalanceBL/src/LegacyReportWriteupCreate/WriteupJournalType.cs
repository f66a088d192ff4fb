namespace Galdalin.TrialBalance.BL.LegacyReportWriteupCreate
{
    /// <summary>
    /// Wrapper to display the journal type in a list; because WF doesn't support custom converters
    /// (apparently), this workaround was required to separate the id from the display value.
    /// </summary>    
    public class WriteupJournalType
    {
        /// <summary>
        /// The unique Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The display name
        /// </summary>
        public string Name { get; set; }
    }
}
