using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.CommonLibrary.Support
{
	/// <summary>
	/// Implements a configuration object for information used to identify how to report errors.
	/// </summary>
	public class SupportNoticeConfiguration : ISupportNoticeConfiguration
	{
		#region properties

		/// <summary>
		/// The prompt in the support box that asks the user to save the error code.
		/// From the default "appSettings" file, this is the element whose name is "clipboardCopyPrompt".
		/// </summary>
		public string ClipboardCopyPrompt
		{
			get;
			set;
		}

		/// <summary>
		/// Provides details on how and whom a user will contact to request help with an error.
		/// From the default "appSettings" file, this is the element whose name is "contactUsDetails".
		/// </summary>
		public string ContactUsDetails
		{
			get;
			set;
		}

		/// <summary>
		/// The message shown prompting the user to contact to request help with an error.
		/// From the default "appSettings" file, this is the element whose name is "contactUsPrompt".
		/// </summary>
		public string ContactUsPrompt
		{
			get;
			set;
		}

		/// <summary>
		/// The location of an e-mail address used to contact people that are responsible for the application.
		/// From the default "appSettings" file, this is the element whose name is "contactUsURL".
		/// </summary>
		public string ContactUsUrl
		{
			get;
			set;
		}

		/// <summary>
		/// The message that invites the user to find out more about an error.
		/// From the default "appSettings" file, this is the element whose name is "readMorePrompt".
		/// </summary>
		public string ReadMorePrompt
		{
			get;
			set;
		}

		/// <summary>
		/// The location that provides more information about an error.
		/// From the default "appSettings" file, this is the element whose name is "readMoreURL".
		/// </summary>
		public string ReadMoreUrl
		{
			get;
			set;
		}

		/// <summary>
		/// Text that qualifies a user's error number.
		/// From the default "appSettings" file, this is the element whose name is "supportCodePrefix".
		/// </summary>
		public string SupportCodePrefix
		{
			get;
			set;
		}

		#endregion

		/// <summary>
		/// Gets a value from a string dictionary, case insensitive.  Returns null if no key is found.
		/// </summary>
		/// <param name="dictionary">The dictionary to examine.</param>
		/// <param name="key">The key to find.</param>
		/// <returns></returns>
		public static string GetValue(Dictionary<string, string> dictionary, string key)
		{
			// Matching ignores case, so "contactUsURL" in a settings table matches the
			// "contactUsUrl" key asked for. If several keys differ only by case, the first one in
			// enumeration order wins. A missing key gives null, which later lets Merge fall back
			// to the other set. The whole dictionary is scanned on each call, and a null
			// dictionary throws.
			return dictionary.Where(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase)).Select(p => p.Value).FirstOrDefault();
		}

		/// <summary>
		/// Oversees merging two objects and how missing data is resolved.
		/// </summary>
		/// <param name="mergeFrom">If not null, takes precedence over the merge with object for a given property.</param>
		/// <param name="mergeWith">If not null and there is no merge from value, this is used for whatever data is not overriden.</param>
		/// <param name="target">The destination for the merge process.</param>
		/// <param name="merger">Describes how missing data is resolved.</param>
		public static void Merge(ISupportNoticeConfiguration mergeFrom, ISupportNoticeConfiguration mergeWith,
									SupportNoticeConfiguration target, Merger merger)
		{
			// Every property must have one merger call here. A property added without a line stays
			// null on the merged result, even when both sources set it.
			merger(mergeFrom, mergeWith, target, c => c.ClipboardCopyPrompt, (c, v) => { c.ClipboardCopyPrompt = v; });
			merger(mergeFrom, mergeWith, target, c => c.ContactUsDetails, (c, v) => { c.ContactUsDetails = v; });
			merger(mergeFrom, mergeWith, target, c => c.ContactUsPrompt, (c, v) => { c.ContactUsPrompt = v; });
			merger(mergeFrom, mergeWith, target, c => c.ContactUsUrl, (c, v) => { c.ContactUsUrl = v; });
			merger(mergeFrom, mergeWith, target, c => c.ReadMorePrompt, (c, v) => { c.ReadMorePrompt = v; });
			merger(mergeFrom, mergeWith, target, c => c.ReadMoreUrl, (c, v) => { c.ReadMoreUrl = v; });
			merger(mergeFrom, mergeWith, target, c => c.SupportCodePrefix, (c, v) => { c.SupportCodePrefix = v; });
		}

		/// <summary>
		/// Delegate defines how information is copied.
		/// </summary>
		/// <param name="source">Non-null object and one key source.</param>
		/// <param name="target">Object that receives the copied value.</param>
		/// <param name="getter">Gets a value from an ISupportNoticeConfiguration object.</param>
		/// <param name="setter">Sets a value on the target.</param>
		public delegate void Copier(ISupportNoticeConfiguration source,
			SupportNoticeConfiguration target,
			Func<ISupportNoticeConfiguration, string> getter,
			Action<SupportNoticeConfiguration, string> setter);

		/// <summary>
		/// Delegate defines how information is combined.
		/// </summary>
		/// <param name="source1">May be null.</param>
		/// <param name="source2">May be null.</param>
		/// <param name="target">Object that receives the merged value.</param>
		/// <param name="getter">Gets a value from an ISupportNoticeConfiguration object.</param>
		/// <param name="setter">Sets a value on the target.</param>
		public delegate void Merger(ISupportNoticeConfiguration source1, ISupportNoticeConfiguration source2,
			SupportNoticeConfiguration target,
			Func<ISupportNoticeConfiguration, string> getter,
			Action<SupportNoticeConfiguration, string> setter);

		/// <summary>
		/// Creates a new instance of this class that is populated with configuration data isolated
		/// from other sources, such as the default "appSettings."
		/// </summary>
		/// <param name="stringDictionary">The dictionary with the configuration data of interest.</param>
		/// <returns></returns>
		public static SupportNoticeConfiguration CreateFromDictionary(Dictionary<string, string> stringDictionary)
		{
			// The keys must match the settings names, apart from case. Any key that is absent
			// leaves its property null rather than empty, so Merge can fill it from another set.
			return new SupportNoticeConfiguration
			{
				ClipboardCopyPrompt = GetValue(stringDictionary, "clipboardCopyPrompt"),
				ContactUsDetails = GetValue(stringDictionary, "contactUsDetails"),
				ContactUsPrompt = GetValue(stringDictionary, "contactUsPrompt"),
				ContactUsUrl = GetValue(stringDictionary, "contactUsUrl"),
				ReadMorePrompt = GetValue(stringDictionary, "readMorePrompt"),
				ReadMoreUrl = GetValue(stringDictionary, "readMoreUrl"),
				SupportCodePrefix = GetValue(stringDictionary, "supportCodePrefix")
			};
		}

		/// <summary>
		/// Oversees merging two objects and determines how missing data is resolved.
		/// </summary>
		/// <param name="mergeWith">An ISupportNoticeConfiguration instance that has lower priority than the mergeFrom object.</param>
		/// <param name="mergeFrom">An ISupportNoticeConfiguration instance that will have precedence over mergeWith.</param>
		/// <returns>Returns a new object that contains the combination of the data of two objects.</returns>
		public static SupportNoticeConfiguration Merge(ISupportNoticeConfiguration mergeWith, ISupportNoticeConfiguration mergeFrom)
		{
			// A fresh object is filled, so neither input is changed by the merge.
			var result = new SupportNoticeConfiguration();
			// Argument order flips here: this overload takes (mergeWith, mergeFrom) but the
			// four-argument Merge takes (mergeFrom, mergeWith). Passing them straight through
			// would make the lower-priority set win.
			Merge(mergeFrom, mergeWith, result, MergeFromNonNull);
			return result;
		}

		/// <summary>
		/// Copies a non-null value from one of two objects.  Takes the value from the mergeFrom value and
		/// iff null, uses the mergeWith value.  If both are null, a null will be stored.
		/// </summary>
		/// <param name="mergeFrom">An ISupportNoticeConfiguration instance from which values are initially used, if not null.</param>
		/// <param name="mergeWith">An ISupportNoticeConfiguration instance which is used if the mergeFrom value was null.</param>
		/// <param name="target">An instance that is altered and receives a value attained by using getter then setter.</param>
		/// <param name="getter">Gets a value from an ISupportNoticeConfiguration object.</param>
		/// <param name="setter">Sets a value on the target.</param>
		public static void MergeFromNonNull(ISupportNoticeConfiguration mergeFrom, ISupportNoticeConfiguration mergeWith,
			SupportNoticeConfiguration target, Func<ISupportNoticeConfiguration, string> getter, Action<SupportNoticeConfiguration, string> setter)
		{
			// Either source may be null, so an absent set simply contributes no value. The getter
			// is only called on a non-null object.
			var source1 = mergeFrom != null ? getter(mergeFrom) : null;
			var source2 = mergeWith != null ? getter(mergeWith) : null;

			// Only null falls through to the second source. An empty string from mergeFrom is kept
			// and hides a non-empty mergeWith value; if both are null, null is stored.
			setter(target, source1 ?? source2);
		}
	}
}
