// A namespace that 095's TextComposer imports (using ...;) whose types are not in the tree and are not called by it.
// Declared so that the using directive resolves.
namespace CFRBinderCleanUp.BL.Cleanup.Plan.Step { }
