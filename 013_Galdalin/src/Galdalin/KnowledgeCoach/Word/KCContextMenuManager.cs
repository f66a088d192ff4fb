using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;

namespace Galdalin.KnowledgeCoach.Word
{
    /// <summary>
    /// Provides the entry point for configuring and displaying the context menus.
    /// </summary>
    /// <remarks>Use the <see cref="ShowContextMenu"/> method to display a user-configured
    /// context menu.</remarks>
    public class KCContextMenuManager
    {
        /// <summary>
        /// Set once by the constructor, which always assigns it or throws.
        /// </summary>
        private ContextMenuSettings m_ApplicationMenuSettings;

        /// <summary>
        /// Raised when an end user clicks a menu item.
        /// </summary>
        public event MenuItemClickedEventHandler ContextMenuClicked;

        /// <summary>
        /// Gets the collection of context menus in this settings object.
        /// </summary>
        public ContextMenu[] ApplicationMenus
        {
            get { return m_ApplicationMenuSettings.ContextMenus; }
        }

        /// <summary>
        /// Gets a context menu by its name.
        /// </summary>
        public ContextMenu this[string menuName]
        {
            get { return m_ApplicationMenuSettings[menuName]; }
        }

        /// <summary>
        /// Initializes the specified <b>Word Application</b> for use with this object.
        /// </summary>
        /// <param name="wordApplication">An instance of a running Word Application
        /// to configure.</param>
        public KCContextMenuManager(Microsoft.Office.Interop.Word.Application wordApplication)
        {
            // Any failure is traced and rethrown, so the object is never left half-built.
            using (new FunctionTimer())
            {
                try
                {
                    // The menus are read from the embedded "ContextMenuConfig" resource. They must
                    // exist before Initialize can attach them to Word's command bars.
                    m_ApplicationMenuSettings = GetContextMenuSettings();
                    m_ApplicationMenuSettings.Initialize(wordApplication);
                    // The subscription is made after Initialize, so clicks are relayed only once
                    // the menus are attached.
                    m_ApplicationMenuSettings.ContextMenuClicked += new MenuItemClickedEventHandler(applicationMenuSettings_ContextMenuClicked);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Forwards a menu-level click to this object's own ContextMenuClicked listeners.
        /// </summary>
        private void applicationMenuSettings_ContextMenuClicked(ContextMenuItem item)
        {
            using (new FunctionTimer(item.Text))
            {
                try
                {
                    ContextMenuClicked(item);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Marks each menu item in specified context menu to visible mode.
        /// </summary>
        /// <param name="menuName">The name of the context menu.</param>
        public void MarkAllMenuItemVisible(string menuName)
        {
            try
            {
                foreach (Microsoft.Office.Core.CommandBarControl control in this[menuName].WordCommandBar.Controls)
                {
                    // Listed tags start a new group, which draws a separator above that item. Both
                    // the InsideTables_ and OutsideTables_ variants are covered, so either menu
                    // gets the same grouping. SignOff is listed only for InsideTables_.
                    if (control.Tag == "InsideTables_AddFinancialLevelRisk" || control.Tag == "InsideTables_ProgramStepLibrary" || control.Tag == "InsideTables_ShowDiagnostics"
                        || control.Tag == "InsideTables_SignOff" || control.Tag == "InsideTables_AnswerEffects" || control.Tag == "InsideTables_InsertWPReference"
                        || control.Tag == "OutsideTables_AddFinancialLevelRisk" || control.Tag == "OutsideTables_ProgramStepLibrary" || control.Tag == "OutsideTables_ShowDiagnostics"
                        || control.Tag == "OutsideTables_AnswerEffects" || control.Tag == "OutsideTables_InsertWPReference")
                        control.BeginGroup = true;
                    // Every control is shown, whether or not its tag is listed.
                    control.Visible = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Shows a context menu if it has been initialized.
        /// See <see cref="ContextMenuSettings.Initialize"/>.
        /// </summary>
        public bool ShowContextMenu(string menuName)
        {
            using (new FunctionTimer(menuName))
            {
                try
                {
                    bool anyShown = false;
                    ContextMenu menu = new ContextMenu();
                    // The lookup returns null when no menu has this name. In that case nothing is
                    // shown and the method returns false.
                    menu = m_ApplicationMenuSettings[menuName];
                    if (menu != null)
                    {
                        // Visibility and grouping are reset before each popup, so items hidden
                        // earlier appear again.
                        MarkAllMenuItemVisible(menuName);
                        menu.ShowPopUp();
                        anyShown = true;
                    }
                    return anyShown;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Deserializes the whole settings graph, including ContextMenus, from the resource string.
        /// A malformed resource throws here and fails the constructor.
        /// </summary>
        private static ContextMenuSettings GetContextMenuSettings()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ContextMenuSettings));

                using (StringReader reader = new StringReader(ResourceHelper.GetString("ContextMenuConfig")))
                    return (ContextMenuSettings)serializer.Deserialize(reader);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
    }
}
