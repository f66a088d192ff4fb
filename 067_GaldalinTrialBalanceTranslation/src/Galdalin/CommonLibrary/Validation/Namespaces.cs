// A namespace that three of 067's query files import (using ...;) but whose types are not in the tree and are not
// called by 067. Declared so that those using directives resolve.
namespace Galdalin.CommonLibrary.Validation { }
