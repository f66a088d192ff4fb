// Types of this part's own namespaces that its files name but whose files are not in the tree: only what the
// part uses.
namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Workstream
{
    /// <summary>
    /// These types carry no members, so callers can depend on nothing but their names.
    /// </summary>
    public class BatchLinkFilterParametersDC
    {
    }

    public class NGBatchLinkFilterDC
    {
    }

    public class NGProjectLinkReturnDC
    {
    }

    public class OfficesDC
    {
    }

    public class PreparersDC
    {
    }

    public class ReturnGroupsDC
    {
    }

    public class SignersDC
    {
    }
}

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    public interface IRoutesheetInDC
    {
    }

    /// <summary>
    /// This interface and IRoutesheetInDC are separate; neither derives from the other.
    /// </summary>
    public interface IRoutesheetInDC20
    {
    }
}

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IView
    {
    }

    public interface IStaffExportCriteria
    {
    }

    public interface IStaffTemplateData
    {
    }
}

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink
{
    public interface IResult
    {
    }
}

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.Notifications
{
    public interface INotificationLayoutPresenter
    {
    }
}

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    /// <summary>
    /// This interface adds nothing beyond IBaseFileInfoDataContract, which has to resolve from
    /// another file.
    /// </summary>
    public interface IPortalFileInfoDataContract : IBaseFileInfoDataContract
    {
    }
}

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Tpi
{
}

namespace MELRILIX.Galdalin.PSI.Infrastructure
{
}
