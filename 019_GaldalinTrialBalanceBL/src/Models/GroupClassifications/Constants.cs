namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    /// <summary>
    /// Default values for a newly created group.
    /// </summary>
    public static class Constants
    {
        public static class Group
        {
            public static class FirstLevelIndex
            {
                // ensures Empty Group is always sorted first.
                public const string NewText = "";
            }

            public static class Name
            {
                /// <summary>
                /// A new group starts with no description, so validation must reject an empty
                /// description before saving.
                /// </summary>
                public const string NewDescription = "";
            }

            public static class SecondLevelIndex
            {
                // ensures Empty Group is always sorted first.
                public const string NewText = "";
            }
        }
    }
}
