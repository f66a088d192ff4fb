namespace Galdalin.CommonLibrary.Extensions
{
    public static class NullableWithDefaultExtensions
    {
        /// <summary>
        /// Provides an mean to get a value for Nullable type with of a Null by a default value supplied.
        /// </summary>
        /// <param name="s">An instance of a Nullable type</param>
        /// <param name="default">A default valuer in case of Null for the Value</param>
        /// <returns>The main value or the default value in case of Null</returns>
        public static short ValueOrDefaultWith(this short? s, short @default)
        {
            short result;
            try
            {
                // Only null takes the default; a stored zero is returned as is.
                result = s.GetValueOrDefault(@default);
            }
            catch
            {
                throw;
            }
            return result;
        }

        public static int ValueOrDefaultWith(this int? i, int @default)
        {
            int result;
            try
            {
                // Only null takes the default; a stored zero is returned as is.
                result = i.GetValueOrDefault(@default);
            }
            catch
            {
                throw;
            }
            return result;
        }

        public static string ValueOrDefaultWith(this string s, string @default)
        {
            string result;
            try
            {
                // Unlike the nullable overloads, empty and whitespace-only strings also fall back
                // to the default.
                result = !string.IsNullOrWhiteSpace(s) ? s : @default;
            }
            catch
            {
                throw;
            }
            return result;
        }
    }
}
