// Namespaces that this part's files import (using ...;) whose types are not in the tree and that the files do not call;
// declared so that those using directives resolve.
namespace Galdalin.TrialBalance.Infrastructure.Services { }
