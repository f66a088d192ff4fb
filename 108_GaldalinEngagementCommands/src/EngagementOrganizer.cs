/*
 * Defines the request and result objects for an engagement organizer command. The request carries
 * the SQL computer name, the file room, binder and staff identifiers, two flags, a web URL XML
 * file path, and locale and brand settings. The result collects error messages and a URL to
 * launch.
 */
using System.Collections.Generic;

using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Requests;
using Galdalin.Engagement.Infrastructure.Guids;


namespace Galdalin.Engagement.Commands
{
    //---------------------------------------------------------------------------
    public class EngagementOrganizerCommandRequest
    {
        public string SqlComputerName { get; set; }
        public FileRoomGuid FileRoomGuid { get; set; }
        public BinderGuid BinderGuid { get; set; }
        public StaffGuid StaffGuid { get; set; }
        public bool IsCentral { get; set; }
        public bool SuppressUserInterface { get; set; }
        public string Locale { get; set; }
        public string BrandId { get; set; }
        public string WebUrlXmlFilePath { get; set; }

        //========================================================================
        public EngagementOrganizerCommandRequest()
        {
            // Locale and BrandId are filled from the current Localization settings when the
            // request is built, so a caller only sets them to override those values.
            Locale = Localization.Locale;
            BrandId = Localization.BrandId;
        }
    }

    //---------------------------------------------------------------------------
    public class EngagementOrganizerCommandResult
    {
        public List<string> ErrorMessages { get; set; }
        public string UrlToLaunch { get; set; }

        //========================================================================
        public EngagementOrganizerCommandResult()
        {
            // ErrorMessages starts as an empty list rather than null, so callers can add messages
            // or count them without checking first.
            ErrorMessages = new List<string>();
        }
    }
}
