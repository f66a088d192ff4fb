/*
 * Gathers one staff member's license and rights flags, and one binder's engagement details, and
 * turns such objects into XML text. GetUserSecurity and GetEngagementData each open and dispose
 * their own context, read license types, staff, binder, client, firm and global options, and copy
 * the values into a Usersecurity or EngagementData object; neither keeps state between calls.
 * GetXmlInfo then serializes any such object to indented XML with no namespace declarations,
 * through a StringWriter subclass that reports UTF-8. Title and Titles shape the license list as
 * title elements carrying titleid and haslicence attributes.
 */
using Galdalin.Engagement.BL.Entities.Helpers;
using Galdalin.Engagement.Infrastructure.Enums;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Data;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Galdalin.Engagement.BL.Entities;

namespace Galdalin.Engagement.BL.Features.KnowledgeCoach.Xml
{
    public class KnowledgeCoachInfoXml
    {
        /// <summary>
        /// Licensing comes from the firm's license types and every Can* flag from the staff
        /// member's group rights.
        /// </summary>
        public Usersecurity GetUserSecurity(StaffGuid staffGuid)
        {
            using (IContext context = new Context())
            {
                // Materialized once so it can be enumerated both for the titles and again for
                // Isfirmpurchaseonelicence without another query.
                var licenseTypeEntities = context.GetAllLicenseTypes().Where(lt => LicenseTypeHelper.IsKcTitle(lt.LicenseGuid)).ToList();

                var staff = context.GetStaff(staffGuid);

                var titles = new System.Collections.Generic.List<Title>();

                // Each license type that passes IsKcTitle becomes a Title whose Haslicence is
                // LicenseCount > 0, so counts of 3 and 0 give true and false.
                foreach (var item in licenseTypeEntities)
                {
                    titles.Add(new Title { Titleid = item.LicenseGuid, Haslicence = item.LicenseCount > 0 });
                }

                // Iskcinstalled is fixed at true. Ismodulelicence re-reads all license types
                // unfiltered and is true when any has the KnowledgeCoach guid, whatever its count;
                // Isfirmpurchaseonelicence only needs one title type to exist, also whatever its
                // count. Canuseroverride needs both the SetRFOptions workpaper right and the
                // OverrideResponses right.
                var userSecurity = new Usersecurity
                {
                    Iskcinstalled = true,
                    Ismodulelicence = context.GetAllLicenseTypes().Any(kc => kc.LicenseGuid == LicenseTypeGuidConstants.KnowledgeCoach),
                    Isfirmpurchaseonelicence = licenseTypeEntities.Any(),
                    Canusersignoff = staff.StaffGroup.GroupRights.SignOffRights.Preparer,
                    Canuserdeletediagnostics = staff.StaffGroup.GroupRights.NoteRights.KCDiagDelete,
                    Canuseracceptreject = staff.StaffGroup.GroupRights.KCRights.AcceptRejectContent,
                    Canuserinsertunreleased = staff.StaffGroup.GroupRights.KCRights.ContentInsert,
                    Canuseroverride = staff.StaffGroup.GroupRights.WorkpaperRights.SetRFOptions && staff.StaffGroup.GroupRights.KCRights.OverrideResponses,
                    Cankeepprogramstepsignoff = staff.StaffGroup.GroupRights.KCRights.KeepPSSignoff,
                    Canusercreatewp = staff.StaffGroup.GroupRights.WorkpaperRights.Create,
                    Canuserremoveallsignoff = staff.StaffGroup.GroupRights.KCRights.DeleteUPSSignoff,
                    Titles = new Titles { Title = titles }
                };

                return userSecurity;
            }
        }
        /// <summary>
        /// Binder, client, firm and staff are all loaded in one context; binderPath is copied
        /// through unchanged.
        /// </summary>
        public EngagementData GetEngagementData(FileRoomGuid fileRoomGuid, ClientGuid clientGuid, BinderGuid binderGuid, StaffGuid staffGuid, string binderPath)
        {
            using (IContext context = new Context())
            {
                var binderEntity = context.GetBinder(fileRoomGuid, binderGuid);

                var clientEntity = context.GetClient(clientGuid);

                var firmEntity = context.GetFirm(fileRoomGuid);

                var staff = context.GetStaff(staffGuid);

                // Nullable dates use the "MMMM dd, yyyy" pattern with the current culture's month
                // names and become empty strings when null. BinderCurrentYearEnd and
                // BinderCurrentPeriodEnd have no fallback, so they stay null and XmlSerializer
                // omits them. DateOfFinancialStatement and the current-year and period end values
                // all come from CpeDate; the year and period begin values come from CpbDate.
                // ClientName is trimmed, so an empty Name2 leaves just Name. LoggedInUserName
                // takes the form "Last, First Middle" and is trimmed, which drops the trailing
                // space when MiddleName is empty. The last two values cast DataContext to
                // ISqlDataContext, which throws InvalidCastException for any other context type.
                EngagementData engagement = new EngagementData
                {
                    BinderName = binderEntity.BinderName,
                    BinderId = binderEntity.BinderId,
                    FileRoomGuid = fileRoomGuid,
                    BinderDescription = binderEntity.Description,
                    BinderDueDate = binderEntity.DueDate?.ToString("MMMM dd, yyyy") ?? string.Empty,
                    BinderType = binderEntity.Type.BinderTypeId,
                    BinderChargeCode = binderEntity.ChargeCode,
                    BinderPath = binderPath,
                    BinderLeadPartner = binderEntity.LeadPartner.StaffGuid,
                    BinderDateOfReport = binderEntity.DateOfReport?.ToString("MMMM dd, yyyy") ?? string.Empty,
                    BinderReportReleaseDate = binderEntity.ReportReleaseDate?.ToString("MMMM dd, yyyy") ?? string.Empty,
                    DateOfFinancialStatement = binderEntity.CpeDate?.ToString("MMMM dd, yyyy") ?? string.Empty,
                    DocumentCompletionDate = binderEntity.DocumentCompletionDate?.ToString("MMMM dd, yyyy") ?? string.Empty,
                    ClientLastName = clientEntity.Name,
                    ClientFirstName = clientEntity.Name2,
                    ClientName = $"{clientEntity.Name} {clientEntity.Name2}".Trim(),
                    ClientId = clientEntity.ClientId,
                    ClientAddress1 = clientEntity.Address,
                    ClientAddress2 = clientEntity.Address2,
                    ClientCity = clientEntity.City,
                    ClientState = clientEntity.State,
                    ClientZip = clientEntity.ZipCode,
                    ClientCountry = clientEntity.Country,
                    FirmName = firmEntity.Name,
                    FirmAddress1 = firmEntity.Address,
                    FirmAddress2 = firmEntity.Address2,
                    FirmCity = firmEntity.City,
                    FirmState = firmEntity.State,
                    FirmZip = firmEntity.ZipCode,
                    FirmCountry = firmEntity.Country,
                    FirmPhone = "",
                    FirmFax = "",
                    FirmUrl = firmEntity.Url,
                    BinderCurrentYear = binderEntity.CpbDate?.ToString("yyyy") ?? string.Empty,
                    BinderCurrentYearBegin = binderEntity.CpbDate?.ToString("MMMM dd, yyyy") ?? string.Empty,
                    BinderCurrentYearEnd = binderEntity.CpeDate?.ToString("MMMM dd, yyyy"),
                    BinderCurrentPeriodBegin = binderEntity.CpbDate?.ToString("MMMM dd, yyyy") ?? string.Empty,
                    BinderCurrentPeriodEnd = binderEntity.CpeDate?.ToString("MMMM dd, yyyy"),
                    BinderPeriodSequence = (short)binderEntity.Sequence.Sequence,
                    LoggedInUserId = staff.StaffGuid,
                    LoggedInUserName = $"{staff.LastName}, {staff.FirstName} {staff.MiddleName}".Trim(),
                    DisplaySignoffDate = context.GetGlobalOption(GlobalOptionIds.PrintSignoffDate).Enabled,
                    DisplayNaInitial = context.GetGlobalOption(GlobalOptionIds.PrintNaInitial).Enabled,
                    DisplayNaDate = context.GetGlobalOption(GlobalOptionIds.PrintNaDate).Enabled,
                    DisplayDataChangeNotification = false,
                    IsSharedFileRoom = false,
                    LogonComputerName = ((ISqlDataContext)context.DataContext).SqlComputerName,
                    UseCfr = ((ISqlDataContext)context.DataContext).IsCentral
                };

                return engagement;
            }
        }

