/*
 * Payroll filter criteria numbered from zero; Count is an ordinary member valued six, not a member
 * total.
 */
namespace Galdalin.TrialBalance.BL.ImportExternal.Common.Data
{
  internal enum PayrollFilter
  {
    IsBalance = 0,
    IsTaxableBalance,
    TypeOfBalance,
    FieldData,
    IsEmployee,
    ApplicablePeriod,
    Count,
    FieldType
  }
}
