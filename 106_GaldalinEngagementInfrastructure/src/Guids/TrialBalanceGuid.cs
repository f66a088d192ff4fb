/*
 * Wraps a Guid in a distinct type for trial balances, building on the shared EntityGuid base that
 * holds the Guid value. Instances are made from a string or a Guid, either directly or through the
 * implicit conversions, and are compared only by that Guid. The typed Equals is the core test;
 * Equals(object) and every operator reach it through object.Equals, so changing it changes them
 * all.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure;

namespace Galdalin.Engagement.Infrastructure.Guids
{
    // Summary:
    //     A strongly typed Guid based type for trial balances.
    [System.Diagnostics.DebuggerNonUserCode]
    public class TrialBalanceGuid : EntityGuid, System.IEquatable<TrialBalanceGuid>
    {
        #region Public Constructors

        [System.Diagnostics.DebuggerNonUserCode]
        public TrialBalanceGuid(System.String guidAsString)
            : base(guidAsString)
        { }

        [System.Diagnostics.DebuggerNonUserCode]
        public TrialBalanceGuid(System.Guid guidAsGuid)
            : base(guidAsGuid)
        { }
        #endregion
        #region Equality members
        public bool Equals(TrialBalanceGuid other)
        {
            return null != other && Guid == other.Guid;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator TrialBalanceGuid(string guidAsString)
        {
            return new TrialBalanceGuid(guidAsString);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator TrialBalanceGuid(Guid guidAsGuid)
        {
            return new TrialBalanceGuid(guidAsGuid);
        }

        /// <summary>
        /// Accepts a raw Guid as well as a TrialBalanceGuid; any other type becomes null through
        /// the as cast and so compares false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is Guid)
            {
                return Guid == (Guid)obj;
            }
            return Equals(obj as TrialBalanceGuid);
        }
        public override int GetHashCode()
        {
            // Mixing in the type name's hash means a FileRoomGuid and a TrialBalanceGuid holding
            // the same Guid usually hash differently.
            return typeof(TrialBalanceGuid).FullName.GetHashCode() ^ Guid.GetHashCode();
        }
        /// <summary>
        /// object.Equals returns true for two nulls and false for one null before it calls the
        /// override, so null operands never throw here.
        /// </summary>
        public static bool operator ==(TrialBalanceGuid left, TrialBalanceGuid right)
        {
            return object.Equals(left, right);
        }
        public static bool operator !=(TrialBalanceGuid left, TrialBalanceGuid right)
        {
            return !(object.Equals(left, right));
        }
        /// <summary>
        /// The Guid is wrapped first so that the comparison runs through the same Equals path as
        /// two TrialBalanceGuid values.
        /// </summary>
        public static bool operator ==(TrialBalanceGuid left, System.Guid right)
        {
            return object.Equals(left, new TrialBalanceGuid(right));
        }
        public static bool operator !=(TrialBalanceGuid left, System.Guid right)
        {
            return !(object.Equals(left, new TrialBalanceGuid(right)));
        }
        public static bool operator ==(System.Guid left, TrialBalanceGuid right)
        {
            return object.Equals(new TrialBalanceGuid(left), right);
        }
        public static bool operator !=(System.Guid left, TrialBalanceGuid right)
        {
            return !(object.Equals(new TrialBalanceGuid(left), right));
        }
        #endregion
    }
}
