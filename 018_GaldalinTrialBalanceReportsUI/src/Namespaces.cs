// Namespaces that 018's files import (using ...;) but that stand nowhere in the tree (or only in a part that is not
// built, 129, whose types 018 does not use). Declared so that those using directives resolve.
namespace Galdalin.CommonLibrary.Drawing.Windows { }
namespace Galdalin.Engagement.Bl { }
namespace Galdalin.TrialBalance.Bl { }
namespace Galdalin.TrialBalance.BL.Helper { }
namespace Galdalin.TrialBalance.Infrastructure.Data { }
namespace Galdalin.TrialBalance.Infrastructure.LogTablesHelper { }
namespace Galdalin.TrialBalance.Infrastructure.Tracing { }
namespace Galdalin.TrialBalance.Infrastructure.UI.Forms { }
namespace Galdalin.TrialBalance.Reports.CommonLibrary.CommonUI { }
namespace Galdalin.TrialBalance.Reports.Engine.Common { }
namespace Galdalin.TrialBalance.Reports.Engine.CommonLibrary.TBInfo { }
namespace Galdalin.TrialBalance.Reports.Engine.Reports.Rdlc.Report.Common { }
namespace Galdalin.TrialBalance.UI.Controls { }
// Imported by 103's CellInfo.cs, which this project builds until 103 is built.
namespace Galdalin.Common.UpgradeHelpers.VB6.DB.Module { }
namespace Galdalin.TrialBalance.BL.Office { }
namespace Galdalin.TrialBalance.DAL { }
namespace Galdalin.TrialBalance.Data { }
