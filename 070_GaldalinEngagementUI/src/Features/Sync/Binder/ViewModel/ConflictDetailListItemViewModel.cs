/*
 * Holds one row of a conflict's detail view: a field label with the value on the local file room
 * side and the value on the remote location side. Every property is a plain read/write string with
 * no change notification, so a bound view does not see later assignments on its own.
 */
#region


#endregion

namespace Galdalin.Engagement.UI.Features.Sync.Binder.ViewModel
{
    public class ConflictDetailListItemViewModel
    {
        #region Fields

        private string _field;
        /// <summary>
        /// Both side values are stored as given; null and empty strings are accepted and returned
        /// unchanged by the getters.
        /// </summary>
        private string _localFileRoomValue;
        private string _remoteLocationValue;

        #endregion

        #region Properties

        public string Field
        {
            get
            {
                var result = _field;

                return result;
            }
            set { _field = value; }
        }

        public string LocalFileRoomValue
        {
            get
            {
                var result = _localFileRoomValue;

                return result;
            }
            set { _localFileRoomValue = value; }
        }

        public string RemoteLocationValue
        {
            get
            {
                var result = _remoteLocationValue;

                return result;
            }
            set { _remoteLocationValue = value; }
        }

        #endregion
    }
}
