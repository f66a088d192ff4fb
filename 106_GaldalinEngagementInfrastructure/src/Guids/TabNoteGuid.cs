namespace Galdalin.Engagement.Infrastructure.Guids
{
    using System;

    /// <summary>
    /// The tabNote table Guid to simplify code.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    public class TabNoteGuid : Galdalin.CommonLibrary.Infrastructure.EntityGuid, System.IEquatable<TabNoteGuid>
    {
        /// <summary>
        /// Converts the string representation of a GUID to GUID.
        /// </summary>
        /// <param name="guidAsString">A string that contains a GUID.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public TabNoteGuid(string guidAsString)
            : base(guidAsString)
        {
        }
    
        /// <summary>
        /// Initializes this instance from a specified 128-bit value.
        /// </summary>
        /// <param name="guidAsGuid">A 128-bit value.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public TabNoteGuid(Guid guidAsGuid)
            : base(guidAsGuid)
        {
        }
    
        /// <summary>
        /// Indicates whether the current GUID is equal to another GUID.
        /// </summary>
        /// <param name="other">A GUID to compare with this GUID.</param>
        /// <returns>true if the GUIDs are equal; otherwise, false</returns>
        public bool Equals(TabNoteGuid other)
        {
            // The reference check through object is needed because == is overloaded on this type;
            // using it here would recurse without end. A null other is never equal.
            return null!=(object)other?Guid==other.Guid
                   :false;
        }
    
        /// <summary>
        /// Defines an implicit conversion of a string to a <see cref="TabNoteGuid"/>, to simplify code by using this table's Guid type.
        /// </summary>
        /// <param name="guidAsString">A string that contains a GUID.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator TabNoteGuid(string guidAsString)
        {
            // The string is parsed by the base constructor, so invalid text fails during an
            // implicit conversion that the caller may not notice.
            return new TabNoteGuid(guidAsString);
        }
    
        /// <summary>
        /// Defines an implicit conversion of a <see cref="Guid"/> to a <see cref="TabNoteGuid"/>, to simplify code by using this table's Guid type.
        /// </summary>
        /// <param name="guidAsGuid">A Guid.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public static implicit operator TabNoteGuid(Guid guidAsGuid)
        {
            return new TabNoteGuid(guidAsGuid);
        }
    
        /// <summary>
        /// Equality comparison for boxed objects.
        /// </summary>
        /// <param name="obj">The object to be compared to this instance </param>
        /// <returns>True if the other object is a <see cref="Guid"/> or a <see cref="TabNoteGuid"/> and represents the same GUID; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            if(null==(object)obj)
                return false;
    
            // Only this direction treats a boxed Guid as equal; Guid.Equals given a TabNoteGuid
            // returns false, so the relation is not symmetric.
            if(obj is  Guid)
                return Guid==(Guid)obj;
    
            // Objects of other types, even sibling EntityGuid types with the same value, turn into
            // null here and compare unequal.
            var right = obj as TabNoteGuid;
            return Equals(right);
        }
    
        /// <summary>
        /// Generate hash code with entity type full name to avoid cross resource type related entities, such as Category={Cid=xxx},Product={Pid=xxx} has the same hash code and could not be used as dictionary key.
        /// </summary>
        /// <returns>Composited hash code.</returns>
        public override int GetHashCode()
        {
            // The type-name hash XORed in keeps a TabNoteGuid's hash apart from a TabGuid or
            // TeamGuid with the same value. It also differs from the plain Guid's hash, although
            // Equals(object) reports the two as equal, so they do not meet as keys in one
            // dictionary.
            return typeof(TabNoteGuid).FullName.GetHashCode()
                   ^Guid.GetHashCode();
        }
    
        /// <summary>
        /// Checks for equality among <see cref="TabNoteGuid"/> instances.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        ///   <c>true</c> if the specified <paramref name="left"/> is equal to the <paramref name="right"/>; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator ==(TabNoteGuid left, TabNoteGuid right)
        {
            // Static object.Equals treats two nulls as equal and one null as unequal; otherwise it
            // calls the virtual Equals(object) override below.
            return Equals(left, right);
        }
    
        /// <summary>
        /// Checks for inequality among <see cref="TabNoteGuid"/> instances.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        ///   <c>true</c> if the specified <paramref name="left"/> is not equal to the <paramref name="right"/>; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator !=(TabNoteGuid left, TabNoteGuid right)
        {
            return !Equals(left, right);
        }
    
        /// <summary>
        ///     Checks for equality among <see cref="Guid" /> classes and <see cref="TabNoteGuid" /> classes
        /// </summary>
        /// <param name="left"> The left. </param>
        /// <param name="right"> The right. </param>
        /// <returns>
        ///   <c>True</c>the specified <paramref name="left" /> is equal to the
        ///     <paramref name="right" />; otherwise,
        ///     <c>False</c>.
        /// </returns>
        public static bool operator ==(TabNoteGuid left, Guid right)
        {
            // A Guid struct is never null, so the new wrapper is non-null; a null left yields
            // false rather than throwing.
            return Equals(left, new TabNoteGuid(right));
        }
    
        /// <summary>
        ///     Checks for inequality among <see cref="Guid" /> classes and <see cref="TabNoteGuid" /> classes
        /// </summary>
        /// <param name="left"> The left. </param>
        /// <param name="right"> The right. </param>
        /// <returns>
        ///   <c>True</c>the specified <paramref name="left" /> is not
        ///     equal to the <paramref name="right" />; otherwise,
        ///     <c>False</c>.
        /// </returns>
        public static bool operator !=(TabNoteGuid left, Guid right)
        {
            return !Equals(left, new TabNoteGuid(right));
        }
    
        /// <summary>
        ///     Checks for equality among <see cref="Guid" /> classes and <see cref="TabNoteGuid" /> classes
        /// </summary>
        /// <param name="left"> The left. </param>
        /// <param name="right"> The right. </param>
        /// <returns>
        ///   <c>True</c>the specified <paramref name="left" /> is equal to the
        ///     <paramref name="right" />; otherwise,
        ///     <c>False</c>.
        /// </returns>
        public static bool operator ==(Guid left, TabNoteGuid right)
        {
            // The left Guid is wrapped before comparing, so the result follows the same rules as
            // the reversed overload.
            return Equals(new TabNoteGuid(left), right);
        }
    
        /// <summary>
        ///     Checks for inequality among <see cref="Guid" /> classes and <see cref="TabNoteGuid" /> classes
        /// </summary>
        /// <param name="left"> The left. </param>
        /// <param name="right"> The right. </param>
        /// <returns>
        ///   <c>True</c>the specified <paramref name="left" /> is not
        ///     equal to the <paramref name="right" />; otherwise,
        ///     <c>False</c>.
        /// </returns>
        public static bool operator !=(Guid left, TabNoteGuid right)
        {
            return !Equals(new TabNoteGuid(left), right);
        }
    }
}
