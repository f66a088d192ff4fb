/*
 * Tax entity kinds; None is zero, so an unset or default value means no entity.
 */
namespace Galdalin.TrialBalance.BL.ImportExternal.Common.Data
{
  internal enum TaxEntity
  {
    None = 0,
    Individual,
    Partnership,
    CCorporation,
    Fiduciary,
    SoleProprietorship,
    SCorporation,
    Exempt,
    Company,
    Trust,
    Superannuation
  }
}
