// Namespaces (and the type of a using static) that this part's files import but whose members it does not call;
// they are declared nowhere in the tree. Declared here so that those using directives resolve.
namespace Galdalin.KnowledgeCoach.Interface.GCClone { }
namespace Galdalin.CommonLibrary.ExceptionManagement { }
namespace Galdalin.CommonLibrary.EncryptionDecryption { }
namespace Galdalin.KnowledgeCoach.Interface
{
    internal static class ProgramDataHandler { }
}
