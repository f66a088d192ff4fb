using System;

namespace LanteLio
{
    // ReSharper disable once InconsistentNaming
    namespace RefactoringTask
    {

        #region Repeatable Attribute Class

        /// <summary>
        /// Desired target for the DoAsDescribedAttribute.
        /// </summary>
        [AttributeUsage(
            AttributeTargets.All,
            AllowMultiple = true, Inherited = false)]
        // ReSharper disable once InconsistentNaming
        public class DoAsDescribedAttribute : TaskBaseAttribute
        {
            /// <summary>
            /// The description is the only positional argument. Status, Assigned and Rally
            /// inherited from TaskBaseAttribute are set as named arguments.
            /// </summary>
            public DoAsDescribedAttribute(string description)
            {
                Description = description;
            }

            /// <summary>
            /// This is a public field rather than a property. It is still readable through
            /// reflection on the attribute instance.
            /// </summary>
            public string Description;
        }

        #endregion

        #region Attributes

        /// <summary>
        /// An UpgradeHelper (UpgHelp) is a module that holds the code before it is moved into the
        /// business object. This simplifies understanding how the code works by grouping it together. 
        /// Moving from an UpgradeHelper module to the business object could be the last step.
        /// </summary>
        [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
        public class RelocateLogicAttribute : TaskBaseAttribute { }

        /// <summary>
        /// Those isolated into the DataLayer should use a framework call in place of an Interop dependency.
        /// </summary>
        [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
        public class ReplaceInteropScriptingWithFrameworkCallsAttribute : TaskBaseAttribute { }

        /// <summary>
        /// Use to show methods that are isolated in the DataLayer, hence should have no interop dependencies.
        /// Use VBProcessor.CallsIntoDataLayer.fsx to help with identification.
        /// </summary>
        [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
        public class IsolateIntoDataLayerAttribute : TaskBaseAttribute { }

        /// <summary>
        /// Use for logic that should be in a common library.
        /// </summary>
        [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
        public class MoveToCommonLibraryAttribute : TaskBaseAttribute { }

        #endregion
    }

}
