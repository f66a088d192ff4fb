/*
 * Holds one CSV row pairing a login with a work email. The class map binds both to named headers.
 */
using CsvHelper.Configuration;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.Operations.CsvModels
{
    public class LoginAndEmail
    {
        private string _login;
        public string Login
        {
            // The login is stored as given and upper-cased on every read, so "ab12" reads back as
            // "AB12".
            get => _login.ToUpper();
            set => _login = value;
        }
        
        public string WorkEmail { get; set; }
    }
    
    public sealed class LoginAndEmailObjectMap : CsvClassMap<LoginAndEmail>
    {
        public LoginAndEmailObjectMap()
        {
            Map(m => m.Login).Name("Login");
            Map(m => m.WorkEmail).Name("Work Email");
        }
    }
}
