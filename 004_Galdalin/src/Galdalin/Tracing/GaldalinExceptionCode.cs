using System;

namespace Galdalin.Tracing
{
    /// <summary>
    /// GaldalinExceptionCode is the list of predefined Exception Codes
    /// Note any codes added here must also be added to the ExceptionCodes table
    /// </summary>
    public enum GaldalinExceptionCode
    {
        /// <summary>
        /// Explicit zero start; the rest follow in order, so inserting or reordering entries
        /// renumbers the codes stored in the ExceptionCodes table.
        /// </summary>
        DA_UnableRetrieveObject = 0,
        DA_UndefinedObject,
        DA_ActionNotAllowed,

        DA_DuplicateObjFound,
        DA_ObjectNotFound,
        DA_UnableCreateObject
    }
}
