// Namespaces that this part's files import (using ...;) whose types are not in the tree (or sit in other parts' empty
// namespace declarations, which do not reach here) and that the files do not call; declared so that the directives resolve.
namespace Galdalin.Common.UpgradeHelpers { }
namespace Galdalin.TrialBalance.AuditIntegration { }
namespace Galdalin.TrialBalance.BL.Builders { }
namespace Galdalin.TrialBalance.BL.Office.Factories { }
namespace Galdalin.TrialBalance.BL.Office.Properties { }
namespace Galdalin.TrialBalance.BL.Office.WorkpaperManager { }
namespace Galdalin.TrialBalance.BL.Providers { }
namespace Galdalin.TrialBalance.BL.Utils { }
namespace Galdalin.TrialBalance.Commands.Aspects { }
namespace Galdalin.TrialBalance.Commands.Internal { }
namespace Galdalin.TrialBalance.Commands.Office.TB.COA { }
namespace Galdalin.TrialBalance.Communication { }
namespace Galdalin.TrialBalance.DataAccessInterface { }
namespace Galdalin.TrialBalance.ImportEngine { }
namespace Galdalin.TrialBalance.Infrastructure.Logging { }
namespace Galdalin.TrialBalance.LegacyReports.Thisworkbook { }
namespace Galdalin.TrialBalance.ObjectModel { }
namespace Galdalin.TrialBalance.UI.AspectsLogging { }
namespace Galdalin.TrialBalance.UI.COA { }
namespace Galdalin.TrialBalance.UI.MVP.PlainForms { }
namespace PostSharp.Reflection { }
namespace Galdalin.TrialBalance.ObjectModel.MetaData { }
namespace Galdalin.TrialBalance.ObjectModel.Worksheets { }
namespace Galdalin.TrialBalance.UI.COA.COAPlusImport.WordAdapter { }
namespace Galdalin.Common.UpgradeHelpers.VB6 { }
namespace Galdalin.TrialBalance.AuditIntegration.Enums { }
namespace Galdalin.TrialBalance.UI.MVP.PlainForms.WorkpaperProperties { }
namespace Galdalin.TrialBalance.Infrastructure.Definitions { }
namespace Galdalin.TrialBalance.Infrastructure.Contracts.Reporting.Legacy.DataItems { }
namespace Galdalin.TrialBalance.Commands.Office.MacrosDefinitions.WarningManagement { }

namespace Galdalin.TrialBalance.Infrastructure
{
    // The string tables the name/date query (NameDateQueryExcel_NOT_YET_REFACTORED) imports under aliases (Plt, TbCmd,
    // TbLabel, TbMsg, TbTell) and names no member of; declared so that the aliases resolve.
    internal static class AppStrings
    {
        internal static class Plt { }
        internal static class Cmd { }
        internal static class Label { }
        internal static class Msg { }
        internal static class Tell { }
    }
}
