using System;
using Galdalin.KnowledgeCoach.WordAddin;

namespace Galdalin.KnowledgeCoach.WordAddIn
{
    /// <summary>
    /// The add-in's entry class, created by the Office host. It keeps the host objects that Backend hands to the
    /// back-end DLL and passes start-up and the automation request on to Backend.
    /// </summary>
    public sealed partial class KCAddIn : Microsoft.Office.Tools.AddInBase
    {
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;
        internal Microsoft.Office.Tools.SmartTagCollection VstoSmartTags;
        internal Microsoft.Office.Interop.Word.Application Application;

        public KCAddIn(Microsoft.Office.Tools.Factory factory, IServiceProvider serviceProvider)
            : base(factory, serviceProvider, "AddIn", "KCAddIn")
        {
            Globals.Factory = factory;
        }

        protected override void Initialize()
        {
            base.Initialize();
            Application = GetHostItem<Microsoft.Office.Interop.Word.Application>(typeof(Microsoft.Office.Interop.Word.Application), "Application");
            Globals.KCAddIn = this;
            CustomTaskPanes = Globals.Factory.CreateCustomTaskPaneCollection(null, null, "CustomTaskPanes", "CustomTaskPanes", this);
            VstoSmartTags = Globals.Factory.CreateSmartTagCollection(null, null, "VstoSmartTags", "VstoSmartTags", this);
        }

        protected override void FinishInitialization()
        {
            Backend.InternalStartup();
            base.FinishInitialization();
        }

        protected override object RequestComAddInAutomationService()
        {
            return Backend.RequestComAddInAutomationService();
        }
    }

    internal sealed partial class Globals
    {
        internal static KCAddIn KCAddIn;
        internal static Microsoft.Office.Tools.Factory Factory;
    }
}
