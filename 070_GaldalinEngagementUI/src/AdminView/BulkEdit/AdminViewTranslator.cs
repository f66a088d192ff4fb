/*
 * Converts untyped admin-view row objects into typed business-layer lists by reading properties by
 * name through reflection. Each method maps rows one at a time and keeps their order. Binder rows
 * are resolved through the shared context from the row's file room guid and binder guid. A
 * property that is absent, or whose value is not of the expected type, yields null instead of
 * throwing, because GetProperty returns null and the `as` casts fail quietly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit
{
    /// <summary>
    /// Creates strongly-typed lists from AdminView's object rows
    /// </summary>
    /// <remarks>
    /// Is linked, at least superficially, to Admin View's anonymous classes so made strongly typed classes so as to
    /// create some independence for AdminView specifically and BL processing performed besides hence making code
    /// more robust, better structured and easier to maintain.
    /// </remarks>
    public class AdminViewTranslator : IAdminViewTranslator
    {
        /// <summary>
        /// The only state the class holds; only the three binder methods use it, and only to look
        /// up binders.
        /// </summary>
        private readonly Galdalin.Engagement.BL.IContext _context;

        public AdminViewTranslator(Galdalin.Engagement.BL.IContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns one binder per distinct binder: if three rows refer to the same binder, the
        /// result holds it once, as judged by the entity's default equality.
        /// </summary>
        public List<Galdalin.Engagement.BL.Entities.IBinderEntity> GetBindersFromAdminView(List<object> adminViewRows)
        {
            return
                adminViewRows.Select
                (
                    r =>
                    {
                        // The runtime type is read per row, so rows of different anonymous types
                        // can be mixed in one list.
                        Type classType = r.GetType();

                        // A row without a usable FileRoom sends a null file room guid to GetBinder
                        // through the `?.` below.
                        var fileRoomProperty = classType.GetProperty("FileRoom")?.GetValue(r, null)
                            as Galdalin.Engagement.BL.Entities.IFileRoomEntity;

                        var binderGuidProperty = classType.GetProperty("BinderGuid")?.GetValue(r, null)
                            as Galdalin.Engagement.Infrastructure.Guids.BinderGuid;

                        // The binder is fetched from the context rather than taken from the row;
                        // the row supplies only the two keys.
                        return
                            _context.GetBinder(fileRoomProperty?.FileRoomGuid, binderGuidProperty);
                    }
                )
                .Distinct().ToList();
        }

        /// <summary>
        /// Yields one pair per row with no de-duplication, so a binder linked to two teams gives
        /// two pairs.
        /// </summary>
        public List<(Galdalin.Engagement.BL.Entities.IBinderEntity, Galdalin.Engagement.BL.Entities.ITeamEntity)>
            GetBinderTeamsFromAdminBinderTeamView(List<object> adminViewRows)
        {
            return
                adminViewRows.Select
                (
                    r =>
                    {
                        Type classType = r.GetType();

                        var fileRoomProperty = classType.GetProperty("FileRoom")?.GetValue(r, null)
                            as Galdalin.Engagement.BL.Entities.IFileRoomEntity;

                        var binderGuidProperty = classType.GetProperty("BinderGuid")?.GetValue(r, null)
                            as Galdalin.Engagement.Infrastructure.Guids.BinderGuid;

                        // The team is taken straight from the row; unlike the binder, it is not
                        // looked up through the context.
                        var teamProperty = classType.GetProperty("Team")?.GetValue(r, null)
                            as Galdalin.Engagement.BL.Entities.ITeamEntity;

                        return
                        (
                            _context.GetBinder(fileRoomProperty?.FileRoomGuid,
                                binderGuidProperty), teamProperty
                        );
                    }
                ).ToList();
        }

        /// <summary>
        /// Works like the team variant, but pairs each binder with the row's Staff value; duplicate
        /// rows stay in the list.
        /// </summary>
        public List<(Galdalin.Engagement.BL.Entities.IBinderEntity, Galdalin.Engagement.BL.Entities.IStaffEntity)>
            GetBinderStaffFromAdminBinderStaffView(List<object> adminViewRows)
        {
            return
                adminViewRows.Select
                (
                    r =>
                    {
                        Type classType = r.GetType();

                        var fileRoomProperty = classType.GetProperty("FileRoom")?.GetValue(r, null)
                            as Galdalin.Engagement.BL.Entities.IFileRoomEntity;

                        var binderGuidProperty = classType.GetProperty("BinderGuid")?.GetValue(r, null)
                            as Galdalin.Engagement.Infrastructure.Guids.BinderGuid;

                        var staffProperty = classType.GetProperty("Staff")?.GetValue(r, null)
                            as Galdalin.Engagement.BL.Entities.IStaffEntity;

                        return
                        (
                            _context.GetBinder(fileRoomProperty?.FileRoomGuid,
                                binderGuidProperty), staffProperty
                        );
                    }
                ).ToList();
        }

        /// <summary>
        /// Distinct keeps each staff guid once; rows lacking a StaffGuid all collapse into a single
        /// null entry.
        /// </summary>
        public List<Galdalin.Engagement.Infrastructure.Guids.StaffGuid> GetStaffFromLicenseByStaffView(
            List<object> adminViewRows)
        {
            return
                adminViewRows.Select
                (
                    r =>
                    {
                        return
                            r.GetType().GetProperty("StaffGuid")?.GetValue(r, null)
                            as Galdalin.Engagement.Infrastructure.Guids.StaffGuid;
                    }
                ).Distinct().ToList();
        }

        /// <summary>
        /// Returns one pair per row without de-duplication and never touches the context.
        /// </summary>
        public List<(Galdalin.Engagement.BL.Entities.ILicenseTypeEntity, Galdalin.Engagement.Infrastructure.Guids.StaffGuid)>
            GetStaffLicensesFromAdminLicenseByStaffView(List<object> adminViewRows)
        {
            return
                adminViewRows.Select
                (
                    r =>
                    {
                        Type classType = r.GetType();
                        var staffGuid = classType.GetProperty("StaffGuid")?.GetValue(r, null)
                            as Galdalin.Engagement.Infrastructure.Guids.StaffGuid;

                        // The license type is read from the ProductName property, and it is null
                        // unless that value implements ILicenseTypeEntity.
                        return
                        (
                            classType.GetProperty("ProductName")?.GetValue(r, null)
                                as Galdalin.Engagement.BL.Entities.ILicenseTypeEntity, staffGuid
                        );
                    }
                ).ToList();
        }
    }
}
