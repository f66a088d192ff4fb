// Namespaces that the account groupings view's parts (src/MVP/Views/AccountGroupings/AccountGroupingsView*.cs) import
// and whose types the files use none of; the tree declares them nowhere, under these or other names: declared (empty)
// so the imports resolve.
namespace Infragistics.Win.AppStyling { }
namespace Infragistics.Win.UltraWinStatusBar { }
namespace Infragistics.Win.UltraWinGrid.ExcelExport { }
namespace DevExpress.XtraGrid.Views.BandedGrid { }
namespace Galdalin.Common.Default { }
namespace Galdalin.CommonLibrary.CommonUI.Print.DevExpress { }
namespace Galdalin.CommonLibrary.Views.Print { }
namespace Galdalin.TrialBalance.BusinessLogicLayer.Office { }
namespace Galdalin.TrialBalance.BusinessLogicLayer.Settings { }
namespace Galdalin.TrialBalance.UI.MVP.IPresenters.AccountGroupings { }

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    // AccountGroupingsView.ButtonHandlers.cs imports this under the alias ProgressEventArgs and names no member of it; declared
    // nowhere in the tree, so declared (empty) only so that the directive resolves.
    internal class ProgressEventArgs { }
}
