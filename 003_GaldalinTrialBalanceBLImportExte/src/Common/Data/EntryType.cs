/*
 * Seven entry kinds, numbered zero to six in the order they are declared.
 */
namespace Galdalin.TrialBalance.BL.ImportExternal.Common.Data
{
  internal enum EntryType
  {
    Trans,
    AJE,
    AJERec,
    AJERev,
    Invoice,
    CreditMemo,
    FinanceCharge
  }
}
