/*
 * Declares a request type that has no fields or properties.
 */
namespace Galdalin.TrialBalance.Data.Requests.ManageTaxGroupings
{
  public class ManageTaxGroupingsRemoveDataRequest
  {
  }
}
