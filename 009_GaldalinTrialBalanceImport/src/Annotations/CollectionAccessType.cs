namespace Galdalin.TrialBalance.Import.Annotations
{
  /// <summary>
  /// Determines how the collection is accessed.
  /// </summary>
  [System.Flags]
  public enum CollectionAccessType
  {
    /// <summary>
    /// No access at all; zero is the empty flag set, so it combines with nothing.
    /// </summary>
    None = 0,

    /// <summary>
    /// Method only reads the content of the collection.
    /// </summary>
    Read = 1,

    /// <summary>
    /// Method may change the existing content of the collection.
    /// </summary>
    ModifyExistingContent = 2,

    /// <summary>
    /// Method may change the existing content and add new elements to the collection.
    /// </summary>
    UpdatedContent = ModifyExistingContent | 4
  }
}
