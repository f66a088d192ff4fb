namespace Galdalin.TorreZa.Common
{
  /// <summary>
  /// Which product variant is installed; Both covers having the two together.
  /// </summary>
  public enum KTApp
  {
    Engagement,
    Standalone,
    Both,
    // Members 022 (GenerateTemplates) uses that the tree never numbers: each takes a number that collides with no
    // other. None is the repair step's (no template kind), ByrneAndThomasAddIn the add-in template kind.
    None = 3,
    ByrneAndThomasAddIn = 4,
    // Other names of a member above, listed last so that no member is renumbered: the stand-alone template is the
    // global one (022's job keeps the Global task as its stand-alone template; its worker configures Standalone).
    StandAlone = Standalone,
    Global = Standalone,
    // And the name the TorreZa Word document (118) checks for the stand-alone application's templates.
    TorreZa = Standalone,
  }

  /// <summary>
  /// The running office host.
  /// </summary>
  public enum MSApp
  {
    Word,
    Excel,
    Unknown,
    // Other names of members above, used by 022 (GenerateTemplates), listed last so that no member is renumbered:
    // None is a file that is neither a Word nor an Excel workpaper.
    None = Unknown,
    NONE = Unknown,
    WORD = Word,
    EXCEL = Excel,
  }
}
