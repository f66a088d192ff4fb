/*
 * Represents one popup context menu in Word, read from XML and bound at run time. Initialize finds
 * or creates a popup command bar for this menu and this workpaper instance, then wires each
 * ContextMenuItem to it. A click on any item is raised again as ContextMenuClicked, which
 * ContextMenuSettings listens to. ShowPopUp and WordCommandBarControl use the command bar, so
 * Initialize must run first.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;

namespace Galdalin.KnowledgeCoach.Word  {
    public class ContextMenu : IWordCommandBar {
        private CommandBar _commndBar;
        private string _name;
        private ContextMenuItem[] _menuItems;
        object missing = Type.Missing;

        #region Properties

        /// <summary>
        /// Left out of the XML; ContextMenuSettings sets it before Initialize, which reads its
        /// workpaper instance ID.
        /// </summary>
        [XmlIgnore]
        public Galdalin.KnowledgeCoach.VstoFacade.FacadeWord Word {
            get;
            set;
        }

        public CommandBar WordCommandBar {
            get { return _commndBar; }
        }
        public string Name {
            get { return _name; }
            set { _name = value; }
        }
        public ContextMenuItem[] MenuItems {
            get { return _menuItems; }
            set { _menuItems = value; }
        }

        #endregion

        public void CheckState() {
            if (MenuItems != null) {
                foreach (ContextMenuItem item in MenuItems) {
                    item.CheckState();
                }
            }
        }

        public void Initialize(ContextMenuSettings settings) {

            try {
                string uniqueWordInstanceGuid = Word.m_WorkpaperInstanceId;
                //Check if command bar exists. If yes dont add.
                string commandBarName = _name + "-" + uniqueWordInstanceGuid;
                _commndBar = settings.WordCommandBars.OfType<CommandBar>().FirstOrDefault(p => p.Name == commandBarName);
                if (_commndBar == null) {
                    // The last argument is Temporary, so Office discards the bar when Word closes.
                    _commndBar = settings.WordCommandBars.Add(commandBarName, MsoBarPosition.msoBarPopup,
                                                              missing, true);
                }

                // A null MenuItems makes this loop throw, and the exception is traced and
                // rethrown. Handlers are added on every call, so calling Initialize again on the
                // same menu would raise one click several times.
                foreach (ContextMenuItem item in _menuItems) {
                    item.Word = Word;
                    item.Initialize(this);
                    item.ContextMenuItemClicked += new MenuItemClickedEventHandler(item_ContextMenuItemClicked);
                }
            } catch (Exception ex) {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        void item_ContextMenuItemClicked(ContextMenuItem item) {
            try {
                if (ContextMenuClicked != null) {
                    ContextMenuClicked(item);
                }
            } catch (Exception ex) {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public void ShowPopUp() {
            try {
                // With x and y omitted, Office shows the popup at the mouse pointer; _commndBar is
                // set only by Initialize.
                _commndBar.ShowPopup(missing, missing);
            } catch (Exception ex) {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public CommandBarControls WordCommandBarControl {
            get { return WordCommandBar.Controls; }
        }

        public event MenuItemClickedEventHandler ContextMenuClicked;
    }
}
