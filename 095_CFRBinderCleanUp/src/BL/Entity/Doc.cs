/*
 * Describes a document by its Did, together with its physical file state and trial balance state.
 * Several flags are filled in by other components after construction, and PhysicalFileIsMissing
 * combines them into one answer. Equality and hashing use Did only.
 */
using System;

namespace CFRBinderCleanUp.BL.Entity
{
    public sealed partial class Doc : IEquatable<Doc>
    {
        public string Did { get; }

        public string Index { get; set; }

        public string Name { get; set; }

        public short Type { get; set; }

        public string Extension { get; set; }

        public string PhysicalFilePath { get; set; }

        /// <summary>
        /// Exclusively set by exploration manager.
        /// </summary>
        public string PhysicalFileName { get; set; }

        /// <summary>
        /// This property is populated by the WorkPaperLocator.
        /// </summary>
        public bool PhysicalFileExists { get; set; }

        public bool AssociatedWithPhysicalFile { get; set; }

        public bool IsTrialBalance { get; set; }

        public bool TrialBalanceRecordExists { get; set; }

        public string TrialBalanceGuid { get; set; }

        public long TrialBalanceIntId { get; set; }

        /// <summary>
        /// This property is populated by the engagement DOC_TB table.
        /// </summary>
        public bool PhysicalFileFoundOnRemoteServer { get; set; }

        public bool Deleted { get; set; }

        /// <summary>
        /// Every file and trial balance flag starts false, and Deleted defaults to false as well.
        /// </summary>
        public Doc(string did)
        {
            Did = did;
            AssociatedWithPhysicalFile = false;
            PhysicalFileExists = false;
            IsTrialBalance = false;
            TrialBalanceRecordExists = false;
            PhysicalFileFoundOnRemoteServer = false;
        }

        /// <summary>
        /// True only for a document that is not deleted, is associated with a physical file, and
        /// whose file was not found. For example, Deleted false, AssociatedWithPhysicalFile true
        /// and PhysicalFileExists false gives true; setting Deleted to true makes it false.
        /// </summary>
        public bool PhysicalFileIsMissing()
        {
            return !Deleted && AssociatedWithPhysicalFile && !PhysicalFileExists;
        }

        public bool Equals(Doc other)
        {
            if (other is null)
            {
                return false;
            }
            //Check whether the compared object reference is the same.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Other fields are ignored; two docs with the same Did are equal.
            return Did == other.Did;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((Doc)obj);
        }

        public override int GetHashCode()
        {
            // A null Did hashes to 0, and two null Dids also compare as equal.
            return Did == null ? 0 : Did.GetHashCode();
        }
    }
}
