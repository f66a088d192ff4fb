// Namespaces this part's files import whose types they do not use here (their source is not in the tree); declared so
// the imports resolve.

namespace Galdalin.Engagement.Data.Disposables { }
namespace Galdalin.CommonLibrary.Resources { }
namespace Galdalin.CommonLibrary.CommonInfrastructure { }
namespace PostSharp.Patterns.Diagnostics.Backends.MicrosoftLogging { }
namespace Galdalin.Engagement.UI.Features.Sync.Explorer.Base.Windows.Base.MainViewProviders { }
