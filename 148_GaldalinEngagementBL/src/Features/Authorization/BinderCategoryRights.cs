/*
 * Wraps the binder category of a user's rights and exposes each right as a read-only boolean. The
 * constructor checks the input up front: it must be non-null, belong to the Binder category, and
 * carry exactly 17 rights. Once built, every property makes one IsAllowed call on the stored
 * rights object for its own FunctionalRights value. This class keeps no other state and caches no
 * result.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Aspects;
using Galdalin.CommonLibrary.Infrastructure.Diagnostics;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class BinderCategoryRights
    {
        /// <summary>
        /// Set once by the constructor, and only after every check has passed. Every getter reads
        /// from it.
        /// </summary>
        private readonly UserCategoryRights _categoryRights;

        [REException]
        public BinderCategoryRights(UserCategoryRights categoryRights)
        {
            // A null input fails here, before any of its members are read.
            if (categoryRights == null)
            {
                throw new ArgumentNullException("categoryRights");
            } // if
            // Rights from any other category are rejected, so a client category cannot be wrapped
            // by mistake.
            if (categoryRights.Id != FunctionalRightCategory.Binder)
            {
                throw new ArgumentException("wrong category");
            } // if
            // The count must be exactly 17, one for each property below. A list with 16 entries or
            // with 18 entries both throw, even though the message only says "not enough". A null
            // list throws too.
            if (categoryRights.Rights == null || categoryRights.Rights.Count != 17)
            {
                throw new ArgumentException("not enough rights");

            } // if
            // It is stored only once all three checks have passed, so no instance ever exists with
            // an unchecked rights object.
            _categoryRights = categoryRights;
        } // BinderCategoryRights

        [REException]
        public bool Create
        {
            get
            {
                // Each getter calls IsAllowed on every read rather than storing the answer. The
                // result therefore depends on how the wrapped object answers at that moment.
                return _categoryRights.IsAllowed(FunctionalRights.StaffClassCreate);
            } // get
        } // Create

        [REException]
        public bool Modify
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.StaffClassModify);
            } // get
        } // Modify

        [REException]
        public bool Delete
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.StaffClassDelete);
            } // get
        } // Delete

        [REException]
        public bool RollForward
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.StaffClassAdd);
            } // get
        } // RollForward

        [REException]
        public bool Finalize
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.StaffMemberCreate);
            } // get
        } // Finalize

        [REException]
        public bool Unfinalize
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.StaffMemberModify);
            } // get
        } // Unfinalize

        [REException]
        public bool TemplateCreate
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.StaffMemberDelete);
            } // get
        } // TemplateCreate

        [REException]
        public bool Synchronize
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.StaffMemberAdd);
            } // get
        } // Synchronize

        [REException]
        public bool Package
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.StaffCFRCreate);
            } // get
        } // Package

        [REException]
        public bool ReceivePackage
        {
            get
            {
                // The remaining getters ask for rights whose names carry the Binder prefix.
                return _categoryRights.IsAllowed(FunctionalRights.BinderReceivePackage);
            }
        } // ReceivePackage

        [REException]
        public bool Backup
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.BinderBackup);
            } // get
        } // Backup

        [REException]
        public bool Restore
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.BinderRestore);
            } // get
        } // Restore

        [REException]
        public bool OverrideDCD
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.BinderOverrideDCD);
            } // get
        } // OverrideDCD

        [REException]
        public bool OverrideBRP
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.BinderOverrideBRP);
            } // get
        } // OverrideBRP

        [REException]
        public bool Pdf
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.BinderPDF);
            } // get
        } // Pdf

        [REException]
        public bool AssignUnassignStaff
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.BinderAssignUnassignStaff);
            } // get
        } // AssignUnassignStaff

        [REException]
        public bool CannotUseEO
        {
            get
            {
                // The IsAllowed result is returned unchanged, so true means the right is set.
                return _categoryRights.IsAllowed(FunctionalRights.BinderCannotUseEO);
            } // get
        } // CannotUseEO
    } // class BinderCategoryRights
} // Galdalin.Engagement.BL.Features.Authorization
