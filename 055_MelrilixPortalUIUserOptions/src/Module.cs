using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;


namespace Melrilix.Portal.UI.UserOptions
{
    /// <summary>
    /// Module entry point; it builds the portal user options controller only for firms on the
    /// stand-alone portal licence.
    /// </summary>
    public class Module : ModuleInit
    {
        WorkItem _rootWorkItem;

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            this._rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            base.Load();
            //Check if the account/firm is licensed for the stand-alone portal.
            //If not licensed, just return, i.e., the portal user options are not loaded.
            if (!Melrilix.Portal.UI.UserOptions.Common.SecurityHelper.IsAccountLicensedForStandAlonePortal())
            {
                return;
            }
            //Create model and var workitem.
            MELRILIX.CommonUIFramework.Infrastructure.Interface.ControlledWorkItem<ModuleController> moduleController =
                _rootWorkItem.WorkItems.AddNew<MELRILIX.CommonUIFramework.Infrastructure.Interface.ControlledWorkItem<ModuleController>>();
            // Run adds the Portal node to the left navigation, so nothing shows when the licence
            // check above returns early.
            moduleController.Controller.Run();
        }

    }
}
