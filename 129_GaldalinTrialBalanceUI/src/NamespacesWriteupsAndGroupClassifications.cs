// Namespaces that files of the trial balance UI import and whose types the tree does not hold
// (the files use none of them): declared (empty) so the imports resolve.
namespace Galdalin.TrialBalance.LegacyReports.WriteupJournals { }
namespace TrialBalance.Presentation.Infrastructure.TreeViewMVP { }
namespace Galdalin.TrialBalance.UI.Services.GroupClassifications { }
namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications.Mappers { }
namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications.Resources { }
namespace Galdalin.TrialBalance.BL.UtilityClasses.Logging { }
namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications.UtilityClasses { }
