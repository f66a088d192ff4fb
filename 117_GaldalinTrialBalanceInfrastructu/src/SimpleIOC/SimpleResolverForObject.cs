/*
 * Resolver whose delegate constructs a fresh TClass through its parameterless constructor on every
 * Resolve call.
 */
namespace Galdalin.TrialBalance.Infrastructure.SimpleIOC
{
    public class SimpleResolverForObject<TInterface, TClass> : SimpleResolver<TInterface> where TClass : TInterface, new()
    {
        public SimpleResolverForObject() : base(CreateInstance)
        {
        }

        private static TInterface CreateInstance()
        {
            return new TClass();
        }
    }
}
