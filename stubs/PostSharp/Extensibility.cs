// Stands in for PostSharp.dll (PostSharp.Extensibility): multicasting of aspect attributes by the weaver.
// Here the properties only hold their values.
using System;

namespace PostSharp.Extensibility
{
    [Flags]
    public enum MulticastTargets
    {
        Default = 0,
        Class = 1,
        Struct = 2,
        Enum = 4,
        Delegate = 8,
        Interface = 16,
        AnyType = Class | Struct | Enum | Delegate | Interface,
        Field = 32,
        Method = 64,
        InstanceConstructor = 128,
        StaticConstructor = 256,
        Property = 512,
        Event = 1024,
        AnyMember = Field | Method | InstanceConstructor | StaticConstructor | Property | Event,
        Assembly = 2048,
        Parameter = 4096,
        ReturnValue = 8192,
        All = AnyType | AnyMember | Assembly | Parameter | ReturnValue
    }

    public enum MulticastInheritance
    {
        None,
        Strict,
        Multicast
    }

    [Flags]
    public enum MulticastAttributes
    {
        Default = 0,
        Private = 2,
        Protected = 4,
        Internal = 8,
        Public = 32,
        AnyVisibility = 62,
        Static = 64,
        Instance = 128,
        AnyScope = 192,
        All = -1,
        AnySuitable = All
    }

    /// <summary>Attribute the weaver copies onto the members it targets.</summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public abstract class MulticastAttribute : Attribute
    {
        public bool AttributeExclude { get; set; }
        public int AttributePriority { get; set; }
        public bool AttributeReplace { get; set; }
        public MulticastTargets AttributeTargetElements { get; set; }
        public string AttributeTargetTypes { get; set; }
        public string AttributeTargetMembers { get; set; }
        public MulticastAttributes AttributeTargetMemberAttributes { get; set; }
        public MulticastAttributes AttributeTargetTypeAttributes { get; set; }
        public MulticastInheritance AttributeInheritance { get; set; }
    }

    /// <summary>Says which elements a multicast attribute may target.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class MulticastAttributeUsageAttribute : Attribute
    {
        public MulticastAttributeUsageAttribute() { }
        public MulticastAttributeUsageAttribute(MulticastTargets validOn) { ValidOn = validOn; }

        public MulticastTargets ValidOn { get; set; }
        public bool AllowMultiple { get; set; }
        public bool AllowExternalAssemblies { get; set; }
        public MulticastInheritance Inheritance { get; set; }
        public bool PersistMetaData { get; set; }
        public MulticastAttributes TargetMemberAttributes { get; set; }
        public MulticastAttributes TargetTypeAttributes { get; set; }
    }
}
