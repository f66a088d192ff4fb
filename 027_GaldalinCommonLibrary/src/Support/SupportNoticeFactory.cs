/*
 * Builds SupportNotice objects either from a flat string dictionary or by combining two existing
 * notices. Combining copies summary, details and support code straight from one notice. It then
 * passes each of eight optional text fields to a Merger delegate as a getter/setter pair, so one
 * method decides the rule for every field. MergeFromNonNull is the rule used by the keyed Merge
 * overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.CommonLibrary.Support
{
    public class SupportNoticeFactory
    {
        /// <summary>
        /// Per-field combining strategy that receives both sources, the target, and lambdas that
        /// read and write one string property.
        /// </summary>
        public delegate void Merger(ISupportNotice source1, ISupportNotice source2, SupportNotice target, Func<ISupportNotice, string> getter, Action<SupportNotice, string> setter);
        public delegate void Copier(ISupportNotice source, SupportNotice target, Func<ISupportNotice, string> getter, Action<SupportNotice, string> setter);

        /// <summary>
        /// Only fills a target field that is still null, so values already set are kept. It takes
        /// the first source's value and falls back to the second; either source may be null.
        /// Example: mergeFrom.ReadMoreUrl is null and mergeWith.ReadMoreUrl is "a", so the target
        /// gets "a".
        /// </summary>
        public static void MergeFromNonNull(ISupportNotice mergeFrom, ISupportNotice mergeWith, SupportNotice target, Func<ISupportNotice, string> getter, Action<SupportNotice, string> setter)
        {
            if (getter(target) == null)
            {
                var s1 = mergeFrom != null ? getter(mergeFrom) : null;
                var s2 = mergeWith != null ? getter(mergeWith) : null;
                setter(target, s1 ?? s2);
            }
        }

        /// <summary>
        /// mergeFrom is the third parameter but is passed first below, so its values win over
        /// mergeWith. mergeFrom must be non-null, because its Summary, Details and SupportCode are
        /// read directly and never fall back to mergeWith.
        /// </summary>
        public static SupportNotice Merge(string key, ISupportNotice mergeWith, ISupportNotice mergeFrom)
        {
            var supportNotice = new SupportNotice(key)
            {
                Summary = mergeFrom.Summary,
                Details = mergeFrom.Details,
                SupportCode = mergeFrom.SupportCode,
            };
            Merge(mergeFrom, mergeWith, supportNotice, MergeFromNonNull);
            return supportNotice;
        }

        /// <summary>
        /// Runs the merger once per optional field, and only for the eight fields listed here.
        /// </summary>
        public static void Merge(ISupportNotice mergeFrom, ISupportNotice mergeWith, SupportNotice target, Merger merger)
        {
            merger(mergeFrom, mergeWith, target, c => c.ContactUsDetails, (c, v) => c.ContactUsDetails = v);
            merger(mergeFrom, mergeWith, target, c => c.ContactUsPrompt, (c, v) => c.ContactUsPrompt = v);
            merger(mergeFrom, mergeWith, target, c => c.ContactUsUrl, (c, v) => c.ContactUsUrl = v);
            merger(mergeFrom, mergeWith, target, c => c.ReadMorePrompt, (c, v) => c.ReadMorePrompt = v);
            merger(mergeFrom, mergeWith, target, c => c.ReadMoreUrl, (c, v) => c.ReadMoreUrl = v);
            merger(mergeFrom, mergeWith, target, c => c.SubmitButtonText, (c, v) => c.SubmitButtonText = v);
            merger(mergeFrom, mergeWith, target, c => c.SubmitButtonToolTip, (c, v) => c.SubmitButtonToolTip = v);
            merger(mergeFrom, mergeWith, target, c => c.SupportCodePrefix, (c, v) => c.SupportCodePrefix = v);
        }

        public static SupportNotice CreateFromDictionary(string key, Dictionary<string, string> stringDictionary)
        {
            return new SupportNotice(key)
                       {
                           ReadMorePrompt = GetValue(stringDictionary, "readMorePrompt"),
                           ReadMoreUrl = GetValue(stringDictionary, "readMoreUrl"),
                           SubmitButtonText = GetValue(stringDictionary, "submitButtonText"),
                           SubmitButtonToolTip = GetValue(stringDictionary, "submitButtonToolTip"),
                           SupportCodePrefix = GetValue(stringDictionary, "supportCodePrefix"),
                       };
        }

        /// <summary>
        /// Matches with case-sensitive Equals and returns null when the key is absent, so a missing
        /// entry leaves the property null.
        /// </summary>
        private static string GetValue(Dictionary<string, string> dictionary, string key)
        {
            return dictionary.Where(p => p.Key.Equals(key)).Select(p => p.Value).FirstOrDefault();
        }

    }
}
