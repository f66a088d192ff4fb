// Stands in for PostSharp.Patterns.Model.dll: [Reference], which marks a field or property of an aggregatable object
// as a reference to an object it does not own (076's DTOs put it on their GUIDs). Not woven: a plain marker.
using System;

namespace PostSharp.Patterns.Model
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ReferenceAttribute : Attribute { }
}
