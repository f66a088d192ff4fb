/*
 * Converts a value to another enum type by parsing its ToString name, falling back to a
 * caller-given default.
 */
using System;

using Galdalin.CommonLibrary.Tracing;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.CommonLibrary
{
    [Log]
    public static class EnumConverter
    {
        public static TOut ConvertEnumSafely<TOut, TIn>(TIn inValue, TOut outDefault)
        {
            try
            {
                // A null inValue, an unmatched name or a non-enum TOut all end in the catch and
                // yield outDefault.
                return (TOut)Enum.Parse(typeof(TOut), inValue.ToString());
            }
            catch (Exception x)
            {
                x.WriteException();
            }
            return outDefault;
        }


    }
}
