// Namespaces that 117's files import (using ...;) but whose types are not in the tree and are not called by 117.
// Declared so that those using directives resolve.
namespace Galdalin.TrialBalance.DomainModel { }
namespace Galdalin.TrialBalance.DataModel { }
namespace Galdalin.TrialBalance.Contracts.Misc { }
namespace Galdalin.TrialBalance.Infrastructure.Reports { }
namespace Galdalin.CommonLibrary.Localization { }
namespace UpgradeHelpers.Helpers { }
namespace PostSharp.Patterns.Contracts { }
namespace PostSharp.Aspects.Configuration { }
namespace PostSharp.Aspects.Dependencies { }
namespace UpgradeHelpers.VB6 { }
