namespace Melrilix.Portal.UI.SDKCore.Common
{
    using Melrilix.Galdalin.Portal.Services.PortalAdmin;
    using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing;
    using Melrilix.Portal.UI.Common.Resources;
    using System;
    using System.Globalization;

    internal static class ExtensionMethods
    {
        #region Methods
        /// <summary>
        /// Gets the message for the BatchPublish errorcode
        /// </summary>
        /// <param name="code">The error code</param>
        /// <returns>The message</returns>
        public static String GetMessageDescription(this BatchPublishErrorCodes code)
        {
            // Each handled code maps to one resource string, so adding a new error code needs a
            // new case here and a matching resource entry if it should read as a sentence.
            switch (code)
            {
                case BatchPublishErrorCodes.BlankPasswordOrUserName:
                    {
                        return UIResource.SDKCore_Msg_EMBlankPasswordOrUserName;
                    }
                case BatchPublishErrorCodes.SourceSystemIdNotSupported:
                    {
                        return UIResource.SDKCore_Msg_EMSourceSystemIdNotSupported;
                    }
                case BatchPublishErrorCodes.SourceSystemIdNull:
                    {
                        return UIResource.SDKCore_Msg_EMSourceSystemIdNull;
                    }
                case BatchPublishErrorCodes.UserCancelledOperation:
                    {
                        return UIResource.SDKCore_Msg_EMUserCancelledOperation;
                    }
                case BatchPublishErrorCodes.BatchClientMappingNotAvailable:
                    {
                        return UIResource.SDKCore_Msg_EMBatchClientMappingNotAvailable;
                    }
                case BatchPublishErrorCodes.UpdateMappingFailed:
                    {
                        return UIResource.SDKCore_Msg_EMUpdateMappingFailed;
                    }
                case BatchPublishErrorCodes.DuplicateFile:
                    {
                        return UIResource.SDKCore_Msg_EMDuplicateFile;
                    }
                case BatchPublishErrorCodes.DuplicateFileOverwriteFailed:
                    {
                        return UIResource.SDKCore_Msg_EMDuplicateFileOverwriteFailed;
                    }
                case BatchPublishErrorCodes.SecurityException:
                    {
                        return UIResource.SDKCore_Msg_EMSecurityException;
                    }
                default:
                    {
                        // Codes without a case of their own, such as InvalidLogin,
                        // PortalConversionGoingOn, FirmDiskSpaceExceeded, FileSizeZero and
                        // StorageAreaIOError, fall through to the enum name, so the user sees a
                        // text like "FileSizeZero" instead of a localized message.
                        return code.ToString();
                    }
            }
        }

        /// <summary>
        /// Gets the key of the MJob, built from its client Guid, id and sub id
        /// </summary>
        /// <param name="mjob">The MJob</param>
        /// <returns>MJob key</returns>
        public static String GetKey(this MJobs mjob)
        {
            // The key is built from a resource format string, so changing SDKCore_Msg_EMFormat
            // changes every key, and both GetKey overloads must keep the same format so an MJobs
            // and a BatchClientIntegration for the same client give equal keys.
            return String.Format(CultureInfo.CurrentCulture, UIResource.SDKCore_Msg_EMFormat, mjob.ClientGuid, mjob.ClientId, mjob.ClientSubId);
        }

        /// <summary>
        /// Gets the key of the BatchClientIntegration, built from its client Guid, id and sub id
        /// </summary>
        /// <param name="mjob">The BatchClientIntegration</param>
        /// <returns>BatchClientIntegration key</returns>
        public static String GetKey(this BatchClientIntegration mjob)
        {
            // Same format and argument order as the MJobs overload, which lets the two keys be
            // compared directly.
            return String.Format(CultureInfo.CurrentCulture, UIResource.SDKCore_Msg_EMFormat, mjob.ClientGUID, mjob.ClientID, mjob.ClientSubID);
        }

        /// <summary>
        /// Determines whether [contains accent insensitive text] [the specified val1].
        /// </summary>
        /// <param name="val1">The val1.</param>
        /// <param name="val2">The val2.</param>
        /// <returns>Contains text value</returns>
        public static Boolean ContainsAIText(this String val1, String val2)
        {
            // IgnoreNonSpace drops diacritics and IgnoreCase drops case, so "Resume" is found in
            // "my RÉSUMÉ". A null val1 throws on val1.Length, and an empty val2 matches at index 0
            // and returns true.
            return CultureInfo.CurrentCulture.CompareInfo.IndexOf(val1, val2, 0, val1.Length, CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreCase) >= 0;
        }

        /// <summary>
        /// Determines whether the beginning of the specified string is [starts with accent insensitive] [the specified val1].
        /// </summary>
        /// <param name="val1">The val1.</param>
        /// <param name="val2">The val2.</param>
        /// <returns>return</returns>
        public static Boolean StartsWithAIText(this String val1, String val2)
        {
            // Uses the same accent and case rules as ContainsAIText, so both filters agree on what
            // counts as a match; an empty val2 is a prefix of any string.
            return CultureInfo.CurrentCulture.CompareInfo.IsPrefix(val1, val2, CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreCase);
        }
        #endregion
    }
}
