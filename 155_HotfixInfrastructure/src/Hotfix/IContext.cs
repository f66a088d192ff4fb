/*
 * Exposes a detected deployment signature and converts the context into a scenario enum value.
 */
namespace Hotfix.Infrastructure.Hotfix
{
    using Scenarios;

    public interface IContext<out TSignature, out TScenarioEnum >
        where TSignature : IDeploymentSignature
        where TScenarioEnum: struct 
    {
        TSignature Signature { get; }
        TScenarioEnum ToEnum();
    }
}
