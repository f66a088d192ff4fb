// The add-in's entry class and the ribbon collection of its Globals, which Visual Studio generates for an Office
// add-in (ThisAddIn.cs and ThisAddIn.Designer.cs are not in the tree). WordRibbon reads the host's Word application
// through Globals.ThisAddIn.Application; the host hands it over when it initializes the add-in.
using System;
using Microsoft.Office.Tools.Ribbon;
using Word = Microsoft.Office.Interop.Word;

namespace Galdalin.Ribbon.WordAddIn
{
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        internal Word.Application Application;

        public ThisAddIn(object factory, IServiceProvider serviceProvider)
            : base(factory, serviceProvider, "AddIn", "ThisAddIn")
        {
            Globals.Factory = factory as Microsoft.Office.Tools.Word.ApplicationFactory;
        }

        protected override void Initialize()
        {
            base.Initialize();
            Application = GetHostItem<Word.Application>(typeof(Word.Application), "Application");
            Globals.ThisAddIn = this;
        }
    }

    internal sealed partial class ThisRibbonCollection
    {
        private readonly RibbonFactory m_Factory;

        internal ThisRibbonCollection(RibbonFactory factory)
        {
            m_Factory = factory;
        }
    }
}
