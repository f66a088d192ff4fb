/*
 * XML-serializable staff item data holding only the password history, written under a staff root
 * element with a password-history child.
 */
namespace Galdalin.Engagement.BL.Features.Passwords
{
        [System.Xml.Serialization.XmlRootAttribute("staff")]
        [System.SerializableAttribute()]
    public class StaffItemData
    {
        public StaffItemData()
        {
            // Never null on a new instance, so the fallback object built in
            // PasswordManager.SaveXmlData can take the history directly.
            this.PasswordHistoryData = new PasswordHistoryData();
        }

        private PasswordHistoryData passwordHistoryDataField;

        [System.Xml.Serialization.XmlElement("password-history")]
        public PasswordHistoryData PasswordHistoryData
        {
            get
            {
                return this.passwordHistoryDataField;
            }
            set
            {
                this.passwordHistoryDataField = value;
            }
        }
    }
}
