using Galdalin.Engagement.BL.WebApi;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.BL.Features.EngagementOrganizer
{
    /// <summary>
    /// Carries the outcome of launching the web app together with its WebApiSequenceResult, so that
    /// one object can be passed through a WebApiSequence.
    /// </summary>
    [Log]
    public class EngagementOrganizerUrlResult
    {
        private string firmUniqueId;
        private string firmUserUniqueId;
        private string urlToLaunch;
        private string errorMessage;
        private readonly WebApiSequenceResult webApiSequenceResult;

        // The unique ID of the Firm entity in the Engagement Organizer internal database.
        public string FirmUniqueId
        {
            get { return firmUniqueId; }
            set { firmUniqueId = value; }
        }

        // The unique ID of the Firm User entity in the Engagement Organizer internal database.
        public string FirmUserUniqueId
        {
            get { return firmUserUniqueId; }
            set { firmUserUniqueId = value; }
        }

        // The URL that should be used to launch the Engagement Organizer web app.
        public string UrlToLaunch
        {
            get { return urlToLaunch; }
            set { urlToLaunch = value; }
        }

        // If the web app could not be launched, this is the message from Engagement Organizer.
        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        // This is the WebApiSequence result.
        // This a component on this object so this object can be used with WebApiSequence.
        public WebApiSequenceResult WebApiSequenceResult => webApiSequenceResult;

        /// <summary>
        /// UrlToLaunch and ErrorMessage start empty rather than null. The two unique ids stay null
        /// until they are set.
        /// </summary>
        public EngagementOrganizerUrlResult()
        {
            urlToLaunch = string.Empty;
            errorMessage = string.Empty;
            // The sequence result is created once here and cannot be replaced afterwards, since it
            // is readonly and exposed only through a getter.
            webApiSequenceResult = new WebApiSequenceResult();
        }
    }
}
