// A namespace that 038's files import (using ...;) but whose types (VSTO's GetVstoObject extensions) 038 does not call.
// Declared so that the using directive resolves.
namespace Microsoft.Office.Tools.Excel.Extensions { }
