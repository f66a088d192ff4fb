/*
 * A balance amount paired with the id of its column.
 */
namespace Galdalin.TrialBalance.Import.Common
{
  public interface IBalance
  {
    int ColumnId { get; }
    double Amount { get; }
  }
}
