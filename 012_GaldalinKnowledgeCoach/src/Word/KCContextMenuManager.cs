/*
 * Loads the context menu definitions from the ContextMenuConfig resource and shows them in Word.
 * The constructor deserializes a ContextMenuSettings, gives it the Word facade, initializes every
 * menu against the Word application and subscribes to its click event. Clicks therefore travel
 * from item to menu to settings, then out through this manager's ContextMenuClicked.
 * ShowContextMenu looks a menu up by name, makes all its controls visible with separators before
 * certain commands, and pops it up.
 */
using System;
using System.Text;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.VstoFacade;


namespace Galdalin.KnowledgeCoach.Word {
    public class KCContextMenuManager {
        private ContextMenuSettings m_ApplicationMenuSettings;
        public FacadeWord Word { get; set; }
        public event MenuItemClickedEventHandler ContextMenuClicked;

        #region Constructors
        public KCContextMenuManager(Microsoft.Office.Interop.Word.Application wordApplication, FacadeWord facadeWord) {
            using (new FunctionTimer()) {
                try {
                    m_ApplicationMenuSettings = GetContextMenuSettings();
                    // Word is assigned before Initialize because the settings pass it on to each
                    // menu, which needs the workpaper instance ID.
                    m_ApplicationMenuSettings.Word = Word = facadeWord;
                    m_ApplicationMenuSettings.Initialize(wordApplication);
                    m_ApplicationMenuSettings.ContextMenuClicked += new MenuItemClickedEventHandler(applicationMenuSettings_ContextMenuClicked);
                } catch (Exception ex) {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the deserialized array itself, so changes to its elements affect the live menus.
        /// </summary>
        public ContextMenu[] ApplicationMenus {
            get { return m_ApplicationMenuSettings.ContextMenus; }
        }

        public ContextMenu this[string menuName] {
            get {
                return m_ApplicationMenuSettings[menuName];
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Raises the click again for this manager's subscribers; an exception is traced and
        /// rethrown to the caller.
        /// </summary>
        void applicationMenuSettings_ContextMenuClicked(ContextMenuItem item) {
            using (new FunctionTimer(item.Text)) {
                try {
                    ContextMenuClicked(item);
                } catch (Exception ex) {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Makes every control of the named menu visible, and sets BeginGroup on the listed tags,
        /// which draws a separator above them; an unknown menu name throws, and the exception is
        /// traced and rethrown.
        /// </summary>
        public void MarkAllMenuItemVisible(string menuName) {
            try {
                foreach (CommandBarControl control in this[menuName].WordCommandBar.Controls) {
                    if (control.Tag == "InsideTables_AddFinancialLevelRisk" ||
                        control.Tag == "InsideTables_ProgramStepLibrary" ||
                        control.Tag == "InsideTables_ShowDiagnostics"
                        || control.Tag == "InsideTables_SignOff"
                        || control.Tag == "InsideTables_AnswerEffects"
                        || control.Tag == "InsideTables_InsertWPReference"
                        || control.Tag == "OutsideTables_AddFinancialLevelRisk" ||
                        control.Tag == "OutsideTables_ProgramStepLibrary" ||
                        control.Tag == "OutsideTables_ShowDiagnostics"
                        || control.Tag == "OutsideTables_AnswerEffects"
                        || control.Tag == "OutsideTables_InsertWPReference") {
                        control.BeginGroup = true;
                    }
                    //Mark Visible
                    control.Visible = true;
                }
            } catch (Exception ex) {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns false when no menu has that name; otherwise it resets visibility, shows the
        /// popup and returns true.
        /// </summary>
        public bool ShowContextMenu(string menuName) {
            using (new FunctionTimer(menuName)) {
                try {
                    bool returnValue = false;
                    ContextMenu menu = new ContextMenu();
                    menu.Word = Word;
                    // This lookup replaces the menu created above, so the result is the configured
                    // instance or null.
                    menu = m_ApplicationMenuSettings[menuName];
                    if (menu != null) {
                        MarkAllMenuItemVisible(menuName);
                        menu.ShowPopUp();
                        returnValue = true;
                    }
                    return returnValue;
                } catch (Exception ex) {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        #endregion

        #region Private / Protected Methods
        private static ContextMenuSettings GetContextMenuSettings() {
            try {
                ContextMenuSettings settings;
                XmlSerializer ser = new XmlSerializer(typeof(ContextMenuSettings));
                // The XML comes from a resource string; malformed content makes Deserialize throw
                // InvalidOperationException, which is traced and rethrown, so the constructor
                // fails.
                using (StringReader reader = new StringReader(ResourceHelper.GetString("ContextMenuConfig"))) {
                    settings = (ContextMenuSettings)ser.Deserialize(reader);
                }
                return settings;
            } catch (Exception ex) {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion
    }
}
