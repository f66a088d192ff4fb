namespace Galdalin.Engagement.Infrastructure.Guids
{
    using System;

    /// <summary>
    /// The team table Guid to simplify code.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    public class TeamGuid : Galdalin.CommonLibrary.Infrastructure.EntityGuid, System.IEquatable<TeamGuid>
    {
        /// <summary>
        /// Converts the string representation of a GUID to GUID.
        /// </summary>
        /// <param name="guidAsString">A string that contains a GUID.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public TeamGuid(string guidAsString)
            : base(guidAsString)
        {
        }
    
        /// <summary>
        /// Initializes this instance from a specified 128-bit value.
        /// </summary>
        /// <param name="guidAsGuid">A 128-bit value.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public TeamGuid(Guid guidAsGuid)
            : base(guidAsGuid)
        {
        }
    
        /// <summary>
        /// Indicates whether the current GUID is equal to another GUID.
        /// </summary>
        /// <param name="other">A GUID to compare with this GUID.</param>
        /// <returns>true if the GUIDs are equal; otherwise, false</returns>
        public bool Equals(TeamGuid other)
        {
            // The object cast makes this a reference null test; the overloaded == on TeamGuid
            // would call Equals and recurse. Null is never equal.
            return null!=(object)other?Guid==other.Guid
                   :false;
        }
    
        /// <summary>
        /// Defines an implicit conversion of a string to a <see cref="TeamGuid"/>, to simplify code by using this table's Guid type.
        /// </summary>
        /// <param name="guidAsString">A string that contains a GUID.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator TeamGuid(string guidAsString)
        {
            // The base constructor parses the string; bad text fails at the point of this implicit
            // conversion.
            return new TeamGuid(guidAsString);
        }
    
        /// <summary>
        /// Defines an implicit conversion of a <see cref="Guid"/> to a <see cref="TeamGuid"/>, to simplify code by using this table's Guid type.
        /// </summary>
        /// <param name="guidAsGuid">A Guid.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator TeamGuid(Guid guidAsGuid)
        {
            return new TeamGuid(guidAsGuid);
        }
    
        /// <summary>
        /// Equality comparison for boxed objects.
        /// </summary>
        /// <param name="obj">The object to be compared to this instance </param>
        /// <returns>True if the other object is a <see cref="Guid"/> or a <see cref="TeamGuid"/> and represents the same GUID; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            if(null==(object)obj)
                return false;
    
            // A boxed Guid matches on value here, but Guid.Equals given a TeamGuid is false, so
            // equality is not symmetric.
            if(obj is  Guid)
                return Guid==(Guid)obj;
    
            // Sibling EntityGuid types become null through this as-cast and compare unequal, even
            // when they hold the same value.
            var right = obj as TeamGuid;
            return Equals(right);
        }
    
        /// <summary>
        /// Generate hash code with entity type full name to avoid cross resource type related entities, such as Category={Cid=xxx},Product={Pid=xxx} has the same hash code and could not be used as dictionary key.
        /// </summary>
        /// <returns>Composited hash code.</returns>
        public override int GetHashCode()
        {
            // The type-name hash XORed with the GUID hash separates TeamGuid keys from other
            // record kinds of equal value. It also separates them from plain Guid keys that
            // Equals(object) calls equal, so hash lookups across the two miss.
            return typeof(TeamGuid).FullName.GetHashCode()
                   ^Guid.GetHashCode();
        }
    
        /// <summary>
        /// Checks for equality among <see cref="TeamGuid"/> instances.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        ///   <c>true</c> if the specified <paramref name="left"/> is equal to the <paramref name="right"/>; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator ==(TeamGuid left, TeamGuid right)
        {
            // This resolves to the static object.Equals, which returns true for two nulls, false
            // if only one is null, and otherwise calls Equals(object).
            return Equals(left, right);
        }
    
        /// <summary>
        /// Checks for inequality among <see cref="TeamGuid"/> instances.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        ///   <c>true</c> if the specified <paramref name="left"/> is not equal to the <paramref name="right"/>; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator !=(TeamGuid left, TeamGuid right)
        {
            return !Equals(left, right);
        }
    
        /// <summary>
        ///     Checks for equality among <see cref="Guid" /> classes and <see cref="TeamGuid" /> classes
        /// </summary>
        /// <param name="left"> The left. </param>
        /// <param name="right"> The right. </param>
        /// <returns>
        ///   <c>True</c>the specified <paramref name="left" /> is equal to the
        ///     <paramref name="right" />; otherwise,
        ///     <c>False</c>.
        /// </returns>
        public static bool operator ==(TeamGuid left, Guid right)
        {
            // Because Guid is a struct, the wrapper built here is never null, so a null left gives
            // false.
            return Equals(left, new TeamGuid(right));
        }
    
        /// <summary>
        ///     Checks for inequality among <see cref="Guid" /> classes and <see cref="TeamGuid" /> classes
        /// </summary>
        /// <param name="left"> The left. </param>
        /// <param name="right"> The right. </param>
        /// <returns>
        ///   <c>True</c>the specified <paramref name="left" /> is not
        ///     equal to the <paramref name="right" />; otherwise,
        ///     <c>False</c>.
        /// </returns>
        public static bool operator !=(TeamGuid left, Guid right)
        {
            return !Equals(left, new TeamGuid(right));
        }
    
        /// <summary>
        ///     Checks for equality among <see cref="Guid" /> classes and <see cref="TeamGuid" /> classes
        /// </summary>
        /// <param name="left"> The left. </param>
        /// <param name="right"> The right. </param>
        /// <returns>
        ///   <c>True</c>the specified <paramref name="left" /> is equal to the
        ///     <paramref name="right" />; otherwise,
        ///     <c>False</c>.
        /// </returns>
        public static bool operator ==(Guid left, TeamGuid right)
        {
            // The Guid is wrapped first, so this shares the null handling of the TeamGuid-Guid
            // overload.
            return Equals(new TeamGuid(left), right);
        }
    
        /// <summary>
        ///     Checks for inequality among <see cref="Guid" /> classes and <see cref="TeamGuid" /> classes
        /// </summary>
        /// <param name="left"> The left. </param>
        /// <param name="right"> The right. </param>
        /// <returns>
        ///   <c>True</c>the specified <paramref name="left" /> is not
        ///     equal to the <paramref name="right" />; otherwise,
        ///     <c>False</c>.
        /// </returns>
        public static bool operator !=(Guid left, TeamGuid right)
        {
            return !Equals(new TeamGuid(left), right);
        }
    }
}
