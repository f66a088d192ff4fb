/*
 * Holds string constants shared by the SRM, SSP and licensing clients: status words, service base
 * URLs and relative paths, HTTP header names and values, and the codes LicensingClient stores in
 * LicensingResponse.Response.
 */
using System;

namespace ELDETEC.LORDETRA.Web.SRM.Client.Util
{
    public static class Constants
    {
        /// <summary>
        /// Status words are compared as exact strings; the request-status OK and the current-status
        /// OK have the same value, so the string alone does not tell which group it came from.
        /// </summary>
        public const string SRM_RELEASE_STATUS_SKIPPED_FOR_CLIENT_REQUEST = "SKIPPED";
        public const string SRM_RELEASE_STATUS_OK_FOR_CLIENT_REQUEST = "OK";

        public const string SRM_RELEASE_CURRENT_STATUS_OK_FOR_CLIENT = "OK";
        public const string SRM_RELEASE_CURRENT_STATUS_GRACE_PERIOD_FOR_CLIENT = "GRACE_PERIOD";
        public const string SRM_RELEASE_CURRENT_STATUS_EXPIRED_FOR_CLIENT = "EXPIRED";

        public const string SRM_RELEASE_SUGGESTED_STATUS_RECALC_FOR_CLIENT = "RECALC";
        public const string SRM_RELEASE_SUGGESTED_STATUS_UPGRADE_FOR_CLIENT = "UPGRADE";

        public const string SRM_DEFAULT_BASE_URL = @"https://services.example/TAAWS/SRMWS/";

        public const string SRM_RELEASE_SERVICE_VERIFY = "api/release-service/verify/";
        public const string SRM_APPLICATION_JSON = "application/json";

        public const string SRM_X_WK_LORDETRA_CLIENT_TYPE_ID = "X-ELDETEC-LORDETRA-Client-Type-Id";

        public const string SRM_LORDETRA_CLIENT_TYPE_ID = "00000000-0000-0000-0000-000000000000";

        public const string SRM_LORDETRA_WEB_REQUEST_HEADER_COOKIE = @"ARRAffinity=<ARR_AFFINITY>; ARRAffinity=<ARR_AFFINITY>";

        /// <summary>
        /// Header name listed with two values, Internal and Batch.
        /// </summary>
        public const string SRM_LORDETRA_HEADER_IN_HOUSE = "X-ELDETEC-LORDETRA-In-House";
        public const string SRM_LORDETRA_HEADER_IN_HOUSE_INTERNAL = "Internal";
        public const string SRM_LORDETRA_HEADER_IN_HOUSE_BATCH = "Batch";
        public const string SRM_LORDETRA_HEADER_COOKIE = "Cookie";

        public const string SSP_DEFAULT_BASE_URL = @"https://services.example/TAAWS/CCWS/";
        public const string SSP_CLIENT_CONFIGURATION_SERVICE = @"api/client-configuration-service/config/";

        public const string SSP_RETURN_VALUE_2 = "2";
        public const string SSP_RETURN_VALUE_MINUS_1 = "-1";

        public const string LICENSING_BASE_URL = @"https://services.example/TAAWS/LKWS/";
        /// <summary>
        /// LicensingClient returns these codes verbatim as Response, so callers compare them
        /// exactly; CREATE_DIRECTORY_FAILED carries a trailing period that must be included.
        /// </summary>
        public const string ERROR_ACCOUNT_ID_NOT_SUPPLIED = "ACCOUNT_ID_NOT_SUPPLIED";
        public const string ERROR_PROGRAM_NAME_NOT_SUPPLIED = "PROGRAM_NAME_NOT_SUPPLIED";
        public const string ERROR_REQUEST_IS_NULL = "REQUEST_IS_NULL";
        public const string ERROR_API_KEY_NOT_SUPPLIED = "API_KEY_NOT_SUPPLIED";
        public const string ERROR_INVALID_DIRECTORY_LOCATION_SUPPLIED = "INVALID_DIRECTORY_LOCATION_SUPPLIED";
        public const string ERROR_INVALID_DIRECTORY_SUPPLIED = "INVALID_DIRECTORY_SUPPLIED";
        public const string ERROR_INVALID_LICENSE_FILENAME_SUPPLIED = "INVALID_LICENSE_FILENAME_SUPPLIED";
        public const string ERROR_INVALID_FILE_EXTENSION_SUPPLIED = "INVALID_FILE_EXTENSION_SUPPLIED";
        public const string ERROR_LICENSE_FILE_LOCATION_IS_NOT_SUPPLIED = "LICENSE_FILE_LOCATION_NOT_SUPPLIED";
        public const string ERROR_CREATE_DIRECTORY_FAILED = "CREATE_DIRECTORY_FAILED.";
        public const string ERROR_FETCHING_LICENSE_FILE = "FETCHING_LICENSE_FILE_FAILED";
        /// <summary>
        /// SaveLicenseAsync appends a space and the saved path to this value, so test success with
        /// IsSuccess or a prefix match, not equality.
        /// </summary>
        public const string SUCCESS_LICENSE_FILE_SAVED = "SUCCESS_LICENSE_FILE_SAVED";
        public const string ERROR_PARSING_RESPONSE = "PARSING_RESPONSE_FAILED";
        public const string ERROR_SAVING_LICENSE_FILE = "SAVING_LICENSE_FILE_FAILED";
    }
}
