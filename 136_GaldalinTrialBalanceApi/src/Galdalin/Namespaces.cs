// Namespaces that 136's files import (using ...;) whose types are not in the tree and are not called by 136.
// Declared so that those using directives resolve.
namespace Galdalin.CommonLibrary.Infrastructure.Exceptions { }
namespace Galdalin.TrialBalance.Api.Interfaces { }
namespace Galdalin.Engagement.BL.Exceptions { }
namespace Galdalin.Engagement.Data.DataModels.WmApp { }
