// Namespaces that 041's files import (using ...;) but whose types are not in the tree and are not called by 041.
// Declared so that those using directives resolve.
namespace Galdalin.KnowledgeCoach.Composite.CommonLibrary.CommandLib { }
namespace Galdalin.KnowledgeCoach.Composite.CommonLibrary.SDK { }
namespace Galdalin.KnowledgeCoach.Composite.CommonLibrary.UIControlLib { }
namespace Galdalin.KnowledgeCoach.Composite.CommonLibrary.WorkpaperComponent { }
namespace Galdalin.KnowledgeCoach.Composite.CommonLibrary.WorkpaperElements { }
namespace Galdalin.KnowledgeCoach.DataStore { }
namespace Galdalin.GeneralLedger.Interface { }
namespace Galdalin.CommonLibrary.WinForms { }
namespace Galdalin.CommonLibrary.Exceptions { }
