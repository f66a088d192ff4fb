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
  }

  /// <summary>
  /// The running office host.
  /// </summary>
  public enum MSApp
  {
    Word,
    Excel,
    Unknown,
  }
}
