/*
 * Maps message ids to fixed English texts used for captions, prompts and errors in the installer.
 * GetString tests the id against each known key in turn with IsStringEqual and returns the first
 * match. GetMessageCaption is a shortcut for the dialog caption. No text is loaded from resource
 * files, so adding a message means adding another branch here.
 */
using System;
using System.Linq;

using UserRights;

namespace Galdalin.KnowledgeCoach.TitleInstall
{
    public static class ResourceHelper
    {

        /// <summary>
        /// Keys are tested one by one in the order written, and no two keys are the same text, so
        /// each id can match at most one branch; an id not among the 27 keys is compared against
        /// all of them before falling through.
        /// </summary>
        public static string GetString(string id)
        {
            // KCPInfo.Extract compares the unzip error text with this exact string to detect a bad
            // package password, so editing the wording changes that check.
            if(id.IsStringEqual("Msg_TitleVer_Error"))
            {
                return "At least one 'SkippingFile' event was triggered because an error prevented a file from being processed.";
            }
            if(id.IsStringEqual("Msg_InvalidPasswordInContentPackage"))
            {
                return "Unable to add Knowledge Coach title because the internal password in the content package is invalid. Please select another content package.";
            }
            // Msg_UnableToAdd and Msg_TitleVersionNotSupported, like
            // Msg_TheContentVersionControlFile and Msg_MissingOrInvalid, are sentence fragments;
            // any joining of them must supply the spacing between parts.
            if(id.IsStringEqual("Msg_UnableToAdd"))
            {
                return "Unable to add";
            }
            if(id.IsStringEqual("Msg_TitleVersionNotSupported"))
            {
                return "because the title version is not supported with the version of SyvaLor fx Engagement installed. Please select another content package that is compatible.";
            }
            if(id.IsStringEqual("Msg_TheContentVersionControlFile"))
            {
                return "The Content Version Control file: ";
            }
            if(id.IsStringEqual("Msg_MissingOrInvalid"))
            {
                return "is missing or invalid.";
            }
            // This text and the next one contain a {0} format item, so callers must fill it with
            // string.Format or similar before display; shown raw, the braces appear literally.
            if(id.IsStringEqual("Msg_KC_ContentFail"))
            {
                return "The installation of the content for {0} failed.";
            }
            if(id.IsStringEqual("Msg_TitleValidationError"))
            {
                return "The content for {0} was corrupted and has been removed. You must add the title package again.";
            }
            if(id.IsStringEqual("Msg_TitleAlreadyInstalled"))
            {
                return "The selected title is already installed.";
            }
            // Also returned by GetMessageCaption, which gives the login form its title and the
            // message boxes in Login and Program their caption.
            if(id.IsStringEqual("msg_caption"))
            {
                return "Knowledge Coach Title Installation";
            }
            if(id.IsStringEqual("msg_processcompleted"))
            {
                return "Selected title operation completed successfully.";
            }
            if(id.IsStringEqual("msg_processcompletedwitherror"))
            {
                return "Selected title operation completed with error(s). Please review the log.";
            }
            if(id.IsStringEqual("msg_processinprogress"))
            {
                return "Process in Progress !!!";
            }
            if(id.IsStringEqual("msg_nologavailable"))
            {
                return "No logs available.";
            }
            if(id.IsStringEqual("msg_usernotfound"))
            {
                return "User id not found.";
            }
            if(id.IsStringEqual("msg_refresh"))
            {
                return "Refresh clears all the selection from you. Do you still want to refresh ?";
            }
            if(id.IsStringEqual("msg_nothingtoprocess"))
            {
                return "Nothing is available to process.";
            }
            if(id.IsStringEqual("msg_incorrectpassword"))
            {
                return "Invalid Password.";
            }
            if(id.IsStringEqual("msg_norightreleaseunrelease"))
            {
                return "User don't have right to release/unrelease title(s).";
            }
            if(id.IsStringEqual("msg_norightaddremove"))
            {
                return "User don't have right to Add or Remove title(s).";
            }
            if(id.IsStringEqual("msg_confirmdeleteall"))
            {
                return "Are you sure you want to delete all the installed titles ?";
            }
            if(id.IsStringEqual("msg_confirmdeletetitleversiondeleted"))
            {
                return "Are you sure you want to delete titles from TitleVersionDeleted ?";
            }
            if(id.IsStringEqual("msg_titlesavailable"))
            {
                return "The titles required for this binder are already installed.";
            }
            if(id.IsStringEqual("msg_titleselectedforbinder"))
            {
                return "The titles required for this binder have been pre-selected, click “Execute” to begin installation.";
            }
            if(id.IsStringEqual("msg_staffnoright"))
            {
                return "Staff has no rights to add titles.";
            }
            if(id.IsStringEqual("msg_invalidstaffprofile"))
            {
                return "Invalid staff profile.";
            }
            if(id.IsStringEqual("msg_kcnotinstalled"))
            {
                return "This utility requires KC to be installed on this system.";
            }

            // Unknown ids yield an empty string rather than null, so a mistyped key shows a blank
            // message instead of failing.
            return "";
        }

        public static string GetMessageCaption()
        {
            return GetString("msg_caption");
        }

    }
}
