// Namespaces that 106's files import (using ...;) but whose types are not in the tree and are not called by 106.
// Declared so that those using directives resolve.
namespace Galdalin.CommonLibrary.UiUtilities { }
