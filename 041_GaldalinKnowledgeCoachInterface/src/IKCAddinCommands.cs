/*
 * Exposes add-in commands to COM as a dual interface. Documents register with their command
 * interface, a pane helper and a pane title, and panes are shown, hidden, toggled or queried by
 * title string.
 */
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// The GUID fixes the COM identity. Changing it, or reordering members, breaks clients that are
    /// already registered.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("DFC4C51A-B7B9-4d9e-BB0D-92CD01C740E4")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IKCAddinCommands
    {
        /// <summary>
        /// Pane titles are plain strings throughout, so a mismatched title cannot be caught at
        /// build time.
        /// </summary>
        void RegisterDocument(object doc, IDocumentCommands docCommands, IPaneHelper paneHelper, string paneTitle);
        void ShowActionPane(string paneTitle);
        void ShowHideActionPane(string paneTitle, bool bVisible);
        bool IsPanevisible(string paneTitle);
        void ToggleActionPaneVisible(string taskpaneTitle);
        void ToggleActionPaneVisible(string taskpaneTitle, bool bStartBottom);
        void ShowActionPane(string taskpaneTitle, bool bStartBottom);
    }
}
