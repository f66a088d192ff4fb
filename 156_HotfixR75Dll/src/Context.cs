/*
 * Pairs a deployment signature with the scenario detected for it, in an object that cannot change
 * after it is built. The static Create method is the only way to build one and is handed to the
 * installer as a factory delegate.
 */
namespace Hotfix.R75.Dll
{
    using Infrastructure.Hotfix;

    public class Context : IContext<ICustomDeploymentSignature, Scenario>
    {
        private Context(ICustomDeploymentSignature signature, Scenario scenario)
        {
            Signature = signature;
            Scenario = scenario;
        }

        public Scenario Scenario { get; }
        public ICustomDeploymentSignature Signature { get; }

        /// <summary>
        /// Returns the same value as the Scenario property.
        /// </summary>
        public Scenario ToEnum()
        {
            return Scenario;
        }

        public static Context Create(ICustomDeploymentSignature signature, Scenario scenario)
        {
            return new Context(signature, scenario);
        }
    }
}
