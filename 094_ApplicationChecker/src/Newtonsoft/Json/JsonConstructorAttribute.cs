/*
 * Marker attribute, allowed once per constructor, with no members of its own.
 */
using System;

namespace Newtonsoft.Json
{
    [AttributeUsage(AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class JsonConstructorAttribute : Attribute
    {
    }
}
