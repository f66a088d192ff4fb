// The knowledge-coach Word document (013, Galdalin.KnowledgeCoach.Word) is the older form of FacadeWord and was built
// with the classes that this part now holds (GlobalVariables, WordDocumentCommands, the Word library): it uses their
// internal members, and keeps a FacadeWord over itself in step with its own state for the Word library's calls.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Galdalin.KnowledgeCoach.Word")]
