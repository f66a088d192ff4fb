// Namespaces that the legacy report / TB link views of src/MVP/Views import and whose types stand elsewhere or
// nowhere in the tree: declared (empty) so the imports resolve.
namespace Galdalin.TrialBalance.UI.MVP.IViewManagers { }
namespace PostSharp.Aspects.Configuration { }
namespace TBServicesAPILib { }
namespace Infragistics.Win.UltraWinListBar { }
// LegacyReportPropertiesView.InsertRowAtHeader.cs imports the VB6 module of the MVP model statically; what it names of it stands in
// 103's LegacyReportsGlobalVariables, which the file imports too.
namespace MVP_Model { internal static class MvpModelGlobals { } }
// The TB link insert view's parts import these (src/MVP/Views/TBLinkInsertView*.cs).
namespace Galdalin.TrialBalance.Aspects.Tracking { }
namespace Galdalin.CommonLibrary.Common.Misc { }
namespace Galdalin.TrialBalance.Infrastructure.Constants { }
namespace Infragistics.Win.Misc { }
namespace Infragistics.Win.Layout { }
