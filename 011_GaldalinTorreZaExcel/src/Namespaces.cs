// Namespaces that 011's files import (using ...;) but whose types are not in the tree and are not called by 011.
// Declared so that those using directives resolve.
namespace Galdalin.TorreZa.Excel.Helper.Constants { }
namespace Galdalin.TorreZa.Excel.Helper.Loggers { }
namespace Galdalin.TorreZa.Excel.Services { }
namespace Galdalin.TorreZa.Excel.Presentation { }
namespace Galdalin.TorreZa.Excel.UserInterface.FormCode { }
namespace Galdalin.TorreZa.Syvofen.DataConversion { }
namespace Galdalin.TorreZa.BusinessLogic { }
namespace Galdalin.CommonLibrary.RTF { }
namespace Galdalin.CommonLibrary.WinFormsLib { }
