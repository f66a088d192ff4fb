// Namespaces that 133's files import (using ...;) but whose types are not in the tree and are not called by 133.
// Declared so that those using directives resolve.
namespace Galdalin.TrialBalance.Translation.Application { }
namespace Galdalin.TrialBalance.VB6.Contracts { }
namespace PostSharp.Aspects.Serialization { }
