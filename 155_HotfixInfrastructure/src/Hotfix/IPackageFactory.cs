/*
 * Builds the hotfix Package for a given scenario value, typed to a deployment signature.
 */
namespace Hotfix.Infrastructure.Hotfix
{
    using Scenarios;

    public interface IPackageFactory<TSignature, in TScenario>
        where TSignature : IDeploymentSignature
        where TScenario : struct
    {
        Package<TSignature> Create(TScenario scenario);
    }
}
