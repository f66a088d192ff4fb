namespace Melrilix.Portal.UI.SDK
{
    using System;

    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using Microsoft.Practices.ObjectBuilder;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.CompositeUI.UIElements;

    using MELRILIX.CommonUIFramework.Infrastructure.Interface;
    using Microsoft.Practices.CompositeUI.Utility;
    using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing.Provider;

    /// <summary>
    /// Inherits the ModuleInit to Load the module
    /// </summary>
    [ComVisible(false)]
    public class Module : ModuleInit
    {
        /// <summary>
        /// The root work item is created by the bootstrap class.
        /// </summary>
        WorkItem _rootWorkItem;

        /// <summary>
        /// The dependency injected constructor.  Note that the
        /// dependency injection pattern is the preferred approach
        /// in that it leaves the module open to being integrated into
        /// environments where the WorkItem object isn't necessarily
        /// built according to our expectations.  The alternative
        /// constructor approach would require that the caller pass
        /// in the root work item object which would be less flexible.
        /// </summary>
        /// <param name="rootWorkItem"></param>
        [InjectionConstructor]
        public Module([ServiceDependency]WorkItem rootWorkItem)
        {
            // Kept so Load can add the portal work item under the root; Load reads it without a
            // null check, so injection must supply it.
            _rootWorkItem = rootWorkItem;
        }

        /// <summary>
        /// Hook for loading a Module. Called from Initialize(). 
        ///If you need a services loaded required by another Module, those
        ///services should be in the RootWorkItem.  Only loaded when using
        ///XmlcatalogBootStrapper.
        /// </summary>
        public override void Load()
        {

            //
            // Call Load on the base to ensure descendent classes work.
            //
            base.Load();

            // The work item is looked up by the same key it is added under, so a second Load finds
            // it and neither creates another controller nor runs it again. Both spellings must be
            // changed together, or the guard stops matching.
            if (!_rootWorkItem.WorkItems.Contains("ProtalWorkItem"))
                _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>("ProtalWorkItem").Controller.Run();
        }
    }
}
