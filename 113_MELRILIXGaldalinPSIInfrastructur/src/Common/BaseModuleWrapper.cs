using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Common
{
    /// <summary>
    /// Class to perform the PSI module initialization activities like assigning parent workitem
    /// Infrastructure consists of all the required common classes and enum from which all the PSI product related modules extend from
    /// </summary>
    public class BaseModuleWrapper : ModuleInit
    {
        /// <summary>
        /// This is the parent root that we are pulling from ParentWorkItem
        /// Child modules that inherit BaseModuleWrapper will get access to the parent root by referencing PSIWorkItem
        /// </summary>
        private static WorkItem parentWorkItem;

        /// <summary>
        /// Static, so every module deriving from this class shares one work item, and the last
        /// ParentWorkItem assignment wins. It stays null until the container has injected the
        /// dependency into some instance.
        /// </summary>
        public static WorkItem PSIWorkItem
        {
            get
            {                                
                return parentWorkItem;
            }
        }
        /// <summary>
        /// Service dependency that gets the parentworkitem from the container and assigns to our local member
        /// </summary>
        [ServiceDependency]
        public WorkItem ParentWorkItem
        {
            // Write-only; the container calls this setter when it builds the module, and readers
            // go through PSIWorkItem.
            set
            {
                parentWorkItem = value;
            }
        }
    }
}
