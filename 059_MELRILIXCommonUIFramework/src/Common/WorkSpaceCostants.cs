namespace MELRILIX.CommonUIFramework.Common
{
    /// <summary>
    /// Work Space Costants to be used for workspace names
    /// </summary>
    public class WorkSpaceCostants
    {

        /// <summary>
        /// This value is used register the main workspace to smart factory
        /// </summary>
        public const string MAIN_GLOBAL_WORKSPACE = "MainShellWorkspace";

        /// <summary>
        /// Main Content area which plugins will use to display their content
        /// </summary>
        public const string CONTENT_WORKSPACE = "contentWorkspace";

        /// <summary>
        /// To register MyView
        /// </summary>
        public const string MYVIEW_PANEL_WORKSPACE = "MyViewPanelWorkspace";
        
        /// <summary>
        /// To register shared item
        /// </summary>
        public const string SHARED_VIEW_PANEL_WORKSPACE = "SharedViewPanelWorkspace";       
        
        /// <summary>
        /// To register Modalwindows
        /// </summary>
        public const string MODAL_WINDOWS = "ModalWindows";       

        /// <summary>
        /// To register MyView
        /// </summary>
        public const string MY_VIEWS_TREE = "MyViewTree";       

        /// <summary>
        /// To register the shared views tree
        /// </summary>
        public const string SHARED_VIEWS_TREE = "SharedViewTree";
      
        /// <summary>
        /// The namespace for the workspace for the left panel window
        /// </summary>
        public const string LEFT_PANEL_WORKSPACE = "LeftPanelWorkspace";

        /// <summary>
        ///  TO get the Views Tree.
        /// </summary>
        public const string VIEWS_TREE = "ViewTree";


        /// <summary>
        /// The namespace for the workspace for the user options content window
        /// </summary>
        public const string USEROPTIONS_WORKSPACE = "UserOptionsContentWorkspace"; 

        /// <summary>
        /// The namespace for Command center left nav workspace
        /// </summary>
        public const string COMMAND_CENTER_LEFT_NAV_WORKSPACE = "CommandCenterLeftNavWorkspace";


        /// <summary>
        /// The namespace for Command center recent tasks workspace
        /// </summary>
        public const string COMMAND_CENTER_RECENT_TASKS_WORKSPACE = "CommandCenterRecentTasksWorkspace";

        /// <summary>
        /// The namespace for Command center main content workspace
        /// </summary>
        public const string COMMAND_CENTER_MAIN_CONTENT_WORKSPACE = "CommandCenterMainContentWorkspace";

    }
}
