// Types of other assemblies of the product family (exceptions, exception log, foundation consumers, link
// entities, e-file, tax notebook toolkit, app notification, common UI framework services) that this part names
// but that are not in the tree: only what the part uses.
using System;
using System.Runtime.Serialization;

namespace Melrilix.ProSystemFx.GaldalinExceptions
{
    [Serializable]
    public class GaldalinApplicationException : ApplicationException
    {
        public GaldalinApplicationException(string message)
            : base(message)
        {
        }

        public GaldalinApplicationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected GaldalinApplicationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

namespace MELRILIX.Galdalin.ExceptionLog
{
}

namespace MELRILIX.Galdalin.PSI.ModuleManagerInterface
{
    /// <summary>Loads the named PSI modules into the shell.</summary>
    public interface IPSIModuleManager
    {
        void LoadModules(string moduleName);
    }
}

namespace MELRILIX.Galdalin.PSI.Foundation.Consumer.Security
{
    public class ProductInfo
    {
    }
}

namespace MELRILIX.Galdalin.PSI.Foundation.Consumer.Autoflow.Interfaces
{
    public interface IAutoflowReturnListInDC
    {
    }

    public interface IAutoflowReturnListOutDC
    {
    }

    public interface INFileDataContract
    {
    }

    public interface IRecallNFileDC
    {
    }

    public interface IResetNFileProcessDC
    {
    }
}

namespace MELRILIX.Galdalin.PSI.LinkEntities.BusinessEntities
{
    public class LinkBaseDataContract
    {
    }

    public class LinkBaseOutputCollectionDC
    {
    }

    public class EntityDetailsSearchParameter
    {
    }

    public class UpdateLinkDataContract
    {
    }
}

namespace MELRILIX.Galdalin.PSI.EFile.BusinessEntities
{
    public class ElfStatusPermissions
    {
    }
}

namespace MELRILIX.Galdalin.PSI.TaxNotebookToolkit.Consumer
{
    public class TNTLaunchPermissions
    {
    }
}

namespace MELRILIX.Galdalin.PSI.AppNotification.BusinessEntities
{
    public class AppConfigSettings
    {
    }

    public class Feature
    {
    }

    public class IntegratorApp
    {
    }

    public class IntegratorAppFirm
    {
    }

    public class IntegratorAppKey
    {
    }

    public class KeyStatus
    {
    }
}

namespace MELRILIX.CommonUIFramework.Infrastructure.Interface.Services
{
    public class BatchClientSearchArg
    {
    }

    public interface IBatchClientSearchArgs
    {
    }
}
