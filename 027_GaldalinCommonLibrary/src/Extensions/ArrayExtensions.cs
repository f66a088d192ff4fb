/*
 * Reads an element of a string array without throwing, returning an empty string when the array is
 * null or too short.
 */
namespace Galdalin.CommonLibrary.Extensions
{
    public static class ArrayExtensions
    {
        public static string GetElementSafely(this string[] array, uint index)
        {
            string result;
            try
            {
                // Example: Length 3 and index 3 give an empty string.
                if (array == null || array.Length <= index)
                {
                    result = string.Empty;
                    return result;
                }

                result = array[index];
            }
            catch
            {
                throw;
            }
            return result;
        }
    }
}
