// Namespaces that 120's files import (using ...;) but whose types are not in the tree and are not called by 120.
// Declared so that those using directives resolve.
namespace Galdalin.KnowledgeCoach.Runtime.Program.Interface { }
namespace Galdalin.KnowledgeCoach.Interface.Compiler { }
namespace Galdalin.KnowledgeCoach.Interface.Serializer { }
namespace Galdalin.CommonLibrary.XML { }
