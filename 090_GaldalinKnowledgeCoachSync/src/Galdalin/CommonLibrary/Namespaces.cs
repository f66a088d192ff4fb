// Namespaces that 090's files import (using ...;) but whose types are not in the tree and are not called by 090.
// Declared so that those using directives resolve.
namespace Galdalin.CommonLibrary.DataTypes { }
namespace Galdalin.CommonLibrary.Infrastructure.Logging { }
namespace Galdalin.CommonLibrary.Infrastructure.IOAccess { }
