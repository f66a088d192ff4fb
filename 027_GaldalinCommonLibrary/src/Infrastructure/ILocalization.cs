/*
 * Exposes one read-only regional flag, IsCanada.
 */
namespace Galdalin.CommonLibrary.Infrastructure;

public interface ILocalization
{
	bool IsCanada { get; }
}