        /// <summary>
        /// The serializer is built from the runtime type, so a derived object is written as itself;
        /// a null objectData throws at GetType.
        /// </summary>
        public static string GetXmlInfo(object objectData)
        {
            StringBuilder sb = new StringBuilder();
            XmlSerializer serializer = new XmlSerializer(objectData.GetType());

            // A plain StringWriter reports UTF-16, so the XML declaration would say utf-16; this
            // subclass makes the writer declare utf-8 instead. The text itself is still held as a
            // .NET string.
            using (var sw = new StringWriterWithEncoding(sb, Encoding.UTF8))
            {
                // With CloseOutput set, disposing the XmlWriter also closes the StringWriter.
                var settings = new XmlWriterSettings
                {
                    Indent = true,
                    CloseOutput = true
                };

                using (var writer = XmlWriter.Create(sw, settings))
                {
                    var namespaces = new XmlSerializerNamespaces();
                    // Mapping the empty prefix to the empty namespace stops the serializer adding
                    // the xmlns:xsi and xmlns:xsd declarations to the root element.
                    namespaces.Add("", "");
                    serializer.Serialize(writer, objectData, namespaces);

                    return sw.ToString();
                }
            }
        }
        /// <summary>
        /// Only the reported Encoding is overridden; the characters are written to the
        /// StringBuilder exactly as in a plain StringWriter.
        /// </summary>
        private class StringWriterWithEncoding : StringWriter
        {
            private readonly Encoding encoding;

            public StringWriterWithEncoding(StringBuilder sb, Encoding encoding) : base(sb)
            {
                this.encoding = encoding;
            }

            public override Encoding Encoding
            {
                get { return encoding; }
            }
        }
    }

    /// <summary>
    /// Both values are written as attributes, the bool as "true" or "false". When a Title is nested
    /// in Titles, the element name comes from the XmlElement on Titles.Title, and XmlRoot applies
    /// only when a Title is serialized on its own.
    /// </summary>
    [XmlRoot(ElementName = "title")]
    public class Title
    {
        private string titleid;
        private bool haslicence;

        [XmlAttribute("titleid")]
        public string Titleid
        {
            get
            {
                return titleid;
            }
            set
            {
                titleid = value;
            }
        }

        [XmlAttribute("haslicence")]
        public bool Haslicence
        {
            get
            {
                return haslicence;
            }
            set
            {
                haslicence = value;
            }
        }
    }

    [XmlRoot(ElementName = "titles")]
    public class Titles
    {
        private List<Title> title;

        /// <summary>
        /// XmlElement on the list writes each item as a sibling title element directly under
        /// titles, with no wrapping array element; a null list writes no title elements.
        /// </summary>
        [XmlElement(ElementName = "title")]
        public List<Title> Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }
    }
}
