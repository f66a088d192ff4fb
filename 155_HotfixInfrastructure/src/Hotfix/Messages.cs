/*
 * Shapes scenario messages for logging and display. Before a hotfix attempt each line is logged.
 * Afterwards, copies are reworded either for the user or for the log, and the result is shown in a
 * message box whose Cancel button reads "Review log".
 */
using System.Linq;
using Hotfix.Infrastructure.Messages;

namespace Hotfix.Infrastructure.Hotfix
{
    public class Messages
    {
        public static void WriteScenarioMessageBeforeHotfixAttempt(string[] scenarioMessage)
        {
            if (scenarioMessage != null)
            {
                var enumerable = from m in scenarioMessage
                                 select m;
                var messages = enumerable.ToArray<string>();
                foreach (string message in messages)
                {
                    Logger.WriteLine(message);
                }
            }
        }

        public static string[] GetVisibleScenarioMessageAfterHotfixAttempt(string[] scenarioMessage)
        {
            if (scenarioMessage == null)
            {
                return null;
            }
            var enumerable = from m in scenarioMessage
                             select m.Replace("Hotfix will be", "Hotfix was successfully").Replace("new version will be", "new version is");
            return enumerable.ToArray<string>();
        }

        public static string[] GetLoggableScenarioMessageAfterHotfixAttempt(string[] scenarioMessage)
        {
            if (scenarioMessage == null)
            {
                return null;
            }
            var enumerable = from m in scenarioMessage
                             select m.Replace(" which can be seen in the log or Help/About", string.Empty);
            return enumerable.ToArray<string>();
        }

        public static bool DisplayResultInMessageBox(string caption, ResultCode resultCode, System.Collections.Generic.IEnumerable<string> message)
        {
            // Only positive codes (failure, not administrator, applications running) get the Hand
            // icon; Success and the negative codes get Asterisk.
            var icon = (resultCode > ResultCode.Success) ? System.Windows.Forms.MessageBoxIcon.Hand : System.Windows.Forms.MessageBoxIcon.Asterisk;
            MessageBoxManager.Cancel = "Review log";
            MessageBoxManager.Register();
            // Lines are separated by a blank line, and the second button, Cancel, is the default;
            // the method returns true only when Cancel was chosen.
            var ret = System.Windows.Forms.MessageBox.Show(null, string.Join(System.Environment.NewLine + System.Environment.NewLine, message), caption, System.Windows.Forms.MessageBoxButtons.OKCancel, icon, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            MessageBoxManager.Unregister();
            return ret == System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
