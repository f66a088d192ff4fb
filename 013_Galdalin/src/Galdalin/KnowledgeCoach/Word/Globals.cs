// What Visual Studio generates beside a document customization (Globals and the document's designer half are not in the
// tree): the document class's constructor, which keeps the host's factory, and Globals, which holds the factory and the
// document once the document sets itself there in Initialize. The host's factory is typed as the stand-in's
// ApplicationFactory, which carries VSTO's Factory member CreateActionsPane (see that stand-in).
using System;

namespace Galdalin.KnowledgeCoach.Word
{
    internal sealed partial class Globals
    {
        private static WorkPaperDocument _WorkPaperDocument;
        private static Microsoft.Office.Tools.Word.ApplicationFactory _factory;

        internal static WorkPaperDocument WorkPaperDocument
        {
            get { return _WorkPaperDocument; }
            set
            {
                if (_WorkPaperDocument != null) throw new NotSupportedException();
                _WorkPaperDocument = value;
            }
        }

        internal static Microsoft.Office.Tools.Word.ApplicationFactory Factory
        {
            get { return _factory; }
            set
            {
                if (_factory != null) throw new NotSupportedException();
                _factory = value;
            }
        }
    }

    public sealed partial class WorkPaperDocument
    {
        public WorkPaperDocument(Microsoft.Office.Tools.Word.ApplicationFactory factory, IServiceProvider serviceProvider)
            : base(factory, serviceProvider, "WorkPaperDocument", "WorkPaperDocument")
        {
            Globals.Factory = factory;
        }
    }
}
