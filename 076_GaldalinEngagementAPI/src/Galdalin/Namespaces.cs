// Namespaces this part's files import whose types they do not use here (their source is not in the tree); declared so
// the imports resolve.

namespace Galdalin.Engagement.BL.Features.Broker.Resolvers { }
namespace Galdalin.Engagement.BL.Features.Workpaper { }
namespace Galdalin.CommonLibrary.Entities { }
namespace Galdalin.Engagement.Commands.Interfaces { }
namespace Galdalin.Engagement.Facade.Interfaces { }
namespace Galdalin.Engagement.Data.Infrastructure { }
namespace Galdalin.Engagement.API.dto { }
