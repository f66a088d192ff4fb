// Namespaces that 002's AssemblyInfo imports (using ...;) with no type of theirs used; declared so that those using
// directives resolve (PostSharp.Reflection: an empty namespace in the referenced stub would not be visible).
namespace GaldaLinDataAccessLib { }
namespace PostSharp.Reflection { }
