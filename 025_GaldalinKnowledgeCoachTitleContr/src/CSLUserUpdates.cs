namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    /// <summary>
    /// Holds one user edit keyed by ID: a flag that the user changed it, plus the modified program
    /// specific name and description.
    /// </summary>
    internal class CSLUserUpdates
    {
      // Default Ctor
      public CSLUserUpdates()
      {
         // Strings start empty rather than null, so callers can compare or display them without
         // null checks.
         ID = string.Empty;
         UserUpdate = false;
         ModifiedPSName = string.Empty;
         ModifiedPSDescription = string.Empty;
      }

      /// <summary>
      /// Gets/Sets the ID
      /// </summary>
      public string ID { get; set; }

      /// <summary>
      /// Gets/Sets the User Update
      /// </summary>
      public bool UserUpdate { get; set; }

      /// <summary>
      /// Gets/Sets the Modified Program Specific Name
      /// </summary>
      public string ModifiedPSName { get; set; }

      /// <summary>
      /// Gets/Sets the Modified Program Specific Description
      /// </summary>
      public string ModifiedPSDescription { get; set; }
    }
}
