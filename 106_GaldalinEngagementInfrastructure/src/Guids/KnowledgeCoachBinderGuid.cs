namespace Galdalin.Engagement.Infrastructure.Guids
{
    #region Using Directives

    using System.Diagnostics;
    using Galdalin.CommonLibrary.Infrastructure;

    #endregion

    /// <summary>
    /// GUID wrapper class for KnowledgeCoachBinderGuid
    /// </summary>
    [DebuggerNonUserCode]
    public class KnowledgeCoachBinderGuid : EntityGuid, System.IEquatable<KnowledgeCoachBinderGuid>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new Instance of the KnowledgeCoachBinderGuid class.
        /// </summary>
        /// <param name="guidAsString">The string representation for a Guid</param>
        [DebuggerNonUserCode]
        public KnowledgeCoachBinderGuid(string guidAsString)
            : base(guidAsString)
        {
        }

        /// <summary>
        /// Initializes a new Instance of the KnowledgeCoachBinderGuid class.
        /// </summary>
        /// <param name="guidAsGuid">A Guid</param>
        [DebuggerNonUserCode]
        public KnowledgeCoachBinderGuid(System.Guid guidAsGuid)
            : base(guidAsGuid)
        {
        }
        #endregion

        #region IEquatable Members

        /// <summary>
        ///  Indicates whether the current Guid is equal to another Guid .
        /// </summary>
        /// <param name="other">A Guid to compare with this Guid.</param>
        /// <returns>true if the current Guid is equal to the other parameter; 
        /// otherwise, false.</returns>
        public bool Equals(KnowledgeCoachBinderGuid other)
        {
            // A null argument gives false. Otherwise only the wrapped values are compared, so two
            // separate instances built from the same value are equal.
            return ((null != other) && (Guid == other.Guid));
        }
        #endregion

        #region operator overloads

        /// <summary>
        /// implicit conversion from a string
        /// </summary>
        /// <param name="guidAsString">The string representation for a Guid</param>
        [DebuggerNonUserCode]
        public static implicit operator KnowledgeCoachBinderGuid(string guidAsString)
        {
            // Lets a string stand in wherever this type is expected. Parsing is left to the base
            // constructor, so a malformed string fails there, at the point of conversion.
            return new KnowledgeCoachBinderGuid(guidAsString);
        }

        /// <summary>
        /// implicit conversion from a Guid
        /// </summary>
        /// <param name="guidAsGuid">A Guid</param>
        [DebuggerNonUserCode]
        public static implicit operator KnowledgeCoachBinderGuid(System.Guid guidAsGuid)
        {
            // Lets a raw Guid be passed where this type is expected, with no explicit construction
            // at the call site.
            return new KnowledgeCoachBinderGuid(guidAsGuid);
        }
        #endregion

        #region overrides

        public override bool Equals(object obj)
        {
            if (null == obj)
            {
                return false;
            }

            // A boxed raw Guid is accepted as equal when it holds the same value. This lets the
            // wrapper be compared directly with a plain Guid.
            if (obj is System.Guid)
            {
                return Guid == ((System.Guid)obj);
            }

            // Any other type, including a different wrapper holding the same value, casts to null
            // here and so compares unequal.
            var other = obj as KnowledgeCoachBinderGuid;
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // The full type name is mixed into the hash, so different wrapper types holding the
            // same value usually hash apart.
            return typeof(KnowledgeCoachBinderGuid).FullName.GetHashCode() ^ Guid.GetHashCode();
        }

        /// <summary>
        /// operator == overload
        /// </summary>
        /// <param name="left">A KnowledgeCoachBinderGuid</param>
        /// <param name="right">A KnowledgeCoachBinderGuid</param>
        public static bool operator ==(KnowledgeCoachBinderGuid left, KnowledgeCoachBinderGuid right)
        {
            // This resolves to the static object.Equals. Two nulls are equal, one null is unequal,
            // and otherwise the virtual Equals decides. Using == on the operands here would
            // recurse into this operator.
            return Equals(left, right);
        }

        /// <summary>
        /// operator != overload
        /// </summary>
        /// <param name="left">A KnowledgeCoachBinderGuid</param>
        /// <param name="right">A KnowledgeCoachBinderGuid</param>
        public static bool operator !=(KnowledgeCoachBinderGuid left, KnowledgeCoachBinderGuid right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// operator == overload
        /// </summary>
        /// <param name="left">A KnowledgeCoachBinderGuid</param>
        /// <param name="right">Another Guid</param>
        public static bool operator ==(KnowledgeCoachBinderGuid left, System.Guid right)
        {
            // The raw Guid is wrapped first, so a null left operand compares unequal to any Guid.
            return Equals(left, new KnowledgeCoachBinderGuid(right));
        }

        /// <summary>
        /// operator != overload
        /// </summary>
        /// <param name="left">A KnowledgeCoachBinderGuid</param>
        /// <param name="right">Another Guid</param>
        public static bool operator !=(KnowledgeCoachBinderGuid left, System.Guid right)
        {
            return !Equals(left, new KnowledgeCoachBinderGuid(right));
        }

        /// <summary>
        /// operator == overload
        /// </summary>
        /// <param name="left">Another Guid</param>
        /// <param name="right">A KnowledgeCoachBinderGuid</param>
        public static bool operator ==(System.Guid left, KnowledgeCoachBinderGuid right)
        {
            // A null right operand compares unequal to any Guid, since the wrapped left side is
            // never null.
            return Equals(new KnowledgeCoachBinderGuid(left), right);
        }

        /// <summary>
        /// operator != overload
        /// </summary>
        /// <param name="left">Another Guid</param>
        /// <param name="right">A KnowledgeCoachBinderGuid</param>
        public static bool operator !=(System.Guid left, KnowledgeCoachBinderGuid right)
        {
            return !Equals(new KnowledgeCoachBinderGuid(left), right);
        }
        #endregion
    }
}
