/*
 * Decides whether the calling staff member may perform a given workpaper action on a binder or on
 * a trial balance. Each constructor first finds the binder, either directly from file room and
 * binder guids or by loading the trial balance's data model to get its binder keys. It then looks
 * up the staff member's rights group on that binder and copies the TB licence flag from the API
 * context. After construction, callers use IsUserAccessRightValid for a yes/no answer, or
 * ValidateUserAccessRight to throw on denial. Both map the requested right to one private property
 * that reads the matching flag from the rights group, and staff with no rights group on the binder
 * are denied every right.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Exceptions;
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.Data.DataModels.WmApp;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.TrialBalance.Api.Properties;
using Galdalin.TrialBalance.BL.Entities;
using System;

namespace Galdalin.TrialBalance.Api
{
    using DataModel = Galdalin.TrialBalance.Data.DataModels.WmBin.TrialBalanceDataModel;
    using PBC = Engagement.BL.Context;
    using TBC = TrialBalance.BL.Context;

    /// <summary>
    /// User Access rights for Tb apis
    /// </summary>
    internal class UserAccessRightsForApis
    {
        /// <summary>
        /// Is staff assigned
        /// </summary>
        internal bool IsStaffAssigned { get; set; }

        /// <summary>
        /// HasTbLicense
        /// </summary>
        private bool HasTbLicense { get; set; }

        /// <summary>
        /// User's RightsGroup
        /// </summary>
        private IStaffRightsGroupEntity StaffRightsGroup { get; set; }

        /// <summary>
        /// For Binder case
        /// </summary>
        /// <param name="fileroomGuid"></param>
        /// <param name="binderGuid"></param>
        /// <param name="apiContext"></param>
        /// <param name="engEntityContext"></param>
        public UserAccessRightsForApis(FileRoomGuid fileroomGuid, BinderGuid binderGuid, IApiContext apiContext, Galdalin.Engagement.BL.IContext engEntityContext)
        {
            var staffEntity = engEntityContext.GetStaff(apiContext.StaffGuid);
            var fileroomEntity = engEntityContext.GetBinder(fileroomGuid, binderGuid.Guid);
            // The binder returns the rights group it holds for this staff member; a null result is
            // treated as "not assigned".
            StaffRightsGroup = fileroomEntity.GetStaffRightsGroup(staffEntity);
            // Every right property dereferences StaffRightsGroup only when this is true, so it
            // must stay true only when a rights group was actually found.
            IsStaffAssigned = (StaffRightsGroup != null);

            // The licence flag is copied once here, so later changes on apiContext are not seen by
            // this object.
            HasTbLicense = apiContext.HasTbLicense;
        }

        /// <summary>
        /// For TrialBalance case
        /// </summary>
        /// <param name="trailBalance"></param>
        /// <param name="apiContext"></param>
        /// <param name="engEntityContext"></param>
        public UserAccessRightsForApis(ITrialBalanceEntity trailBalance, IApiContext apiContext, Galdalin.Engagement.BL.IContext engEntityContext)
        {
            // The trial balance context is disposed at the end of this block, so every lookup is
            // done inside it; only the resulting rights group and flags outlive it.
            using (var context = TBC.Instance)
            {
                // The stored data model gives LfrGuid and BatchId, which go to GetBinder in the
                // same positions as the file room guid and binder guid in the other constructor.
                DataModel dataModel = context.EntityQueryFactory.CreateWorkpaperEntityQueries().GetDataModel(trailBalance.TrialBalanceGuid);

                var staffEntity = engEntityContext.GetStaff(apiContext.StaffGuid);

                var binderEntity = engEntityContext.GetBinder(dataModel.LfrGuid, dataModel.BatchId);
                // From here the logic matches the binder constructor: a null group means the staff
                // member is unassigned, and the licence flag comes from the API context.
                StaffRightsGroup = binderEntity.GetStaffRightsGroup(staffEntity);
                IsStaffAssigned = (StaffRightsGroup != null);
                HasTbLicense = apiContext.HasTbLicense;
            }
        }

        /// <summary>
        /// Throws if the user does not have the given functional right
        /// </summary>
        /// <param name="functionalRight"></param>
        public void ValidateUserAccessRight(Engagement.BL.Features.Authorization.FunctionalRights functionalRight)
        {
            // Denial is reported as UnauthorizedAccessException carrying the localized
            // TB_INSUFFICIENT_RIGHTS message, and a permitted right simply returns.
            if (!IsUserAccessRightValid(functionalRight))
                throw new UnauthorizedAccessException(Resource.TB_INSUFFICIENT_RIGHTS);
            return;
        }

        public bool IsUserAccessRightValid(Engagement.BL.Features.Authorization.FunctionalRights functionalRight)
        {
            // Starts as denied, so any FunctionalRights value without a case below returns false
            // rather than throwing.
            bool hasCorrectRights = false;

            // Each case forwards to the private property of the same name; a new right needs both
            // a case here and a property below, or it is always denied.
            switch (functionalRight)
            {
                case Engagement.BL.Features.Authorization.FunctionalRights.CreateTB:
                    hasCorrectRights = CreateTb;
                    break;

                case Engagement.BL.Features.Authorization.FunctionalRights.CreateTBTemplate:
                    hasCorrectRights = CreateTbTemplate;
                    break;

                case Engagement.BL.Features.Authorization.FunctionalRights.ExportTB:
                    hasCorrectRights = ExportTb;
                    break;

                case Engagement.BL.Features.Authorization.FunctionalRights.Assign:
                    hasCorrectRights = Assign;
                    break;

                case Engagement.BL.Features.Authorization.FunctionalRights.Delete:
                    hasCorrectRights = Delete;
                    break;

                case Engagement.BL.Features.Authorization.FunctionalRights.DeleteAfterDCD:
                    hasCorrectRights = DeleteAfterDCD;
                    break;

                case Engagement.BL.Features.Authorization.FunctionalRights.Freeze:
                    hasCorrectRights = Freeze;
                    break;

                case Engagement.BL.Features.Authorization.FunctionalRights.Unfreeze:
                    hasCorrectRights = Unfreeze;
                    break;

                case Engagement.BL.Features.Authorization.FunctionalRights.Lock:
                    hasCorrectRights = Lock;
                    break;

                case Engagement.BL.Features.Authorization.FunctionalRights.Unlock:
                    hasCorrectRights = Unlock;
                    break;

                case Engagement.BL.Features.Authorization.FunctionalRights.Move:
                    hasCorrectRights = Move;
                    break;

                case Engagement.BL.Features.Authorization.FunctionalRights.Print:
                    hasCorrectRights = Print;
                    break;

                case Engagement.BL.Features.Authorization.FunctionalRights.ChangeStatus:
                    hasCorrectRights = ChangeStatus;
                    break;
            }

            return hasCorrectRights;
        }

        private bool CreateTb
        {
            get
            {
                // Only CreateTb, CreateTbTemplate and ExportTb also require the TB licence. For
                // example, assigned staff whose group has CreateTB true but whose HasTbLicense is
                // false get false.
                return IsStaffAssigned ? StaffRightsGroup.GroupRights.WorkpaperRights.CreateTB && HasTbLicense : false;
            }
        }

        private bool CreateTbTemplate
        {
            get
            {
                // The template right is gated the same way as CreateTb: it needs an assigned
                // rights group, the CreateTBTemplate flag, and the TB licence.
                return IsStaffAssigned ? StaffRightsGroup.GroupRights.WorkpaperRights.CreateTBTemplate && HasTbLicense : false;
            }
        }

        private bool ExportTb
        {
            get
            {
                // The group flag here is ExportTb, not ExportTB; the licence check is the same as
                // for the two create rights.
                return IsStaffAssigned ? StaffRightsGroup.GroupRights.WorkpaperRights.ExportTb && HasTbLicense : false;
            }
        }

        private bool Assign
        {
            get
            {
                // From this property on, no right checks the licence; the result is only the
                // group's flag, or false when the staff member is unassigned.
                return IsStaffAssigned ? StaffRightsGroup.GroupRights.WorkpaperRights.Assign : false;
            }
        }

        private bool Delete
        {
            get
            {
                return IsStaffAssigned ? StaffRightsGroup.GroupRights.WorkpaperRights.Delete : false;
            }
        }

        private bool DeleteAfterDCD
        {
            get
            {
                // This is kept separate from Delete, so a group can allow one without the other.
                return IsStaffAssigned ? StaffRightsGroup.GroupRights.WorkpaperRights.DeleteAfterDCD : false;
            }
        }

        private bool Freeze
        {
            get
            {
                return IsStaffAssigned ? StaffRightsGroup.GroupRights.WorkpaperRights.Freeze : false;
            }
        }

        private bool Unfreeze
        {
            get
            {
                return IsStaffAssigned ? StaffRightsGroup.GroupRights.WorkpaperRights.Unfreeze : false;
            }
        }

        private bool Lock
        {
            get
            {
                // Lock and Unlock are read from separate flags, so a group may be allowed to lock
                // but not unlock, or the reverse. Freeze and Unfreeze work the same way.
                return IsStaffAssigned ? StaffRightsGroup.GroupRights.WorkpaperRights.Lock : false;
            }
        }

        private bool Unlock
        {
            get
            {
                return IsStaffAssigned ? StaffRightsGroup.GroupRights.WorkpaperRights.Unlock : false;
            }
        }

        private bool Move
        {
            get
            {
                return IsStaffAssigned ? StaffRightsGroup.GroupRights.WorkpaperRights.Move : false;
            }
        }

        private bool Print
        {
            get
            {
                return IsStaffAssigned ? StaffRightsGroup.GroupRights.WorkpaperRights.Print : false;
            }
        }

        private bool ChangeStatus
        {
            get
            {
                // This is the last right mapped in the switch; any right added after it must
                // follow the same pattern of returning false when IsStaffAssigned is false.
                return IsStaffAssigned ? StaffRightsGroup.GroupRights.WorkpaperRights.ChangeStatus : false;
            }
        }
    }
}
