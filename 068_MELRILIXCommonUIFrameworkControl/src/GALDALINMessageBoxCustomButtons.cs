/*
 * Describes one custom button by its caption text and two flags, IsDefault and IsCancel, each held
 * in a private field that its property reads and writes without any checks.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
    public class GALDALINMessageBoxCustomButtons
    {
        private string _caption;
        public string Caption 
        { 
            get 
            {

                return _caption;
            }
            set 
            {
                _caption = value;
            }
        } 

        private bool _isdefault;
        public bool IsDefault
        {
            get
            {

                return _isdefault;
            }
            set
            {
                _isdefault = value;
            }
        } 

        private bool _iscancel;
        public bool IsCancel
        {
            get
            {

                return _iscancel;
            }
            set
            {
                _iscancel = value;
            }
        } 
        /// <summary>
        /// Leaves Caption null and both flags false, so the values can be filled through the
        /// setters later.
        /// </summary>
        public GALDALINMessageBoxCustomButtons() { }
        /// <summary>
        /// Writes the backing fields directly, so a null or empty caption is kept as given.
        /// </summary>
        public GALDALINMessageBoxCustomButtons(string Caption, bool IsDefault, bool IsCancel ) 
        {
            _caption = Caption;
            _isdefault = IsDefault;
            _iscancel = IsCancel;
        }
    }
}
