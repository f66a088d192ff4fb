// Namespaces that 022's files import (using ...;) but whose types are not in the tree and are not called by 022.
// Declared so that those using directives resolve.
namespace MSExcelRefEdit { }
namespace WordRefEdit { }
namespace Galdalin.CommonLibrary.InterOp { }
namespace Galdalin.CommonLibrary.Utility { }
namespace Galdalin.CommonLibrary.Web { }
namespace Galdalin.CommonLibrary.Database { }
namespace Galdalin.Engagement.Events { }
namespace Galdalin.Engagement.Ex.Database { }
namespace Galdalin.Engagement.Ex.WrappedEventHelpers { }
namespace Galdalin.Engagement.CommonLibrary { }
