// Namespaces that 027's files import (using ...;) but whose types are not in the tree and are not called by 027.
// Declared so that those using directives resolve.
namespace Galdalin.Patterns.Exceptions { }
namespace Galdalin.Patterns.Exceptions.Logging { }
namespace Galdalin.CommonLibrary.Logging.Aspects { }
namespace Galdalin.CommonLibrary.Exceptions { }
namespace Galdalin.CommonLibrary.Utility { }
namespace Galdalin.CommonLibrary.Utility.ResultSetInternalObjects { }
namespace Galdalin.CommonLibrary.Attributes { }
namespace Galdalin.CommonLibrary.Di { }
