/*
 * Base type for entity identifiers that keeps a Guid alongside its braced "B" string form. Text
 * that fails to parse becomes Guid.Empty, which IsValid and IsNullOrEmtpy treat as not valid.
 * Equality, hashing and both implicit conversions use only the Guid value, and a null instance
 * converts to the empty Guid.
 */
using System;
using System.Diagnostics;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Contracts;

namespace Galdalin.TrialBalance.Infrastructure
{
    public abstract class EntityGuid
    {
        protected readonly Guid GuidAsGuid;
        protected readonly string GuidAsString;

        protected EntityGuid([NN]string guidAsString)
            {
            // Input that TryParse rejects, such as "abc", leaves the id as Guid.Empty instead of
            // throwing.
            if (!Guid.TryParse(guidAsString, out GuidAsGuid))
                {
                GuidAsGuid = Guid.Empty;
                }
            // Formatting the parsed value normalises the text, so a Guid written without braces
            // and the same Guid written with braces give one GuidAsString.
            GuidAsString = GuidAsGuid.ToString("B");
            }

        protected EntityGuid(Guid guidAsGuid)
            {
            GuidAsGuid = guidAsGuid;
            GuidAsString = GuidAsGuid.ToString("B");
            }


        public bool IsValid
            {
            get { return !IsEmptyGuid; }
            }

        public bool IsEmptyGuid
            {
            get { return GuidAsGuid == Guid.Empty; }
            }

        [DebuggerNonUserCode]
        public Guid Guid
            {
            get { return GuidAsGuid; }
            }


        // ReSharper disable RedundantEqualityComparisonInBlock
        // ReSharper disable ExpressionIsAlwaysNull

        /// <summary>
        /// castnormal
        /// </summary>
        public static implicit operator string([CN] EntityGuid entityGuid)
            {
            // A null instance yields the braced empty-Guid string, never null.
            return null == entityGuid ? Guid.Empty.ToString("B") : entityGuid.GuidAsString;
            }

        /// <summary>
        /// castguid
        /// </summary>
        public static implicit operator Guid([CN] EntityGuid entityGuid)
            {
            return null == entityGuid ? Guid.Empty : entityGuid.GuidAsGuid;
            }

        public static bool operator ==([CN] EntityGuid x, [CN] EntityGuid y)
            {
            // ReSharper disable once PossibleNullReferenceException
            var xIsNull = ReferenceEquals(x, null);
            var yIsNull = ReferenceEquals(y, null);

            // Two nulls are equal and one null is unequal; otherwise only Guids are compared, so
            // instances of different subclasses with equal Guids are equal.
            return ((xIsNull || yIsNull) ? (xIsNull && yIsNull) : (x.Guid == y.Guid));
            }
        public static bool operator !=([CN] EntityGuid x, [CN] EntityGuid y)
            {
            return !(x == y);
            }

        public override bool Equals([CN] object obj)
            {
            if (null == obj)
                return false;

            // A bare Guid compares by value; any other type casts to null and is unequal.
            if (obj is Guid)
                return Guid == (Guid)obj;

            var o = obj as EntityGuid;
            return this == o;
            }

        public override int GetHashCode()
            {
            // Consistent with Equals, which compares only the Guid.
            return Guid.GetHashCode();
            }

        public override string ToString()
            {
            return GuidAsString;
            }

        /// <summary>
        /// Also true for unparseable input, since it became Guid.Empty.
        /// </summary>
        public static bool IsNullOrEmtpy([CN] EntityGuid guid)
            {
            return null == guid || guid.IsEmptyGuid;
            }
        }
}
