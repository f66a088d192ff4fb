// Stand-in for the TPI SDK (MELRILIX.Galdalin.TPI.SDK.*), which is not in the tree: only what part 113 uses. Enum members are those the part names; their order is the one the part lists them in.
namespace MELRILIX.Galdalin.TPI.SDK.Client
{
    public enum ClientImportType
    {
        None,
        AddClient,
        UpdateClient,
        ExportClient,
        CreateTemplate
    }

    public enum ClientType
    {
        Corporation,
        Individual,
        EstateTrust,
        ExemptOrg,
        Partnership,
        SingleMemberLLC,
        Association
    }

    /// <summary>Client type codes, as the part compares them by name.</summary>
    public enum TypeCodeOfClient
    {
        Corporation,
        Individual,
        Fiduciary_Estate,
        Exempt_Organization,
        Partnership,
        Single_Member_LLC,
        Association
    }

    public enum ExportType
    {
        Staff
    }

    public enum ImportSucceededLevel
    {
    }

    public enum ReportErrorLevel
    {
    }

    /// <summary>A filter condition of an export.</summary>
    public class Expression
    {
    }

    public interface IClientExportCriteria
    {
    }

    public interface IReportDetails
    {
    }

    public class ClientExportResult
    {
    }
}

namespace MELRILIX.Galdalin.TPI.SDK.Staff
{
    public enum StaffImportType
    {
        None,
        AddStaff,
        UpdateStaff,
        ExportStaff,
        CreateTemplate
    }

    public class BasicStaffDataExportResult
    {
    }
}

namespace MELRILIX.Galdalin.TPI.SDK.Staff.Interfaces
{
    public interface IStaffExportResult
    {
    }
}

namespace MELRILIX.Galdalin.TPI.SDK.Interfaces.BatchClientLink
{
    public enum MatchOption
    {
    }
}

namespace MELRILIX.Galdalin.TPI.SDK.Licensing.Interfaces
{
    public class Integrator
    {
    }
}

namespace MELRILIX.Galdalin.TPI.SDK.Common
{
    public class IntegratorInfo
    {
        public string IntegratorKey { get; set; }
    }

    public static class Constants
    {
        /// <summary>File name of the SDK's licence key file.</summary>
        public const string SDKLICFILENAME = "TPISDK.lic";
    }

    /// <summary>The SDK's licence key writer. Its key-file format is not here, so it always refuses.</summary>
    public static class KeyUtility
    {
        public static void WriteKeyFile(string filePath, IntegratorInfo integratorInfo)
        {
            throw new System.NotSupportedException("The TPI SDK's licensing is not available: no key file is written.");
        }
    }
}
