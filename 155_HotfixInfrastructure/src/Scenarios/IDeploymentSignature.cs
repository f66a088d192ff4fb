/*
 * A deployment's identity: its product versions together with its deployment flags.
 */
namespace Hotfix.Infrastructure.Scenarios
{
    public interface IDeploymentSignature
    {
        ProductVersions ProductVersions { get; }
        DeploymentFlags Flags { get; }
    }
}
