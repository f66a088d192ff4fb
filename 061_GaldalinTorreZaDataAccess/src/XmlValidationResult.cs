/*
 * Lists the possible outcomes of an XML validation, including a schema that is not loaded.
 */
namespace Galdalin.TorreZa.DataAccess
{
	public enum XmlValidationResult
	{
		Valid,
		Error,
		Warning,
		SchemaNotLoaded,
		UnknownError
	}
}
