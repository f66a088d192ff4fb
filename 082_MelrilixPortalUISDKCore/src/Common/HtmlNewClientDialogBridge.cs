/*
 * Exposes the hosting login window to script in its embedded web page. The page pulls any
 * prefilled credentials as a JSON string, asks whether the window is the elevated variant, and
 * hands back a JSON login response, which is parsed and forwarded to whichever dialog type owns
 * the bridge.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows;

namespace Melrilix.Portal.UI.SDKCore.Common
{
    [ComVisible(true)]
    public class HtmlNewClientDialogBridge
    {
        Window _loginWindow = null;

        public HtmlNewClientDialogBridge(Window mainWindow)
        {
            _loginWindow = mainWindow;
        }        

        public string SendData()
        {
            var curWindow = _loginWindow as Dialogs.LoginDialog;
            if (curWindow==null)
            {
                return string.Empty;
            }
            else
            {
                // Only backslash and double quote are escaped. A null UserName or Password becomes
                // an empty value, because string.Format renders null as empty.
                return string.Format("{{\"EmailAddress\":\"{0}\",\"Password\":\"{1}\"}}", EscapeJson(curWindow.UserName), EscapeJson(curWindow.Password));
            }
        }

        private static string EscapeJson(string value)
        {
            return value == null ? null : value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        public bool IsElevated()
        {
            return _loginWindow is Dialogs.LoginDialogElevated;
        }
        public void SetToken(string jsonObj)
        {
            ThinClientLoginResponse loginTokenResponse = null;
            // The UTF-16 bytes of the page's string are what the JSON serializer reads.
            using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(jsonObj)))
            {
                var dataContractJsonSerializer = new DataContractJsonSerializer(typeof(ThinClientLoginResponse));
                loginTokenResponse = (ThinClientLoginResponse)dataContractJsonSerializer.ReadObject(stream);
            }
            (_loginWindow as Dialogs.LoginDialog)?.SetTokenInfo(loginTokenResponse);
            (_loginWindow as Dialogs.LoginDialogElevated)?.SetTokenInfo(loginTokenResponse);
        }
    }
}
