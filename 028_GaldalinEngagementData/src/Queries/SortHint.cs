namespace Galdalin.Engagement.Data.Queries
{
    /// <summary>
    /// Class to hold any hints on how a query may be sorted.
    /// </summary>
    public abstract class SortHint
    {
        /// <summary>
        /// The constructor is protected, so hints can only be created through a derived class.
        /// </summary>
        protected SortHint()
        {
        }

        /// <summary>The column a derived hint sorts by; null where it names none.</summary>
        public string Column { get; protected set; }
    }
}
