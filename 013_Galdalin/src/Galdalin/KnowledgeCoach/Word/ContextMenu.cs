/*
 * Builds and shows a Word right-click popup for the current workpaper. ContextMenu finds or
 * creates a temporary popup command bar named per workpaper instance, initializes each
 * ContextMenuItem against it, and forwards every item click through its own ContextMenuClicked
 * event. Each item maps its Tag to a ContextMenuCommands value, which CheckState uses to ask the
 * workpaper document whether that command is enabled. Initialize must run before ShowPopUp, and
 * each try block logs an exception through GaldalinTrace before rethrowing it.
 */
using System.Linq;
using System;
using Microsoft.Office.Core;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;

namespace Galdalin.KnowledgeCoach.Word
{

    public class ContextMenu : IWordCommandBar
    {
        /// <summary>
        /// The popup bar found or created by Initialize; it is null until then.
        /// </summary>
        private CommandBar _commndBar;

        /// <summary>
        /// Raised with the clicked item whenever an item's ContextMenuItemClicked fires, once
        /// Initialize has subscribed to it.
        /// </summary>
        public event MenuItemClickedEventHandler ContextMenuClicked;
        private string _name;
        private ContextMenuItem[] _menuItems;
        public CommandBar WordCommandBar
        {
            get { return _commndBar; }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public ContextMenuItem[] MenuItems
        {
            get { return _menuItems; }
            set { _menuItems = value; }
        }

        /// <summary>
        /// Refreshes each item's enabled state; a null item array is skipped, so this does nothing
        /// before items are set.
        /// </summary>
        public void CheckState()
        {
            if (MenuItems != null)
            {
                foreach (ContextMenuItem item in MenuItems)
                {
                    item.CheckState();
                }
            }
        }

        public void Initialize(ContextMenuSettings settings)
        {
            string workpaperinstanceid;
            try
            {
                // The workpaper instance id is appended so each workpaper document gets its own
                // bar, e.g. name "Review" with id "42" gives "Review-42".
                workpaperinstanceid = Globals.WorkPaperDocument.m_WorkpaperInstanceId;
                var commandBarName = _name + "-" + workpaperinstanceid;
                // Reuses an existing bar with exactly that name, so initializing again for the
                // same workpaper does not add a second bar.
                _commndBar = settings.WordCommandBars.OfType<CommandBar>().FirstOrDefault(p => p.Name == commandBarName);
                if (_commndBar == null)
                {
                    // The last argument marks the bar temporary, so Word discards it when the
                    // application closes; missing leaves the menu-bar option at its default.
                    _commndBar = settings.WordCommandBars.Add(commandBarName,
                                                              MsoBarPosition.msoBarPopup,
                                                              missing, true);
                }
                // _menuItems must be set beforehand, since a null array throws here and is logged
                // and rethrown. Each call adds another click subscription per item, so a second
                // Initialize makes ContextMenuClicked fire twice per click.
                foreach (ContextMenuItem item in _menuItems)
                {
                    item.Initialize(this);
                    item.ContextMenuItemClicked += item_ContextMenuItemClicked;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Relays an item click to ContextMenuClicked; with no subscribers the click is dropped.
        /// </summary>
        void item_ContextMenuItemClicked(ContextMenuItem item)
        {
            try
            {
                if (ContextMenuClicked != null)
                {
                    ContextMenuClicked(item);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }

        }

        public void ShowPopUp()
        {
            try
            {
                // Passing missing for both coordinates lets Office place the popup at the mouse
                // pointer.
                _commndBar.ShowPopup(missing, missing);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Passed to COM calls to omit optional parameters.
        /// </summary>
        private object missing = System.Type.Missing;

        #region IWordCommandBar Members

        /// <summary>
        /// Items receive this menu as IWordCommandBar in Initialize and reach the bar's controls
        /// through this property.
        /// </summary>
        public CommandBarControls WordCommandBarControl
        {
            get { return WordCommandBar.Controls; }
        }

        #endregion

    }



    /// <summary>
    /// One entry of the popup, configured through its properties and bound to a Word command bar
    /// control; clicks are reported through ContextMenuItemClicked.
    /// </summary>
    public class ContextMenuItem : IWordCommandBar
    {
        /// <summary>
        /// Null until the item is bound to a control; CheckState and WordCommandBarControl both
        /// handle the null case.
        /// </summary>
        private CommandBarControl _commandBarControl;
        public event MenuItemClickedEventHandler ContextMenuItemClicked;
        public string Name { get; set; }
        private string _text;
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
        private int _faceId;
        public int FaceId
        {
            get { return _faceId; }
            set { _faceId = value; }
        }

        private string _tag;
        public string Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        private string _iconName;

        public string IconName
        {
            get { return _iconName; }
            set { _iconName = value; }
        }
        private string _clickCommandHandler;
        public string ClickCommandHandler
        {
            get { return _clickCommandHandler; }
            set { _clickCommandHandler = value; }
        }
        public ContextMenuItem[] SubMenus { get; set; }

        public ContextMenuCommands Command
        {
            get
            {
                // Every occurrence of Name plus an underscore is removed, and the rest is parsed
                // case-insensitively. For example, Name "Review" and Tag "Review_open" leave
                // "open", which matches a member named Open. A null Tag or text with no matching
                // member throws.
                string commandText = _tag.Replace(Name + "_", "");
                return (ContextMenuCommands)Enum.Parse(typeof(ContextMenuCommands), commandText, true);
            }
        }
        public void CheckState()
        {
            if (_commandBarControl != null)
            {
                // Asks the workpaper document whether this command is enabled, so a Tag that does
                // not map to a ContextMenuCommands value throws here.
                _commandBarControl.Enabled = Globals.WorkPaperDocument.GetMenuCommandEnbledState(Command);
            }
        }


        /// <summary>
        /// Re-raises the click for the given item rather than for this one, timing it under that
        /// item's Text.
        /// </summary>
        void item_ContextMenuItemClicked(ContextMenuItem item)
        {
            using (FunctionTimer ft = new FunctionTimer(item.Text))
            {
                try
                {
                    if (ContextMenuItemClicked != null)
                    {
                        ContextMenuItemClicked(item);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }
        /// <summary>
        /// Matches the CommandBarButton Click signature. It reports this item, timed under the
        /// button caption, and leaves CancelDefault unchanged.
        /// </summary>
        private void MenuItemClicked(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            using (FunctionTimer ft = new FunctionTimer(Ctrl.Caption))
            {
                try
                {
                    if (ContextMenuItemClicked != null)
                    {
                        ContextMenuItemClicked(this);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        #region Utility Functions
        /// <summary>
        /// Loads a named resource image and converts it to the IPictureDisp form that command bar
        /// buttons take.
        /// </summary>
        private static stdole.IPictureDisp getImage(string iconName)
        {
            stdole.IPictureDisp image = null;
            try
            {
                System.Drawing.Image rimage = Interface.ResourceHelper.GetImage(iconName);
                image = ConvertImage.Convert(rimage);

            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
            return image;

        }

        /// <summary>
        /// Returns the resource image as a System.Drawing image without conversion.
        /// </summary>
        private System.Drawing.Image GetImageFromResourceFile(string imageName)
        {
            try
            {
                return Interface.ResourceHelper.GetImage(imageName);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }


        #endregion
        #region IWordCommandBar Members

        public CommandBarControls WordCommandBarControl
        {
            get
            {
                // Only a popup control has child controls, so a plain button or an unbound item
                // yields null.
                if (_commandBarControl is CommandBarPopup)
                {
                    return (_commandBarControl as CommandBarPopup).Controls;
                }
                return null;
            }
        }
        private object missing = System.Type.Missing;

        #endregion
    }
}
