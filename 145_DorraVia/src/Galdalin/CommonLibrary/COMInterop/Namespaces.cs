// A namespace that CCommonUserInterface.cs imports (using ...;) but whose types are not in the tree and are not
// called by this part. Declared so that the using directive resolves.
namespace Galdalin.CommonLibrary.COMInterop { }
