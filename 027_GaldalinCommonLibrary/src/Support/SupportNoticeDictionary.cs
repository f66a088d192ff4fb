using System.Collections.Generic;
namespace Galdalin.CommonLibrary.Support
{
    /// <summary>
    /// Helper class for managing dictionaries of support notices.
    /// </summary>
    public class SupportNoticeDictionary : Dictionary<string, ISupportNotice>
    {
        /// <summary>
        /// Instantiate from an <see cref="IEnumerable{T}"/> collection of <see cref="ISupportNotice"/>.
        /// </summary>
        /// <param name="notices">An enumerable collection of <see cref="ISupportNotice"/>.</param>
        public SupportNoticeDictionary(IEnumerable<ISupportNotice> notices)
        {
            // Duplicate keys in the input are skipped, so the first notice with a given key wins
            // and later ones are dropped without error.
            AddRange(notices);
        }
        /// <summary>
        /// Adds the specified notice to the dictionary.
        /// </summary>
        /// <param name="notice">The notice to add.</param>
        public void Add(ISupportNotice notice)
        {
            // Unlike the base Add, a notice whose key is already present is ignored instead of
            // throwing; the existing entry is kept.
            if (!ContainsKey(notice.Key))
            {
                Add(notice.Key, notice);
            }
        }
        /// <summary>
        /// Adds the specified enumerable collection of support notices to the dictionary.
        /// </summary>
        /// <param name="notices">An enumerable collection of <see cref="ISupportNotice"/>.</param>
        public void AddRange(IEnumerable<ISupportNotice> notices)
        {
            foreach (var notice in notices)
            {
                if (!ContainsKey(notice.Key))
                {
                    Add(notice.Key, notice);
                }
            }
        }
    }
}
