/*
 * Root of the context menu configuration, deserialized from XML by KCContextMenuManager.
 * Initialize captures Word's CommandBars and initializes each ContextMenu against it. Each menu's
 * clicks are raised again as this object's ContextMenuClicked, forming the chain item, menu,
 * settings, manager.
 */
using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System.Xml.Serialization;
using System.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;

namespace Galdalin.KnowledgeCoach.Word {
    public class ContextMenuSettings {
        private CommandBars _commandBars;
        private ContextMenu[] _contextMenus;
        public event MenuItemClickedEventHandler ContextMenuClicked;

        #region Properties

        [XmlIgnore]
        public Galdalin.KnowledgeCoach.VstoFacade.FacadeWord Word {
            get;
            set;
        }

        public CommandBars WordCommandBars {
            get { return _commandBars; }
        }
        public ContextMenu[] ContextMenus{
            get { return _contextMenus; }
            set { _contextMenus = value; }
        }

        /// <summary>
        /// Returns the first menu whose Name equals the key exactly, or null when none does;
        /// Array.Find throws if ContextMenus is null.
        /// </summary>
        public ContextMenu this[string name] {
            get {
                return Array.Find(_contextMenus, (ContextMenu candidate) => { return candidate.Name == name; });
            }
        }

        #endregion

        public void Initialize(Microsoft.Office.Interop.Word.Application wordApplication) {
            using (new FunctionTimer()) {
                try {
                    // Must be set before the loop, since each ContextMenu.Initialize looks up and
                    // adds its bar through WordCommandBars.
                    _commandBars = wordApplication.CommandBars;
                    foreach (ContextMenu menu in ContextMenus) {
                        // Word is passed down before Initialize because the menu builds its bar
                        // name from the workpaper instance ID.
                        menu.Word = Word;
                        menu.ContextMenuClicked += new MenuItemClickedEventHandler(menu_ContextMenuClicked);
                        menu.Initialize(this);
                    }
                } catch (Exception ex) {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        void menu_ContextMenuClicked(ContextMenuItem item) {
            using (new FunctionTimer(item.Text)) {
                try {
                    if (ContextMenuClicked != null) {
                        ContextMenuClicked(item);
                    }
                } catch (Exception ex) {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
    }
}
