/*
 * Supplies a credential as an untyped object wrapped in a Result.
 */
namespace Galdalin.CommonLibrary.AWS;

public interface ICredentialFactory
{
	Result<object> GetCredential();
}
