namespace Galdalin.Engagement.Infrastructure.Guids
{
    using System;

    /// <summary>
    /// The tab table Guid to simplify code.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    public class TabGuid : Galdalin.CommonLibrary.Infrastructure.EntityGuid, System.IEquatable<TabGuid>
    {
        /// <summary>
        /// Converts the string representation of a GUID to GUID.
        /// </summary>
        /// <param name="guidAsString">A string that contains a GUID.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public TabGuid(string guidAsString)
            : base(guidAsString)
        {
        }
    
        /// <summary>
        /// Initializes this instance from a specified 128-bit value.
        /// </summary>
        /// <param name="guidAsGuid">A 128-bit value.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public TabGuid(Guid guidAsGuid)
            : base(guidAsGuid)
        {
        }
    
        /// <summary>
        /// Indicates whether the current GUID is equal to another GUID.
        /// </summary>
        /// <param name="other">A GUID to compare with this GUID.</param>
        /// <returns>true if the GUIDs are equal; otherwise, false</returns>
        public bool Equals(TabGuid other)
        {
            // The cast to object forces a reference null check; comparing with == here would call
            // the overloaded operator, which calls Equals again and never ends. A null other is
            // never equal, even to an empty GUID.
            return null!=(object)other?Guid==other.Guid
                   :false;
        }
    
        /// <summary>
        /// Defines an implicit conversion of a string to a <see cref="TabGuid"/>, to simplify code by using this table's Guid type.
        /// </summary>
        /// <param name="guidAsString">A string that contains a GUID.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator TabGuid(string guidAsString)
        {
            // Parsing happens in the base constructor. A string that is not a valid GUID fails
            // there, at the point of an implicit conversion, with no cast visible at the call
            // site.
            return new TabGuid(guidAsString);
        }
    
        /// <summary>
        /// Defines an implicit conversion of a <see cref="Guid"/> to a <see cref="TabGuid"/>, to simplify code by using this table's Guid type.
        /// </summary>
        /// <param name="guidAsGuid">A Guid.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator TabGuid(Guid guidAsGuid)
        {
            return new TabGuid(guidAsGuid);
        }
    
        /// <summary>
        /// Equality comparison for boxed objects.
        /// </summary>
        /// <param name="obj">The object to be compared to this instance </param>
        /// <returns>True if the other object is a <see cref="Guid"/> or a <see cref="TabGuid"/> and represents the same GUID; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            if(null==(object)obj)
                return false;
    
            // A boxed Guid compares by value here, so tabGuid.Equals((object)someGuid) can be true
            // while someGuid.Equals(tabGuid) is false. This check is one-directional.
            if(obj is  Guid)
                return Guid==(Guid)obj;
    
            // Any other type, including a different EntityGuid subclass carrying the same value,
            // becomes null here and so compares unequal.
            var right = obj as TabGuid;
            return Equals(right);
        }
    
        /// <summary>
        /// Generate hash code with entity type full name to avoid cross resource type related entities, such as Category={Cid=xxx},Product={Pid=xxx} has the same hash code and could not be used as dictionary key.
        /// </summary>
        /// <returns>Composited hash code.</returns>
        public override int GetHashCode()
        {
            // The hash is the type-name hash XORed with the GUID hash, so a TabGuid and a plain
            // Guid with the same value hash differently even though Equals(object) reports them
            // equal. Mixing the two in one hash-keyed collection will not match them up.
            return typeof(TabGuid).FullName.GetHashCode()
                   ^Guid.GetHashCode();
        }
    
        /// <summary>
        /// Checks for equality among <see cref="TabGuid"/> instances.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        ///   <c>true</c> if the specified <paramref name="left"/> is equal to the <paramref name="right"/>; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator ==(TabGuid left, TabGuid right)
        {
            // This resolves to the static object.Equals, which returns true when both sides are
            // null or are the same instance, returns false when only one is null, and otherwise
            // calls the virtual Equals(object). So two null TabGuid references compare equal.
            return Equals(left, right);
        }
    
        /// <summary>
        /// Checks for inequality among <see cref="TabGuid"/> instances.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        ///   <c>true</c> if the specified <paramref name="left"/> is not equal to the <paramref name="right"/>; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator !=(TabGuid left, TabGuid right)
        {
            return !Equals(left, right);
        }
    
        /// <summary>
        ///     Checks for equality among <see cref="Guid" /> classes and <see cref="TabGuid" /> classes
        /// </summary>
        /// <param name="left"> The left. </param>
        /// <param name="right"> The right. </param>
        /// <returns>
        ///   <c>True</c>the specified <paramref name="left" /> is equal to the
        ///     <paramref name="right" />; otherwise,
        ///     <c>False</c>.
        /// </returns>
        public static bool operator ==(TabGuid left, Guid right)
        {
            // A Guid is a struct and is never null, so the wrapper built here is never null
            // either. A null left therefore gives false, not an exception.
            return Equals(left, new TabGuid(right));
        }
    
        /// <summary>
        ///     Checks for inequality among <see cref="Guid" /> classes and <see cref="TabGuid" /> classes
        /// </summary>
        /// <param name="left"> The left. </param>
        /// <param name="right"> The right. </param>
        /// <returns>
        ///   <c>True</c>the specified <paramref name="left" /> is not
        ///     equal to the <paramref name="right" />; otherwise,
        ///     <c>False</c>.
        /// </returns>
        public static bool operator !=(TabGuid left, Guid right)
        {
            return !Equals(left, new TabGuid(right));
        }
    
        /// <summary>
        ///     Checks for equality among <see cref="Guid" /> classes and <see cref="TabGuid" /> classes
        /// </summary>
        /// <param name="left"> The left. </param>
        /// <param name="right"> The right. </param>
        /// <returns>
        ///   <c>True</c>the specified <paramref name="left" /> is equal to the
        ///     <paramref name="right" />; otherwise,
        ///     <c>False</c>.
        /// </returns>
        public static bool operator ==(Guid left, TabGuid right)
        {
            // The Guid on the left is wrapped, so this shares the null and value rules of the
            // TabGuid-Guid overload.
            return Equals(new TabGuid(left), right);
        }
    
        /// <summary>
        ///     Checks for inequality among <see cref="Guid" /> classes and <see cref="TabGuid" /> classes
        /// </summary>
        /// <param name="left"> The left. </param>
        /// <param name="right"> The right. </param>
        /// <returns>
        ///   <c>True</c>the specified <paramref name="left" /> is not
        ///     equal to the <paramref name="right" />; otherwise,
        ///     <c>False</c>.
        /// </returns>
        public static bool operator !=(Guid left, TabGuid right)
        {
            return !Equals(new TabGuid(left), right);
        }
    }
}
