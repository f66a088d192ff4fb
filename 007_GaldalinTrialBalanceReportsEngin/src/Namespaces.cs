// Namespaces that this part's files import (using ...;) but that stand nowhere in the tree.
// Declared so that those using directives resolve.
namespace Galdalin.TrialBalance.Reports.CommonLibrary.DataPattern { }
namespace Galdalin.TrialBalance.Reports.CommonLibrary.DataModel { }
namespace Galdalin.TrialBalance.Reports.CommonLibrary.Constants { }
namespace Galdalin.TrialBalance.Reports.CommonLibrary.Aspects { }
namespace Galdalin.TrialBalance.Reports.Engine.DataModel { }
namespace Galdalin.TrialBalance.Reports.Engine.Constructs { }
namespace Galdalin.TrialBalance.Reports.Constructs { }
namespace Galdalin.TrialBalance.Reports.Engagement { }
namespace Galdalin.TrialBalance.DataAccess { }
namespace Galdalin.CommonLibrary.Plugin.Data.DataAccess { }
namespace Galdalin.CommonLibrary.DataAccess { }
namespace Galdalin.CommonLibrary.Constants { }
