// Namespaces that 003's files import (using ...;) whose types are not in the tree and are not called by the files
// built here; declared so that those using directives resolve.
namespace Galdalin.TrialBalance.Infrastructure.Common { }
