// Namespaces that 078's files import (using ...;) whose types are not in the tree: the facade's trace aspect
// namespaces (its [Trace] is 027's TraceAttribute, aliased in the project) and the PostSharp code-architecture
// namespace, whose attributes no file here uses.
namespace Galdalin.TrialBalance.BL.Facade.Com.Trace { }
namespace Galdalin.TrialBalance.BL.Facade.NonCom.Trace { }
namespace PostSharp.LanteLioAspects.CodeArchitecture { }
