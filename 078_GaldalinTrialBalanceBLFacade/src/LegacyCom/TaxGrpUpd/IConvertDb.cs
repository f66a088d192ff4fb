/*
 * Declares database conversion calls: setting a version, reading a previous year, and converting a
 * trial balance's tax grouping.
 */
namespace Galdalin.TrialBalance.BL.Facade.LegacyCom.TaxGrpUpd
{
  public interface IConvertDb
  {
    void SetVersion(short ignoreInt, string ignoreString = "");

    short GetPrevYear();

    /// <summary>
    /// Because iGifiMaxYear is passed by ref, the implementation can hand a value back through it.
    /// </summary>
    short ConvertTaxGrouping(
      string trialBalanceGuid, string sqlComputerName, bool isLocalFileRoom,
      short iBinderYear, short iVendorTypeId, short intSynchOption,
      ref short iGifiMaxYear);
  }
}
