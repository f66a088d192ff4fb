using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;

namespace Galdalin.KnowledgeCoach.Word
{
    /// <summary>
    /// Represents the configuration of a WordCommandBars control.
    /// </summary>
    public class ContextMenuSettings
    {
        private CommandBars _commandBars;

        /// <summary>
        /// Occurs when an end user clicks a context menu item.
        /// </summary>
        public event MenuItemClickedEventHandler ContextMenuClicked;

        /// <summary>
        /// Gets the command bars used by this settings object.
        /// </summary>
        public CommandBars WordCommandBars
        {
            get { return _commandBars; }
        }

        private ContextMenu[] _contextMenus;

        /// <summary>
        /// Gets the context menus configured in this settings object.
        /// </summary>
        public ContextMenu[] ContextMenus
        {
            get { return _contextMenus; }
            set { _contextMenus = value; }
        }


        /// <summary>
        /// Gets the context menu with the specified name.
        /// </summary>
        public ContextMenu this[string name]
        {
            // Array.Find returns the first menu whose Name matches, so a duplicate name is never
            // reached. It returns null when nothing matches.
            get { return Array.Find(_contextMenus, delegate(ContextMenu menu) { return menu.Name == name; }); }
        }

        /// <summary>
        /// Prepares the command bars, attaching context menu controls.
        /// </summary>
        public void Initialize(Microsoft.Office.Interop.Word.Application wordApplication)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The command bars are captured before the loop because each menu's Initialize
                    // receives this object and can read WordCommandBars.
                    _commandBars = wordApplication.CommandBars;

                    //build context menu settings
                    foreach (ContextMenu menu in _contextMenus)
                    {
                        // The handler is attached before menu.Initialize, so a click raised during
                        // or right after setup is not lost.
                        menu.ContextMenuClicked += new MenuItemClickedEventHandler(menu_ContextMenuClicked);
                        menu.Initialize(this);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        private void menu_ContextMenuClicked(ContextMenuItem item)
        {
            using (new FunctionTimer(item.Text))
            {
                try
                {
                    // Clicks with no listener attached are silently dropped rather than throwing.
                    if (ContextMenuClicked != null)
                        ContextMenuClicked(item);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
    }
}
