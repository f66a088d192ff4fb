// Namespaces this part's files import whose types they do not use here (their source is not in the tree); declared so
// the imports resolve.

namespace PostSharp.Patterns.Diagnostics.Recording { }
namespace Galdalin.Engagement.Infrastructure.Exceptions { }
namespace Galdalin.Engagement.Common.Exceptions { }
namespace Galdalin.Engagement.Infrastructure.All { }
namespace Galdalin.Engagement.BL.All { }
namespace Galdalin.Engagement.Commands.All { }
namespace Galdalin.Engagement.Services.ScheduledTask { }
namespace Galdalin.Engagement.Services.SecurityTimeStamp { }
namespace Galdalin.Engagement.Services.IpAddressValidation { }
