/*
 * Builds the HTTP requests this client sends to the Engagement Organizer web service; it only
 * creates request objects and does not send them. Each factory method joins the inherited BaseUrl
 * with a fixed path, serializes a DTO built from entities or caller requests into JSON, attaches
 * the inherited Token, and sets the same TransformResult callback. Authentication is the
 * exception: it sends form-encoded content and sets no Token. The registration methods take the
 * firm and firm-user unique ids from the caller. That callback rewrites 200 responses whose body
 * carries an error status, so callers see a real failure code.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.EngagementOrganizer.DataContracts;
using Galdalin.Engagement.BL.WebApi;
using PostSharp.Patterns.Diagnostics;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace Galdalin.Engagement.BL.Features.EngagementOrganizer
{
    /// <summary>
    /// PostSharp's Log aspect adds tracing to the methods of this class.
    /// </summary>
    [Log]
    public class EngagementOrganizerWebApiRequestFactory : WebApiRequestFactory
    {
        /// <summary>
        /// Each path is concatenated directly after BaseUrl with no separator handling, so BaseUrl
        /// must not end with a slash or the resulting URL contains a double slash.
        /// </summary>
        private const string UrlAuthenticate = "/api/Engagement/Authenticate";
        private const string UrlRegisterFirm = "/api/Engagement/RegisterFirm";
        private const string UrlRegisterFirmUser = "/api/Engagement/RegisterFirmUser";
        private const string UrlRegisterOrganizer = "/api/Engagement/RegisterOrganizer";
        private const string UrlInsertIntoGaldalinHealth = "/api/InsertIntoGaldalin/health";
        private const string UrlInsertIntoGaldalinGetSetBinderStructure = "/api/InsertIntoGaldalin/getsetbinder";
        private const string UrlInsertIntoGaldalinSetBinderStructure = "/api/InsertIntoGaldalin/setbinder";
        private const string UrlInsertIntoGaldalinGetInsert = "/api/InsertIntoGaldalin/GetInsertRequest";
        private const string UrlInsertIntoGaldalinDownload = "/api/InsertIntoGaldalin/Download";
        private const string UrlInsertIntoGaldalinSetInsertResult = "/api/InsertIntoGaldalin/SetInsertResult";
        /// <summary>
        /// LicenseId is the form field name; the value posted under it is LicenseId1 followed
        /// immediately by LicenseId2.
        /// </summary>
        private const string LicenseId = "LicenceId";
        private const string LicenseId1 = "YOUR-LICENCE-ID-";
        private const string LicenseId2 = "PLACEHOLDER"; // This is what we are sending to Engagement Organizer service

        /// <summary>
        /// Resolves the base URL from the current locale and brand configuration each time an
        /// instance is constructed.
        /// </summary>
        public EngagementOrganizerWebApiRequestFactory() : base(GetEngagementOrganizerBaseUrl())
        {
        }

        /// <summary>
        /// Lets a caller supply the base URL directly instead of using the locale and brand lookup.
        /// </summary>
        public EngagementOrganizerWebApiRequestFactory(string baseUrl) : base(baseUrl)
        {
        }

        /// <summary>
        /// Static so that it can be evaluated inside the base(...) constructor call, before the
        /// instance exists.
        /// </summary>
        public static string GetEngagementOrganizerBaseUrl()
        {
            return WebUrlXmlFile.CreateFromLocaleAndBrandId(Localization.Locale, Localization.BrandId).EngagementOrganizerBaseUrl;
        }

        /// <summary>
        /// Unlike every other request here, this one posts form-encoded key/value content instead
        /// of JSON and does not attach a Token.
        /// </summary>
        public override WebApiRequest CreateAuthenticateRequest()
        {
            return new WebApiRequest
            {
                WebApiUrl = BaseUrl + UrlAuthenticate,
                Content = new FormUrlEncodedContent(new KeyValuePair<string, string>[] {
                    new KeyValuePair<string, string>(LicenseId, LicenseId1 + LicenseId2)} ),
                TransformResult = r => ExtractFailureResponseFromSuccessResponse(r)
            };
        }

        public WebApiRequest CreateRegisterFirmRequest(IFirmEntity firmEntity)
        {
            // These string forms are used both as DTO fields and as inputs to the signature, so
            // the signed values match what is sent.
            var firmGuid = firmEntity.FirmGuid.ToString();
            var firmNumber = firmEntity.AccountNumber.ToString();

            // The signature is built from the account number and then the GUID, and is encrypted
            // with the inherited RsaKeyInfo before being placed in the DTO.
            var sendFirmInfoDto = new EngagementOrganizerRegisterFirmRequestDto()
            {
                firmName = firmEntity.Name,
                firmGuid = firmGuid,
                firmAccountNumber = firmNumber,
                FirmWebSite = firmEntity.Url,
                signature = WebApiHelper.Encrypt(WebApiHelper.CreateSignature(firmNumber, firmGuid), RsaKeyInfo)
            };

            return new WebApiRequest
            {
                WebApiUrl = BaseUrl + UrlRegisterFirm,
                Content = WebApiHelper.EncodeJson(JsonHelper.Serialize(sendFirmInfoDto)),
                Token = Token,
                TransformResult = r => ExtractFailureResponseFromSuccessResponse(r)
            };
        }

        public WebApiRequest CreateRegisterFirmUserRequest(string firmUniqueId, IStaffEntity staffEntity)
        {
            // The firmUniqueId argument is copied into the DTO unchanged, linking the user to a
            // firm the service already knows; the other fields come straight from the staff
            // entity.
            var insertFirmUserInfoDto = new EngagementOrganizerRegisterFirmUserRequestDto()
            {
                email = staffEntity.WorkEmail,
                loginName = staffEntity.Login,
                userGuid = staffEntity.StaffGuid.ToString(),
                firstName = staffEntity.FirstName,
                lastName = staffEntity.LastName,
                initials = staffEntity.Initials,
                phoneNumber = staffEntity.Phone,
                firmUniqueId = firmUniqueId
            };

            return new WebApiRequest
            {
                WebApiUrl = BaseUrl + UrlRegisterFirmUser,
                Content = WebApiHelper.EncodeJson(JsonHelper.Serialize(insertFirmUserInfoDto)),
                Token = Token,
                TransformResult = r => ExtractFailureResponseFromSuccessResponse(r)
            };
        }

        public WebApiRequest CreateRegisterOrganizerRequest(string firmUserUniqueId, IClientEntity clientEntity, IBinderEntity binderEntity)
        {
            // These names default to empty strings, so a client with no contacts is registered
            // with blank contact names.
            var contactFirstName = "";
            var contactLastName = "";

            if (clientEntity.Contacts.Count > 0)
            {
                // Each pass overwrites both names, so only the last contact in the collection is
                // sent; for example, with contacts A then B, B's names go out.
                foreach (var individual in clientEntity.Contacts)
                {
                    contactFirstName = individual.FirstName;
                    contactLastName = individual.LastName;
                }
            }

            // Both the binder and the client are identified by their numeric id and their GUID
            // string, and firmUserUniqueId ties the organizer to a registered firm user.
            var insertOrganizerInfoDto = new EngagementOrganizerRegisterOrganizerRequestDto()
            {
                binderId = binderEntity.BinderId,
                binderGuid = binderEntity.BinderGuid.ToString(),
                binderName = binderEntity.BinderName,
                binderPEDate = binderEntity.CpeDate.ToString(),
                organizerId = clientEntity.ClientId,
                organizerGuid = clientEntity.ClientGuid.ToString(),
                name = clientEntity.Name,
                emailId = clientEntity.PrimaryEmail,
                contactFirstName = contactFirstName,
                contactLastName = contactLastName,
                firmUserUniqueId = firmUserUniqueId
            };

            return new WebApiRequest
            {
                WebApiUrl = BaseUrl + UrlRegisterOrganizer,
                Content = WebApiHelper.EncodeJson(JsonHelper.Serialize(insertOrganizerInfoDto)),
                Token = Token,
                TransformResult = r => ExtractFailureResponseFromSuccessResponse(r)
            };
        }

        public WebApiRequest CreateHealthRequest(EngagementOrganizerHealthCheckRequest request)
        {
            // The request Id is appended as an extra path segment using the B format specifier,
            // and the body is an encoded empty string rather than a serialized DTO.
            return new WebApiRequest
            {
                WebApiUrl = $"{BaseUrl}{UrlInsertIntoGaldalinHealth}/{request.Id:B}",
                Content = WebApiHelper.EncodeJson(string.Empty),
                Token = Token,
                TransformResult = r => ExtractFailureResponseFromSuccessResponse(r)
            };
        }

        public WebApiRequest CreateGetSetBinderStructureRequest(EngagementOrganizerSetBinderStructureRequest request)
        {
            // The caller's OrganizerGuid and SagaGuid are renamed to the OrganizerUid and SagaUid
            // wire fields.
            var getSetBinderStructureRequestDto = new EngagementOrganizerGetSetBinderStructureRequestDto
            {
                OrganizerUid = request.OrganizerGuid,
                SagaUid = request.SagaGuid
            };

            return new WebApiRequest
            {
                WebApiUrl = BaseUrl + UrlInsertIntoGaldalinGetSetBinderStructure,
                Content = WebApiHelper.EncodeJson(JsonHelper.Serialize(getSetBinderStructureRequestDto)),
                Token = Token,
                TransformResult = r => ExtractFailureResponseFromSuccessResponse(r)
            };
        }

        /// <summary>
        /// Takes an already built DTO and serializes it as is, with no mapping step.
        /// </summary>
        public WebApiRequest CreateSetBinderStructureRequest(EngagementOrganizerSetBinderStructureRequestDto requestDto)
        {
            return new WebApiRequest
            {
                WebApiUrl = BaseUrl + UrlInsertIntoGaldalinSetBinderStructure,
                Content = WebApiHelper.EncodeJson(JsonHelper.Serialize(requestDto)),
                Token = Token,
                TransformResult = r => ExtractFailureResponseFromSuccessResponse(r)
            };
        }

        public WebApiRequest CreateGetInsertRequest(EngagementOrganizerInsertAttachmentRequest request)
        {
            // Same mapping as the binder-structure request, plus the attachment GUID.
            var getInsertDto = new EngagementOrganizerGetInsertAttachmentRequestDto
            {
                OrganizerUid = request.OrganizerGuid,
                SagaUid = request.SagaGuid,
                AttachmentUid = request.AttachmentGuid
            };

            return new WebApiRequest
            {
                WebApiUrl = BaseUrl + UrlInsertIntoGaldalinGetInsert,
                Content = WebApiHelper.EncodeJson(JsonHelper.Serialize(getInsertDto)),
                Token = Token,
                TransformResult = r => ExtractFailureResponseFromSuccessResponse(r)
            };
        }

        /// <summary>
        /// Copies the identifiers from an earlier insert request into a download DTO. The user id
        /// field is filled from GaldalinUserUid and BinderUid from GaldalinBinderUid.
        /// </summary>
        public WebApiRequest CreateDownloadRequest(EngagementOrganizerInsertAttachementRequestDto insertRequestDto)
        {
            var downloadDto = new EngagementOrganizerDownloadAttachmentRequestDto
            {
                OrganizerUid = insertRequestDto.OrganizerUid,
                SagaUid = insertRequestDto.SagaUid,
                AttachmentUid = insertRequestDto.AttachmentUid,
                GaldalinFirmUid = insertRequestDto.GaldalinFirmUid,
                GaldalinUserId = insertRequestDto.GaldalinUserUid,
                BinderUid = insertRequestDto.GaldalinBinderUid
            };

            return new WebApiRequest
            {
                WebApiUrl = BaseUrl + UrlInsertIntoGaldalinDownload,
                Content = WebApiHelper.EncodeJson(JsonHelper.Serialize(downloadDto)),
                Token = Token,
                TransformResult = r => ExtractFailureResponseFromSuccessResponse(r)
            };
        }

        /// <summary>
        /// Like the set-binder request, the DTO is supplied complete by the caller and serialized
        /// without changes.
        /// </summary>
        public WebApiRequest CreateSetInsertResultRequest(EngagementOrganizerSetInsertResultRequestDto requestDto)
        {
            return new WebApiRequest
            {
                WebApiUrl = BaseUrl + UrlInsertIntoGaldalinSetInsertResult,
                Content = WebApiHelper.EncodeJson(JsonHelper.Serialize(requestDto)),
                Token = Token,
                TransformResult = r => ExtractFailureResponseFromSuccessResponse(r)
            };
        }

        /// <summary>
        /// Used as TransformResult by every request. It rewrites the result in place only when the
        /// status is 200 and the body contains the literal "StatusCode" key, which the
        /// case-sensitive Contains check requires.
        /// </summary>
        private static WebApiResult ExtractFailureResponseFromSuccessResponse(WebApiResult result)
        {
            // In some cases we get a 200 and get the failure response in the result.
            // We need to check for this case and extract the failure response and set the WebApiResult accordingly.
            if (result.HttpStatusCode == HttpStatusCode.OK && result.ResponseString.Contains("\"StatusCode\""))
            {
                // Any exception from deserializing or reading the body is swallowed, so a
                // malformed body leaves the original 200 result untouched.
                try
                {
                    var engagementOrganizerResult = JsonHelper.Deserialize<EngagementOrganizerWebApiResponseDto>(result.ResponseString);
                    // Enum.TryParse accepts a name or a number: "NotFound" or "404" both become
                    // HttpStatusCode.NotFound. If parsing fails, the result stays 200.
                    if (System.Enum.TryParse(engagementOrganizerResult.StatusCode, out HttpStatusCode statusCode))
                    {
                        // The body is cleared after its status is taken, so callers do not treat
                        // the error payload as success data.
                        result.HttpStatusCode = statusCode;
                        result.ReasonPhrase = engagementOrganizerResult.StatusMessage;
                        result.ResponseString = string.Empty;
                    }
                }
                catch
                {
                    // Can't parse the response, leave as is.
                }
            }

            // Returns the same instance it received, either mutated or unchanged.
            return result;
        }
    }
}
