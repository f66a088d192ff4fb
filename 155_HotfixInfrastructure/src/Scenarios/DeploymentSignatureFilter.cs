/*
 * Wraps a predicate over one signature type as an IDeploymentSignatureFilter. Instances are made
 * only through Create. IsMatch returns false for a null signature without calling the predicate;
 * otherwise it returns the predicate's answer.
 */
namespace Hotfix.Infrastructure.Scenarios
{
  public class DeploymentSignatureFilter<TSignature> : IDeploymentSignatureFilter<TSignature> where TSignature : IDeploymentSignature
  {
    public delegate bool DeploymentSignatureFilterDelegate(TSignature signature);
    readonly DeploymentSignatureFilterDelegate _filter;

    private DeploymentSignatureFilter(DeploymentSignatureFilterDelegate filter)
    {
      _filter = filter;
    }

    public bool IsMatch(TSignature signature)
    {
      return signature != null && _filter(signature);
    }

    public static DeploymentSignatureFilter<TSignature> Create(DeploymentSignatureFilterDelegate filter)
    {
      return new DeploymentSignatureFilter<TSignature>(filter);
    }
  }
}
