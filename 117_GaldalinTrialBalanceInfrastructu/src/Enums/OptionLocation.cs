namespace Galdalin.TrialBalance.Infrastructure.Enums
{
  /// <summary>
  /// Option location.
  /// </summary>
  public enum OptionLocation : int
  {
    /// <summary>
    /// The machine
    /// </summary>
    eOptionMachine = 0,
    /// <summary>
    /// The TB options file(PFXTB.INI)
    /// </summary>
    eOptionLFR = 1,
    /// <summary>
    /// The binder options table (OUTLFRBD.MDB)
    /// </summary>
    eOptionBinder = 2,
    // Alias by which 129's error box writes its "do not display" option: ErrorHandler reads it from the TB options file.
    Real = eOptionLFR,
  }
}
