/*
 * Singleton holder contract; because THandle is out, a holder of a derived handle can stand in for
 * a holder of its base type.
 */
namespace Galdalin.CommonLibrary.Infrastructure;

public interface IDisposableSingletonHolder<TInterface, out THandle>
{
	THandle Instance { get; }

	bool HasInstance { get;  }

	THandle GetInstance(bool disposeRoot = true);

	THandle InjectInstance(TInterface instance, bool disposeRoot = true);
}
