/*
 * Tests a deployment signature and returns true when it matches.
 */
namespace Hotfix.Infrastructure.Scenarios
{
    public interface IDeploymentSignatureFilter<in TSignature>
        where TSignature : IDeploymentSignature
    {
        bool IsMatch(TSignature signature);
    }
}
