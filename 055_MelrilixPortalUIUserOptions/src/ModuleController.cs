/*
 * Adds a Portal node with a Login Credentials child to the user options left navigation, then
 * drives the credentials view through event-broker topics. When the item is selected, one
 * LoginCredentials smart part is created or reused and then shown. When Save is clicked, the view
 * is validated and saved, then reloaded if it is showing or discarded if it is not. Run must
 * complete first, because the save and validation path uses the tree item built in ExtendToolStrip
 * and the title service fetched at the end of Run.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.CompositeUI.Utility;
using MELRILIX.CommonUIFramework.Infrastructure.Interface;
using Microsoft.Practices.ObjectBuilder;
using Melrilix.Portal.UI.Common.UIClasses;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI.EventBroker;
using Melrilix.Portal.UI.Common;
using Melrilix.Portal.UI.UserOptions.Views;
using MELRILIX.CommonUIFramework.Infrastructure.Interface.Services;
using MELRILIX.CommonUIFramework.Controls;
using Resources = Melrilix.Portal.UI.Common.Resources;

namespace Melrilix.Portal.UI.UserOptions
{
    /// <summary>
    /// Portal user options controller.
    /// </summary>
    public sealed class ModuleController : WorkItemController, IDisposable
    {
        /// <summary>
        /// Not read anywhere in this class.
        /// </summary>
        private const string LeftnavTreeView = "UserOptionsTreeView";
        private WorkItem _workItem;
        /// <summary>
        /// Static, so every instance shares the last root work item passed to a constructor, and
        /// other code can read or replace it through RootWorkItem.
        /// </summary>
        private static WorkItem _RootWorkItem;
        GALDALINTreeViewItem portalTviHeader;
        GALDALINTreeViewItem portalTviLoginCredentials;
        /// <summary>
        /// Null until the credentials item is first selected, and set back to null by
        /// UnloadPortalCredentials; every use checks for null.
        /// </summary>
        ILoginCredentials _PortalLoginCredentialOption;
        IUserOptionsWindowService userOptionsWindowTitleService;


        /// <summary>
        /// Remembers that the last save failed validation, so the next passing save can clear
        /// IsSaveFailed on the title service.
        /// </summary>
        private bool _errorsInPortalOption = false;
        private bool isDisposed;

        public static WorkItem RootWorkItem
        {
            get
            {
                return _RootWorkItem;
            }
            set
            {
                _RootWorkItem = value;
            }
        }

        /// <summary>
        /// Stores the injected work item both per instance and in the shared static RootWorkItem.
        /// </summary>
        [InjectionConstructor]
        public ModuleController([ServiceDependency] WorkItem rootWorkItem)
        {
            _workItem = rootWorkItem;
            _RootWorkItem = rootWorkItem;
        }

        /// <summary>
        /// Run processing and setting up the portal user options.
        /// </summary>
        public override void Run()
        {
            // Order matters: ExtendToolStrip creates the tree items that CheckErrorsOnScreen later
            // writes to. InitializeCommonServices runs last, so the title service is null until
            // Run finishes.
            AddServices();
            ExtendMenu();
            ExtendToolStrip();
            AddViews();
            AddUIExtentions();
            InitializeCommonServices();
        }

        /// <summary>
        /// This method initializes common services..
        /// </summary>
        public void InitializeCommonServices()
        {
            // Get may return null when the service is not registered, so every use of
            // userOptionsWindowTitleService checks for null.
            userOptionsWindowTitleService = RootWorkItem.Services.Get<IUserOptionsWindowService>();
        }

        #region Private Methods

        /// <summary>
        /// Empty; kept as one of the setup steps called by Run.
        /// </summary>
        private void AddUIExtentions()
        {
        }

        private void AddServices()
        {
            //Nothing to add.
        }

        private void ExtendMenu()
        {
            //Nothing to add.
        }

        private void ExtendToolStrip()
        {  
            //add folders
            portalTviHeader = new GALDALINTreeViewItem();
            // The cast assumes the style key exists in application resources as a Style.
            portalTviHeader.Style = (Style)Application.Current.Resources["GaldalinLeftNavTreeViewItem"];
            portalTviHeader.Header = Resources.UIResource.Common_Title;
            portalTviHeader.Name = "Portal";


            // The child node; its in-place error flag and message are set by CheckErrorsOnScreen
            // and ClearInplaceError.
            portalTviLoginCredentials =  new GALDALINTreeViewItem();
            portalTviLoginCredentials.Style = (Style)Application.Current.Resources["GaldalinLeftNavTreeViewItem"];
            portalTviLoginCredentials.Header = Resources.UIResource.UserOption_Header_LoginCredentials;
            portalTviLoginCredentials.Name = "LoginCredentials";
            // The Tag names the parent node ("Portal").
            portalTviLoginCredentials.Tag = "Portal";


            // The child must be attached before the header is handed to the extension site, so
            // both appear together in the left navigation.
            portalTviHeader.Items.Add(portalTviLoginCredentials);

            //Add the treeviewItem to the sub folder.
            RootWorkItem.UIExtensionSites["UserOptionsLeftNav"].Add<GALDALINTreeViewItem>(portalTviHeader);
        }

        /// <summary>
        /// Adds the views.
        /// </summary>
        private void AddViews()
        {
        }

        #endregion Private Methods

        #region Event Subscribers

        /// <summary>
        /// Called when an item is selected in the user options list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="itemSelected"></param>
        [EventSubscription("topic://OnListBoxSelectionChanged", Thread = ThreadOption.UserInterface)]
        public void OnDocument_Selected(object sender, DataEventArgs<string> itemSelected)
        {
            // Ignores null event args, null data and empty strings. A whitespace-only string
            // passes here but fails the trimmed match below.
            if (itemSelected == null || itemSelected.Data == null || itemSelected.Data == string.Empty)
                return;
            string title;
            //If login Credentails selected
            if (itemSelected.Data.Trim() == "Login Credentials")
            {
                // The smart part name acts as a single-instance key: selecting the item again
                // reuses the existing view, so unsaved edits survive switching between options.
                if (base.WorkItem.SmartParts.Contains("PortalLoginCredentialOption"))
                {
                    _PortalLoginCredentialOption = base.WorkItem.SmartParts.Get<LoginCredentials>("PortalLoginCredentialOption");
                }
                else
                {
                    // Only a newly created view is loaded from the service. A reused view keeps
                    // whatever the user has typed.
                    _PortalLoginCredentialOption = base.WorkItem.SmartParts.AddNew<LoginCredentials>("PortalLoginCredentialOption");
                    LoadPortalCredentialOption();
                }

                // The window title is set only if the title service was found during Run.
                title = Resources.UIResource.UserOption_Title_UserOptionsWindow;
                if (userOptionsWindowTitleService != null)
                {
                    userOptionsWindowTitleService.UserOptionsWindowTitle = title;
                }

                // The view is shown in the content workspace of the shared root work item.
                RootWorkItem.Workspaces["UserOptionsContentWorkspace"].Show(_PortalLoginCredentialOption);
            }
        }
        #endregion Event Subscribers

        #region Portal Login Credential Option Related Methods.
        /// <summary>
        /// Load the Portal Login Credential Option
        /// </summary>
        private void LoadPortalCredentialOption()
        {
            // LoadPortalCredentialOption and SavePortalLoginCredentialOption are no-ops when no
            // view has been created yet.
            if (_PortalLoginCredentialOption != null)
                _PortalLoginCredentialOption.Load();
        }

        /// <summary>
        /// Save the Portal Login Credential Option
        /// </summary>
        private void SavePortalLoginCredentialOption()
        {
            if (_PortalLoginCredentialOption != null)
                _PortalLoginCredentialOption.Save();
        }

        /// <summary>
        /// Handles the user options Save topic on the UI thread; validation gates the save.
        /// </summary>
        [EventSubscription("OnUserOptionsSaveClicked", Thread = ThreadOption.UserInterface)]
        public void OnSaveClicked(object sender, DataEventArgs<string> args)
        {
            //If there are any errors bring focus in to the erroring field.
            if (!CheckErrorsOnScreen())
            {
                // On validation failure nothing is saved: the flag is set, the window is told the
                // save failed, and a warning box is shown.
                _errorsInPortalOption = true;
                if (userOptionsWindowTitleService != null)
                {
                    userOptionsWindowTitleService.IsSaveFailed = true;
                }
                string messageText = Resources.UIResource.UserOption_Msg_ErrorUpdateUseroptions;
                string messageTitle = Resources.UIResource.UserOption_Title_UpdateUseroptions;
                GALDALINMessageBox.Show(GALDALINMessageBoxType.Warning, messageTitle, messageText, null, false, GALDALINMessageBoxImage.Warning);
                return;
            }
            // A save that passes after an earlier failure resets the failure state, but only when
            // the title service exists; otherwise the flag stays true.
            if (_errorsInPortalOption)
            {
                if (userOptionsWindowTitleService != null)
                {
                    _errorsInPortalOption = false;
                    userOptionsWindowTitleService.IsSaveFailed = false;
                }
            }

            // Saving is safe to call when no view exists, because the method checks for null.
            SavePortalLoginCredentialOption();

            // reload Login Credential Options if the option is displayed.
            if (_PortalLoginCredentialOption != null)
            {
                // Compares the type of the workspace's active smart part with the view's type to
                // decide whether the credentials page is currently displayed.
                Type activeType = base.WorkItem.Workspaces["UserOptionsContentWorkspace"].ActiveSmartPart.GetType();
                if (activeType == _PortalLoginCredentialOption.GetType())
                {
                    // A displayed view is refreshed from the service so it shows what was actually
                    // stored.
                    LoadPortalCredentialOption();
                }
                else
                {
                    // A hidden view is removed, so the next selection creates a fresh one and
                    // loads it.
                    UnloadPortalCredentials();
                }
            }
        }

        /// <summary>
        /// Unload Portal Login Credentials form memory.
        /// </summary>
        private void UnloadPortalCredentials()
        {
            if (_PortalLoginCredentialOption != null)
            {
                // Removing the view from SmartParts together with nulling the field makes the
                // Contains check in OnDocument_Selected false again.
                base.WorkItem.SmartParts.Remove(_PortalLoginCredentialOption);
                _PortalLoginCredentialOption = null;
            }
        }

        /// <summary>
        /// Check for login credentials page errors.
        /// 
        /// Show an in-place error on the login credentials node if there are any errors.
        /// </summary>
        private bool CheckErrorsOnScreen()
        {
            // The previous error marker is always cleared first, so a passing validation leaves
            // the node error-free.
            ClearInplaceError();
            
            // With no view created, there is nothing to validate and the check passes.
            if (_PortalLoginCredentialOption != null &&
                    !_PortalLoginCredentialOption.Validate())
            {
                // The error is shown on the left-nav node and scrolled into view, because the user
                // may be looking at another option page.
                portalTviLoginCredentials.ShowInplaceError = true;
                portalTviLoginCredentials.InplaceErrorMessage = Resources.UIResource.UserOption_Msg_InplaceError;
                portalTviLoginCredentials.BringIntoView();
                return false;
            }

            
            return true;
        }

        /// <summary>
        /// Assumes ExtendToolStrip has run; before that, portalTviLoginCredentials is null.
        /// </summary>
        private void ClearInplaceError()
        {
            portalTviLoginCredentials.ShowInplaceError = false;
        }

        #endregion Portal Login Credential Option Related Methods.

        #region IDisposable Members

        /// <summary>
        /// The new keyword hides the base Dispose, so a call through a base-class reference does
        /// not reach this method.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void Dispose(bool disposing)
        {
            // isDisposed is set only inside the disposing branch, so a call with disposing false
            // never marks the object disposed.
            if (!isDisposed)
            {
                if (disposing)
                {
                    // Any exception during cleanup is swallowed, which can leave isDisposed false;
                    // base.Dispose still runs afterwards.
                    try
                    {
                        /*Dispose all private variable*/
                        _workItem = null;
                        if (portalTviHeader != null)
                        {
                            portalTviHeader.Dispose();
                            portalTviHeader = null;
                        }

                        if (portalTviLoginCredentials != null)
                        {
                            portalTviLoginCredentials.Dispose();
                            portalTviLoginCredentials = null;
                        }
                        _PortalLoginCredentialOption = null;
                        userOptionsWindowTitleService = null;
                        isDisposed = true;
                    }
                    catch { }
                }
            }

            // base.Dispose is called on every call, including repeated ones.
            base.Dispose(disposing);
        }
        #endregion IDisposable Members
    }
}
