// Namespaces that LegacyReportCreateView's parts import and whose types stand elsewhere or nowhere in the tree:
// declared (empty) so the imports resolve.
namespace Galdalin.TrialBalance.BL.UI.Helpers { }
namespace Galdalin.TrialBalance.LegacyReports.Forms { }
