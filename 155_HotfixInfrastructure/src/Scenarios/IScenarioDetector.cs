/*
 * Maps a deployment signature to a scenario value of a struct type.
 */
namespace Hotfix.Infrastructure.Scenarios
{
    public interface IScenarioDetector<in TSignature, out TScenario>
        where TSignature : IDeploymentSignature
        where TScenario : struct
    {
        TScenario DetectScenario(TSignature ds);
    }
}
