/*
 * Describes a request to create a binder from a template file, with checks on the template path,
 * and builds the user security data used with the knowledge coach content. That data is read from
 * the database, combining the firm's knowledge coach licence types with the logged-in staff
 * member's group rights.
 */
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.BL.Entities.Enums;

using Galdalin.Engagement.BL.Entities.Helpers;
using Galdalin.Engagement.BL.Features.KnowledgeCoach.Xml;

namespace Galdalin.Engagement.BL.Features.Binder.Template
{
    public class CreateBinderFromTemplateRequest : CreateBinderRequest
    {
        private string _templateFilePath;
        /// <summary>
        /// Declared with new, so these checks apply only when the property is reached through this
        /// type; a reference typed as CreateBinderRequest sees the base property instead. The path
        /// must be present, at least 8 characters long and end in .atp.
        /// </summary>
        [Required()]
        [MinLength(8)]
        [FileExtensions(Extensions = ".atp")]
        public new string TemplateFilePath
        {
            get
            {
                return _templateFilePath;
            }
            set
            {
                _templateFilePath = value;
            }
        }

        /// <summary>
        /// Looks up the staff member by LoggedInStaffGuid and reads their group rights without a
        /// null check.
        /// </summary>
        public Usersecurity GetUserSecurity()
        {
            using (IContext database = new Context())
            {
                // Only licence types whose guid counts as a knowledge coach title are kept; each
                // one becomes a Title, marked as licensed when its count is above zero.
                var kcLicenses = database.GetAllLicenseTypes().Where(lt => LicenseTypeHelper.IsKcTitle(lt.LicenseGuid)).ToList();
                var staff = database.GetStaff(LoggedInStaffGuid);

                var titles = new List<Title>();
                foreach (var license in kcLicenses)
                {
                    titles.Add(new Title
                    {
                        Titleid = license.LicenseGuid,
                        Haslicence = license.LicenseCount > 0
                    });
                }

                // Iskcinstalled is always true. Isfirmpurchaseonelicence is true when any
                // knowledge coach title type exists, even if every count is zero. Canuseroverride
                // needs both the workpaper SetRFOptions right and the KC OverrideResponses right.
                var userSecurityXmlData = new Usersecurity
                {
                    Iskcinstalled = true,
                    Ismodulelicence = database.GetAllLicenseTypes().Any(kc => kc.LicenseGuid == LicenseTypeGuidConstants.KnowledgeCoach),
                    Isfirmpurchaseonelicence = kcLicenses.Any(),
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
                return userSecurityXmlData;
            }
        }
    }
}
