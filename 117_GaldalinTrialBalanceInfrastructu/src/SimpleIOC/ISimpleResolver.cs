/*
 * Covariant out lets a derived-type resolver stand in for its base.
 */
namespace Galdalin.TrialBalance.Infrastructure.SimpleIOC
{
	/// <summary>
	/// Resolver.
	/// </summary>
	public interface ISimpleResolver<out TInterface>
	{
		TInterface Resolve();
	}
}
