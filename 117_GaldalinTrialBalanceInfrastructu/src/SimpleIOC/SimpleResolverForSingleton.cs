/*
 * Resolver that builds TClass on the first Resolve and returns that same object on every later
 * call.
 */
namespace Galdalin.TrialBalance.Infrastructure.SimpleIOC
{
    public class SimpleResolverForSingleton<TInterface, TClass> : SimpleResolver<TInterface> where TClass : TInterface, new() where TInterface : class
    {
        /// <summary>
        /// Static per closed generic type, so every resolver with the same TInterface and TClass
        /// pair shares one instance.
        /// </summary>
        private static TInterface _singleton;

        public SimpleResolverForSingleton() : base(GetSingleton)
        {
        }

        private static TInterface GetSingleton()
        {
            // don't want C# 6 here:
            // ReSharper disable once UseNullPropagation
            // ReSharper disable once ConvertIfStatementToNullCoalescingExpression
            if (_singleton == null)
            {
                _singleton = new TClass();
            }
            return _singleton;
        }
    }
}
