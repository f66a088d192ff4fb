// Namespaces that 036's files import (using ...;) but that no part declares; declared so that those using
// directives resolve. The types 036 needs from them stand in src/ under these names.
namespace Galdalin.CommonLibrary.BdsProxy { }
namespace Galdalin.CommonLibrary.EventManagement { }
namespace Galdalin.CommonLibrary.Configuration { }
namespace Galdalin.CommonLibrary.Collections { }
namespace Galdalin.CommonLibrary.Serialization { }
namespace Galdalin.CommonControls.Dialogs { }
namespace Galdalin.CommonControls.Controls { }
namespace Galdalin.KnowledgeCoach.DataModel.DataTable { }
namespace Galdalin.KnowledgeCoach.INotifier { }
namespace Galdalin.KnowledgeCoach.Interface.Providers { }
namespace Galdalin.KnowledgeCoach.Interface.DataContracts { }
namespace Galdalin.KnowledgeCoach.Services.BdsUtility { }
namespace Galdalin.KnowledgeCoach.Services.PersistentData { }
namespace Galdalin.KnowledgeCoach.Services.UI.Dialogs { }
namespace Galdalin.KnowledgeCoach.Services.WorkpaperPaneHelper { }
