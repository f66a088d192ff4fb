namespace Galdalin.CommonLibrary;

/// <summary>
/// Codes prefixed DA_ describe failures when retrieving, creating or finding objects.
/// </summary>
public enum GaldalinExceptionCode
{
	DA_UnableRetrieveObject,
	DA_UndefinedObject,
	DA_ActionNotAllowed,
	DA_DuplicateObjFound,
	DA_ObjectNotFound,
	DA_UnableCreateObject
}
