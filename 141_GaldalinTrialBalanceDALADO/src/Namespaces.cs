// Namespaces that 141's DBFactory.cs imports (using ...;) but whose types are not in the tree and are not called
// by 141. Declared so that those using directives resolve.
namespace Aspect { }
namespace General.AppLogAspect { }
