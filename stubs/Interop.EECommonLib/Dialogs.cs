// Stands in for the COM library EECommonLib: its error message dialog, its folder browser and its office server
// browser, as 125 (BinMgr) calls them. The dialogs are plain WinForms ones; no office server can be browsed here,
// so the server browser shows that and gives no name back, as a cancelled browse does.
using System.Windows.Forms;

namespace EECommonLib
{
    public enum SHELL_FINDER_ELEM_ROOT_TYPES
    {
        SHELL_FINDER_ELEM_FIXED = 0
    }

    public enum SHELL_FINDER_ELEM_TERMINAL_TYPES
    {
        SHELL_FINDER_TERM_ELEM_FOLDERS = 0
    }

    /// <summary>An error box: the user message, with the COM message as its details.</summary>
    public class ErrorMessageDlg
    {
        private string _caption = string.Empty;
        private string _userMessage = string.Empty;

        public string bstrComMessage { get; set; } = string.Empty;

        public void SetCaption(string caption)
        {
            _caption = caption ?? string.Empty;
        }

        public void SetUserMessage(string message)
        {
            _userMessage = message ?? string.Empty;
        }

        public DialogResult ShowDialog()
        {
            string text = string.IsNullOrEmpty(bstrComMessage) ? _userMessage : _userMessage + "\r\n\r\n" + bstrComMessage;
            return MessageBox.Show(text, _caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    public interface IGaldalinFileSysBrowser
    {
        string MessageBoxCaption { get; set; }
        string InitialPath { get; set; }
        string StaticEditBarText { get; set; }
        string ShowBrowseDialog(string title, int rootType, int terminalType, bool showEditBox, string serverName);
    }

    /// <summary>Picks a folder of this machine; a folder of another server cannot be browsed here.</summary>
    public class GaldalinFileSysBrowser : IGaldalinFileSysBrowser
    {
        public string MessageBoxCaption { get; set; } = string.Empty;
        public string InitialPath { get; set; } = string.Empty;
        public string StaticEditBarText { get; set; } = string.Empty;

        /// <summary>Gives the chosen folder, or an empty string when the browse is cancelled.</summary>
        public string ShowBrowseDialog(string title, int rootType, int terminalType, bool showEditBox, string serverName)
        {
            if (!string.IsNullOrEmpty(serverName))
            {
                MessageBox.Show("The folders of " + serverName + " cannot be browsed from this machine.", MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return string.Empty;
            }
            using (var dialog = new FolderBrowserDialog { Description = StaticEditBarText, SelectedPath = InitialPath, ShowNewFolderButton = true })
            {
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : string.Empty;
            }
        }
    }

    public interface IGaldalinOfficeBrowser
    {
        string ShowOfficeServersBrowser(string caption, string initialServer, bool selectOfficeServers);
    }

    /// <summary>Browses the network's office servers: there is none to find here.</summary>
    public class GaldalinOfficeBrowser : IGaldalinOfficeBrowser
    {
        public string ShowOfficeServersBrowser(string caption, string initialServer, bool selectOfficeServers)
        {
            MessageBox.Show("No office server was found on the network.", caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return string.Empty;
        }
    }
}
