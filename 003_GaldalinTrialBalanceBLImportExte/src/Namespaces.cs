// Namespaces that 003's files import (using ...;) whose types are not in the tree and are not called by the files
// built here; declared so that those using directives resolve.
namespace Galdalin.TrialBalance.Infrastructure.Common { }
namespace Galdalin.Diagnostics.Logging { }
namespace Galdalin.Diagnostics.Logging.PostSharp { }
namespace Galdalin.TrialBalance.Infrastructure.Utilitys { }
namespace Galdalin.CommonLibrary.Forms { }
namespace Galdalin.TrialBalance.TrialBalanceStructure { }
namespace Galdalin.TrialBalanceStructure.Infrastructure.TbStructureHelper { }
namespace Galdalin.TrialBalance.Infrastructure.SMARTEngagementHeaderHelpers { }
namespace Galdalin.TrialBalance.BL.TbCommon { }
namespace Galdalin.TrialBalance.BL.ImportExternal.Csa.ClientVersionMapping { }
namespace Galdalin.TrialBalance.BL.ImportExternal.CSA_XSD { }
namespace Galdalin.TrialBalanceStructure.Bl.TbSructureCfgHelper { }
