// Namespaces that 140's files import (using ...;) but that stand nowhere in the tree. Declared so that those using
// directives resolve.
namespace DatetimeExtendMethod { }
namespace Galdalin.CommonLibrary.Interfaces { }
namespace Galdalin.TrialBalance.Reports.Apidtos { }
namespace Galdalin.TrialBalance.Reports.ICommon { }
namespace Galdalin.TrialBalance.Reports.Engine.CommonObjects { }
namespace Galdalin.TrialBalance.Reports.Engine.Data.Services { }
namespace Galdalin.TrialBalance.Reports.Engine.Data.ServiceObjects { }
namespace Galdalin.TrialBalance.Reports.Engine.ExcelWorkpaperLangManager { }
namespace Galdalin.TrialBalance.Reports.Engine.Excel.ExcelReportHelper { }
namespace Galdalin.TrialBalance.Reports.Resources.Strings { }
