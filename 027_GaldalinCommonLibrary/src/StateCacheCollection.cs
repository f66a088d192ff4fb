using System;
using System.Collections.Specialized;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary
{
	// ------------------------------------------------------------------------
	/// <summary>
	/// A collection of state caches.
	/// </summary>
	// ------------------------------------------------------------------------
	internal class StateCacheCollection 
	{
		public string CollectionName = string.Empty;

		// --------------------------------------------------------------------
		/// <summary>
		/// Cache key -> StateCache mapping.
		/// </summary>
		// --------------------------------------------------------------------
		private OrderedDictionary _cacheDictionary;
		private OrderedDictionary CacheDictionary
		{	
			get
			{ 
				if (_cacheDictionary == null)
				{
					_cacheDictionary = new OrderedDictionary();
				}

				return _cacheDictionary;
			}
			set
			{
				_cacheDictionary = value;
			}
		}
	
		// --------------------------------------------------------------------
		/// <summary>
		/// Add a [strKey, strValue] string pair into a <see cref="StateCache"/> specified by cacheId, 
		/// cacheId is a string like BinderGuid.{DocGuid1}, BinderGuid.{DocGuid2}, BinderGuid.{DocGuid3}...
		/// </summary>
		/// <param name="cacheId">
		/// The id of <see cref="StateCache"/> to set the value, if cacheID is string.Empty, then sets the
		/// value to a default StateCache.
		/// </param>
		/// <param name="strKey">
		/// String key of the [key, value] pair, if strKey is string.Empty, then we set strValue as the whole state cache.
		/// </param>
		/// <param name="strValue">
		/// The value of the [key, value] string pair.
		/// </param>
		/// <returns>
		/// True if the state string was succefully set, otherwise false.
		/// </returns>
		// --------------------------------------------------------------------
		public bool SetString(string cacheId, string strKey, string strValue)
		{
			try
			{
				// Every cache is stored under "<CollectionName>.<cacheId>", so the same cacheId in
				// the Doc and Binder collections never collides. For example, CollectionName "Doc"
				// with cacheId "{A}{B}" gives "Doc.{A}{B}", which GetStateCache lowercases to
				// "doc.{a}{b}".
				StateCache stateCache = GetStateCache( String.Format( "{0}.{1}", this.CollectionName, cacheId ), true );
				// GetStateCache returns null only if it caught an exception, and in that case the
				// method reports false.
				if (stateCache != null)
				{
					return stateCache.SetString(strKey, strValue);
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
			return false;
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// Get the state string for a specific string key from a <see cref="StateCache"/> specified by cacheId,
		/// cacheId is a string like BinderGuid.{DocGuid1}, BinderGuid.{DocGuid2}, BinderGuid.{DocGuid3}...
		/// </summary>
		/// <param name="cacheId">
		/// The id of <see cref="StateCache"/> to get the value, if cacheID is string.Empty, then gets the
		/// value from a default StateCache.
		/// </param>
		/// <param name="strKey">
		/// String key of the [key, value] string pair, if strKey is string.Empty, then we return the whole state cache as string.
		/// </param>
		/// <returns>
		/// The state string.
		/// </returns>
		// --------------------------------------------------------------------
		public string GetString(string cacheId, string strKey)
		{
			string strValue = String.Empty;
			try
			{
				strValue = "";
				// The lookup passes false, so reading a key that was never set does not create an
				// empty cache as a side effect.
				StateCache stateCache = GetStateCache( String.Format( "{0}.{1}", this.CollectionName, cacheId ), false );
				if (stateCache != null)
				{
					// If no cache exists for this id, strValue stays "" and the caller cannot tell
					// a missing cache from an empty value.
					strValue = stateCache.GetString(strKey);
				}
				return strValue;
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				return strValue;
			}
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// Discard a specific [sttringKey, string value] string pair from a <see cref="StateCache"/> specified by cacheId,
		/// cacheId is a string like BinderGuid.{DocGuid1}, BinderGuid.{DocGuid2}, BinderGuid.{DocGuid3}...
		/// </summary>
		/// <param name="cacheId">
		/// The id of <see cref="StateCache"/> to get the value, if cacheID is string.Empty, then gets the
		/// value from a default StateCache.
		/// </param>
		/// <param name="strKey">
		/// String key of the [key, value] string pair, if strKey is string.Empty, then we discard the state cache.
		/// </param>
		// --------------------------------------------------------------------
		public void Discard(string cacheId, string strKey)
		{
			try
			{
				// Only an exact "" removes the whole cache. A null strKey goes to the per-key
				// branch instead.
				if (strKey == "") 
				{
					// This key must be built and lowercased exactly as GetStateCache builds it, or
					// the Remove silently misses. OrderedDictionary.Remove does nothing when the
					// key is absent.
					CacheDictionary.Remove(String.Format( "{0}.{1}", this.CollectionName, cacheId ).ToLower());
				}
				else
				{
					// Passing false means discarding a key never creates the cache it would be
					// removed from.
					StateCache stateCache = GetStateCache( String.Format( "{0}.{1}", this.CollectionName, cacheId ), false );
				
					if (stateCache != null)
					{
						stateCache.Discard(strKey);
					}
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// Get <see cref="StateCache"/> specified by cacheId, if there is no such <see cref="StateCache"/> and 
		/// bCreateIfNotExist is true, we'll create one.
		/// </summary>
		/// <param name="cacheId">
		/// The id of <see cref="StateCache"/> to get the <see cref="StateCache"/>.
		/// </param>
		/// <param name="bCreateIfNotExist">
		/// True if we should create a new one when we cann't find the <see cref="StateCache"/>, otherwise false.
		/// </param>
		/// <returns>
		/// The state cache to get.
		/// </returns>
		// --------------------------------------------------------------------
		private StateCache GetStateCache(string cacheId, bool bCreateIfNotExist)
		{
			// Returns null when the cache is absent and bCreateIfNotExist is false, or when an
			// exception was caught.
			StateCache stateCache = null;
			try
			{
				// With a string key, the OrderedDictionary indexer returns null for an absent key,
				// so a miss falls through to the creation branch. The Count check only skips the
				// lookup on an empty dictionary.
				if (this.CacheDictionary != null && CacheDictionary.Count > 0)
				{
					// Keys are lowercased on both lookup and insert, so matching ignores case.
					// "Doc.{A}" and "doc.{a}" address one cache.
					stateCache = (StateCache)(CacheDictionary[cacheId.ToLower()]);
				}

				if (stateCache == null)
				{
					if (bCreateIfNotExist)
					{
						StateCache stateCacheNew = new StateCache();
						// CacheId keeps the caller's original casing, while the dictionary key is
						// the lowercased form.
						stateCacheNew.CacheId = cacheId;

						if (this.CacheDictionary != null)
						{
							// Add throws on a duplicate key. This is reached only after the lookup
							// found nothing, so it is not expected to throw.
							this.CacheDictionary.Add(cacheId.ToLower(), stateCacheNew);
						}

						stateCache = stateCacheNew;
					}
				}

				return stateCache;
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
			return stateCache;
		}

	}
}
