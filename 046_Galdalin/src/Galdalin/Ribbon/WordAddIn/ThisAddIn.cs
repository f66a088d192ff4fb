// The add-in's entry class and the ribbon collection of its Globals, which Visual Studio generates for an Office
// add-in (ThisAddIn.cs and ThisAddIn.Designer.cs are not in the tree). WordRibbon reads the host's Word application
// through Globals.ThisAddIn.Application; the host hands it over when it initializes the add-in. Office asks the
// add-in for its ribbon (CreateRibbonExtensibilityObject) and for its automation object
// (RequestComAddInAutomationService: 093's communicator joined to the ribbon, which the knowledge-coach documents
// find among Word's COM add-ins and register with); a change of the active document refreshes the ribbon's state.
using System;
using Galdalin.Ribbon.Common;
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

        protected override void FinishInitialization()
        {
            this.Startup += new EventHandler(ThisAddIn_Startup);
            base.FinishInitialization();
        }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            Application.DocumentChange += new Word.ApplicationEvents4_DocumentChangeEventHandler(Application_DocumentChange);
        }

        private void Application_DocumentChange()
        {
            Ribbon.RefreshRibbonState(Application.ActiveDocument);
        }

        private WordRibbon m_Ribbon;

        internal WordRibbon Ribbon
        {
            get { return m_Ribbon ?? (m_Ribbon = new WordRibbon()); }
        }

        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return Ribbon;
        }

        protected override object RequestComAddInAutomationService()
        {
            CommunicateOfficeToRibbon communicator = new CommunicateOfficeToRibbon();
            communicator.SetAddInObject(Ribbon);
            return communicator;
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
