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
	DA_UnableCreateObject,

	// Codes part 061 (Galdalin.TorreZa.DataAccess) raises.
	XMLok,
	XMLUnknownError,
	XMLItemDuplicated,
	TitleParsingError,
	GaldalinNullReferenceException,
	GaldalinUndeletableNode,
	ItemNotFound,
	ERR_OVERLAP,
	ERR_INVALID_PARAMETER,
	ERR_INVALID_DATA,
	ERR_UNDEFINED_OBJECT,
	UndefinedTable,
	NotAllowed,
	DuplicateColumn,
	ColumnIDNotFound,
	UndefinedRowColummnMatrix,

	// The code 118 (TorreZa Word) gives when nothing failed; listed last so that no code is renumbered.
	None
}
