/*
 * Holds a radix and an output length for rendering a hash, both set once by the constructor and
 * exposed through read-only properties.
 */
namespace Galdalin.CommonLibrary.Hash
{
    /// <summary>
    /// Specification of hashing renderer, somehow make similar to a
    /// string formatter.
    /// </summary>
    public class HashRendererSpec
    {
        /// <summary>
        /// Backing field of Base.
        /// </summary>
        private HashRenderer.Base wb;
        /// <summary>
        /// Backing field of Length.
        /// </summary>
        private int wc;

        /// <summary>
        /// Neither value is checked here; HashString.Format throws for lengths below 1, and
        /// HashRenderer.RenderToBase throws for undefined Base values.
        /// </summary>
        public HashRendererSpec(HashRenderer.Base @base, int length)
        {
            try
            {
                Base = @base;
                Length = length;
            }
            catch
            {
                throw;
            }
        }

        public HashRenderer.Base Base
        {
            get
            {
                HashRenderer.Base result;
                try
                {
                    result = wb;
                }
                catch
                {
                    throw;
                }
                return result;
            }
            private set
            {
                try
                {
                    wb = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Width in characters; HashString.Format zero-pads shorter renders to it and keeps only
        /// the rightmost characters of longer ones.
        /// </summary>
        public int Length
        {
            get
            {
                int result;
                try
                {
                    result = wc;
                }
                catch
                {
                    throw;
                }
                return result;
            }
            private set
            {
                try
                {
                    wc = value;
                }
                catch
                {
                    throw;
                }
            }
        }
    }
}
