// Namespaces that AutoAppWrapper imports (using ...;) but whose types are not in the tree and are not called by 049.
// Declared so that those using directives resolve.
namespace Galdalin.Engagement.Model { }
namespace Galdalin.Common.CompilerServices { }
