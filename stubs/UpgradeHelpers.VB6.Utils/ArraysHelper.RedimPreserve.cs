// Stands in for UpgradeHelpers.VB6.Utils.ArraysHelper.RedimPreserve (UpgradeHelpers.VB6.Utils.dll of the VB6 upgrade
// tool): VB6's ReDim Preserve of a one-dimensional array, a new array of the given length holding the old elements
// that fit.
using System;

namespace UpgradeHelpers.VB6.Utils
{
    public static partial class ArraysHelper
    {
        public static T RedimPreserve<T>(T array, int[] lengths)
        {
            Type elementType = typeof(T).GetElementType();
            Array result = Array.CreateInstance(elementType, lengths[0]);
            Array source = array as Array;
            if (source != null)
                Array.Copy(source, result, Math.Min(source.Length, lengths[0]));
            return (T)(object)result;
        }
    }
}
