/*
 * Holds the format identifiers of the standard OLE property sets for summary, document summary and
 * user-defined document properties.
 */
using System;

using Galdalin.LoggingAspects;

namespace Galdalin.CommonLibrary
{
    public static class FMTID
    {
        public static Guid FMTID_SummaryInformation = new Guid("{F29F85E0-4FF9-1068-AB91-08002B27B3D9}");
        public static Guid FMTID_DocSummaryInformation = new Guid("{D5CDD502-2E9C-101B-9397-08002B2CF9AE}");
        public static Guid FMTID_UserDefinedProperties = new Guid("{D5CDD505-2E9C-101B-9397-08002B2CF9AE}");
    }

}
