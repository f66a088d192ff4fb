// Stands in for UpgradeHelpers.VB6.Utils.ArraysHelper (UpgradeHelpers.VB6.Utils.dll of the VB6 upgrade tool): arrays
// made the VB6 way. Only the members the parts call; partial so that other parts add theirs in own files.
namespace UpgradeHelpers.VB6.Utils
{
    public static partial class ArraysHelper
    {
        /// <summary>
        /// An array of the given length whose elements hold VB6's initial value: an empty string for strings,
        /// the default value otherwise.
        /// </summary>
        public static T[] InitializeArray<T>(int length)
        {
            var result = new T[length];
            if (typeof(T) == typeof(string))
                for (int i = 0; i < length; i++)
                    result[i] = (T)(object)string.Empty;
            return result;
        }
    }
}
