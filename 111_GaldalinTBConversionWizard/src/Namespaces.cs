// Log.cs and TBConversionWizard.cs import these namespaces but use no type of them; the tree declares them nowhere.
namespace Galdalin.CommonLibrary.Caching { }
namespace Galdalin.CommonLibrary.Wrappers { }
namespace Galdalin.CommonLibrary.Configuration.Access { }
namespace PostSharp.Patterns.Diagnostics.Backends.CategoryBased { }
