using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary
{
	// ------------------------------------------------------------------------
	/// <summary>
	/// Sealed singleton class that manages the state cache.
	/// </summary>
	// ------------------------------------------------------------------------
	public sealed class StateCacheMgr
	{
		// --------------------------------------------------------------------
		/// <summary>
		/// The instance of the StateCacheMgr object.
		/// </summary>
		// --------------------------------------------------------------------
		public readonly static StateCacheMgr Instance = new StateCacheMgr();

		// --------------------------------------------------------------------
		/// <summary>
		/// State cache from app level.
		/// </summary>
		// --------------------------------------------------------------------
		private StateCache _appStateCache;
		/// <summary>
		/// This getter and the three collection getters below recreate their object on first access
		/// after being set to null. Assigning null therefore acts as a reset rather than leaving a
		/// null reference.
		/// </summary>
		private StateCache AppStateCache
		{
			get
			{
				if (_appStateCache == null)
				{
					_appStateCache = new StateCache();
				}
				return _appStateCache;
			}
			set {_appStateCache = value;}
		}
		/// <summary>
		/// State cache from doc.
		/// </summary>
		// --------------------------------------------------------------------
		private StateCacheCollection _docStateCaches;

		private StateCacheCollection DocStateCaches
		{
			get
			{
				if (_docStateCaches == null)
				{
					_docStateCaches = new StateCacheCollection();
				}
				return _docStateCaches;
			}
			set {_docStateCaches = value;}
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// State cache from Binder.
		/// </summary>
		// --------------------------------------------------------------------
		private StateCacheCollection _binderStateCaches;

		private StateCacheCollection BinderStateCaches
		{
			get
			{
				if (_binderStateCaches == null)
				{
					_binderStateCaches = new StateCacheCollection();
				}
				return _binderStateCaches;
			}
			set {_binderStateCaches = value;}
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// State cache from user.
		/// </summary>
		// --------------------------------------------------------------------
		private StateCacheCollection _userStateCaches;

		private StateCacheCollection UserStateCaches
		{
			get
			{
				if (_userStateCaches == null)
				{
					_userStateCaches = new StateCacheCollection();
				}
				return _userStateCaches;
			}
			set {_userStateCaches = value;}
		}
		// --------------------------------------------------------------------
		/// <summary>
		/// Private constructor of StateCacheMgr, you can get the instance of the StateCacheMgr class
		/// through public static field StateCacheMgr.Instance.
		/// </summary>
		// --------------------------------------------------------------------
		private StateCacheMgr()
		{
			// Instance is built during type initialization. Exceptions are logged and swallowed
			// here so that a failure does not surface as a TypeInitializationException on every
			// later access to Instance.
			try
			{
				this.Initialize();
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}

		private void Initialize()
		{
			try
			{
				// Discard nulls the fields first, so each getter below creates a fresh object
				// before its name is assigned.
				this.Discard();

				AppStateCache.CacheId	   = "App";
				// These names become the key prefixes inside each collection, for example "doc.",
				// "binder." and "user.". Every reset path must assign the same name again, or keys
				// written before and after the reset will not match.
				DocStateCaches.CollectionName   = "Doc";
				BinderStateCaches.CollectionName   = "Binder";
				UserStateCaches.CollectionName   = "User";
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}

		private void Discard()
		{
			try
			{
				this.AppStateCache		= null;
				this.DocStateCaches	= null;
				this.BinderStateCaches	= null;
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// Set application level state.
		/// </summary>
		/// <param name="strKey">The application level state key string.</param>
		/// <param name="strValue">The application level state value string.</param>
		/// <returns>
		/// True if it's successfully set, otherwise false.
		/// </returns>
		// --------------------------------------------------------------------
		public bool SetAppState(string strKey, string strValue)
		{
			// Both the key and the value are written to the trace, not just the key.
			GaldalinTrace.WriteFunctionCall(String.Format("{0},{1}", strKey, strValue), 0);

			try
			{
				return AppStateCache.SetString(strKey, strValue);
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
			return false;
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// Get application level string state.
		/// </summary>
		/// <param name="strKey">The application level state key string.</param>
		/// <returns>
		/// The application level state value.
		/// </returns>
		// --------------------------------------------------------------------
		public string GetAppState(string strKey)
		{
			try
			{
				return AppStateCache.GetString(strKey);
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
			return String.Empty;
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// Discard application level state.
		/// </summary>
		/// <param name="strKey">The application level state key string, if strKey is string.Empty, we discard all application level 
		///		states.</param>
		// --------------------------------------------------------------------
		public void DiscardAppState(string strKey)
		{
			try
			{
				// Only an exact "" clears every application state. Setting the field to null and
				// then assigning a new instance leaves a fresh cache, and its CacheId is restored
				// to "App".
				if (strKey == "")
				{
					AppStateCache			= null;
					AppStateCache			= new StateCache();
					AppStateCache.CacheId	= "App";
				}
				else
				{
					AppStateCache.Discard(strKey);
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// Set docuement level state.
		/// </summary>
		/// <param name="binderGuid">The binder of the document.</param>
		/// <param name="docGuid">The doc id of the document.</param>
		/// <param name="strKey">The document level state key string.</param>
		/// <param name="strValue">The document level state value string.</param>
		/// <returns>
		/// True if it's successfully set, otherwise false.
		/// </returns>
		// --------------------------------------------------------------------
		public bool SetDocState(string binderGuid, string docGuid, string strKey, string strValue)
		{
			try
			{
				// The binder and document ids are joined with no separator. For example, "{B}" and
				// "{D}" become the cacheId "{B}{D}", stored as "doc.{b}{d}". GetDocState and
				// DiscardDocState must join them the same way.
				return DocStateCaches.SetString(binderGuid + docGuid, strKey, strValue);
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
			return false;
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// Get document level state string.
		/// </summary>
		/// <param name="binderGuid">The binder of the document.</param>
		/// <param name="docGuid">The doc id of the document.</param>
		/// <param name="strKey">The document level state key string.</param>
		/// <returns>
		/// The document level state value.
		/// </returns>
		// --------------------------------------------------------------------
		public string GetDocState(string binderGuid, string docGuid, string strKey)
		{
			try
			{
				return DocStateCaches.GetString(binderGuid + docGuid, strKey);
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
			return String.Empty;
		}
		// --------------------------------------------------------------------
		/// <summary>
		/// Discard document level state.
		/// </summary>
		/// <param name="binderGuid">The binder of the document, if binderGuid is string.Empty, we discard all document level
		///		states.</param>
		/// <param name="docGuid">The doc id of the document.</param>
		/// <param name="strKey">The document level state key string, if strKey is string.Empty, we discard all document level 
		///		states at the specified document.</param>
		// --------------------------------------------------------------------
		public void DiscardDocState(string binderGuid, string docGuid, string strKey)
		{
			try
			{
				// An empty binderGuid wipes every document state, and docGuid and strKey are
				// ignored. The replacement collection must get "Doc" again because a new
				// collection starts with an empty CollectionName.
				if (binderGuid == "")
				{
					DocStateCaches			 = null;
					DocStateCaches			 = new StateCacheCollection();
					DocStateCaches.CollectionName = "Doc";
				}
				else
				{
					// If strKey is "", this removes every state for that one document. Otherwise
					// it removes only the one key.
					DocStateCaches.Discard(binderGuid + docGuid, strKey);
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// Set binder level state.
		/// </summary>
		/// <param name="binderGuid">The guid of the binder.</param>
		/// <param name="strKey">The binder level state key string.</param>
		/// <param name="strValue">The binder level state value string.</param>
		/// <returns>
		/// True if it's successfully set, otherwise false.
		/// </returns>
		// --------------------------------------------------------------------
		public bool SetBinderState(string binderGuid, string strKey, string strValue)
		{
			try
			{
				// Binder caches are keyed by binderGuid alone, stored as "binder.<guid>" in
				// lowercase. This is unrelated to the binder part of document keys.
				return BinderStateCaches.SetString(binderGuid, strKey, strValue);
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
			return false;
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// Get binder level state string.
		/// </summary>
		/// <param name="binderGuid">The guid of the binder.</param>
		/// <param name="strKey">The binder level state key string.</param>
		/// <returns>
		/// The binder level state value.
		/// </returns>
		// --------------------------------------------------------------------
		public string GetBinderState(string binderGuid, string strKey)
		{
			try
			{
				return this.BinderStateCaches.GetString(binderGuid, strKey);
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
			return string.Empty;
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// Discard binder level state.
		/// </summary>
		/// <param name="binderGuid">The guid of the binder, if binderGuid is string.Empty, we discard all binder level states.</param>
		/// <param name="strKey">The binder level state key string, if strKey is string.Empty, we discard all binder level states at the
		///		specified binder.</param>
		// --------------------------------------------------------------------
		public void DiscardBinderState(string binderGuid, string strKey)
		{
			try
			{
				// An empty binderGuid replaces the whole binder collection and ignores strKey. The
				// name "Binder" is set again so later keys keep their prefix.
				if (binderGuid == "")
				{
					BinderStateCaches			  = null;
					BinderStateCaches			  = new StateCacheCollection();
					BinderStateCaches.CollectionName = "Binder";
				}
				else
				{
					BinderStateCaches.Discard(binderGuid, strKey);
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// Set user level state.
		/// </summary>
		/// <param name="userGuid">The guid of the user.</param>
		/// <param name="strKey">The user level state key string.</param>
		/// <param name="strValue">The user level state value string.</param>
		/// <returns>
		/// True if it's successfully set, otherwise false.
		/// </returns>
		// --------------------------------------------------------------------
		public bool SetUserState(string userGuid, string strKey, string strValue)
		{
			try
			{
				// User caches are keyed as "user.<guid>" in lowercase, in a collection separate
				// from binder and document state.
				return UserStateCaches.SetString(userGuid, strKey, strValue);
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
			return false;
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// Get user level state string.
		/// </summary>
		/// <param name="userGuid">The guid of the user.</param>
		/// <param name="strKey">The user level state key string.</param>
		/// <returns>
		/// The user level state value.
		/// </returns>
		// --------------------------------------------------------------------
		public string GetUserState(string userGuid, string strKey)
		{
			try
			{
				return this.UserStateCaches.GetString(userGuid, strKey);
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
			return string.Empty;
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// Discard user level state.
		/// </summary>
		/// <param name="userGuid">The guid of the user, if userGuid is string.Empty, we discard all user level states.</param>
		/// <param name="strKey">The user level state key string, if strKey is string.Empty, we discard all user level states at the
		///		specified user.</param>
		// --------------------------------------------------------------------
		public void DiscardUserState(string userGuid, string strKey)
		{
			try
			{
				// An empty userGuid replaces the whole user collection and ignores strKey. The
				// name "User" is set again so later keys keep their prefix.
				if (userGuid == "")
				{
					UserStateCaches			  = null;
					UserStateCaches			  = new StateCacheCollection();
					UserStateCaches.CollectionName = "User";
				}
				else
				{
					UserStateCaches.Discard(userGuid, strKey);
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// Run tests to make sure the caches work.
		/// </summary>
		// --------------------------------------------------------------------
		public void Test()
		{
			// The calls below work directly on the live singleton caches, so running this test
			// alters real application and document state.
			using (new FunctionTimer())
			{
				try
				{
					// App level.
					// Shouldn't encounter exception when we call Discard() before we GetStateCache().
					AppStateCache.CacheId = "AppStateCache";
					// Reading before any set checks that a missing key does not throw.
					AppStateCache.GetString("IsKTInstalled");

					AppStateCache.SetString("IsKTInstalled", true.ToString());
					AppStateCache.GetString("IsKTInstalled");

					AppStateCache.SetString("IsKTInstalled", true.ToString());
					AppStateCache.GetString("IsKTInstalled");

					AppStateCache.SetString("IsKTInstalled", false.ToString());
					AppStateCache.GetString("IsKTInstalled");

					AppStateCache.SetString("IsKTInstalled",true.ToString());
					AppStateCache.GetString("IsKTInstalled");

					// Doc level.
					DocStateCaches.CollectionName = "Doc";

					DocStateCaches.GetString("{2A97D525-D9A6-4020-B851-6D2374B5650A}{D0ACA068-CDAD-4296-96D4-8BDF4A64A4FF}", "IsFrozen");
					DocStateCaches.SetString("{2A97D525-D9A6-4020-B851-6D2374B5650A}{D0ACA068-CDAD-4296-96D4-8BDF4A64A4FF}", "IsFrozen", true.ToString());
					DocStateCaches.GetString("{2A97D525-D9A6-4020-B851-6D2374B5650A}{D0ACA068-CDAD-4296-96D4-8BDF4A64A4FF}", "IsFrozen");
					// A second document in the same binder gets its own cache because its combined
					// cacheId differs.
					DocStateCaches.GetString("{2A97D525-D9A6-4020-B851-6D2374B5650A}{66DC257D-77A9-4986-B49A-463F32D5F229}", "IsFrozen");
					DocStateCaches.SetString("{2A97D525-D9A6-4020-B851-6D2374B5650A}{66DC257D-77A9-4986-B49A-463F32D5F229}", "IsFrozen", true.ToString());
					DocStateCaches.GetString("{2A97D525-D9A6-4020-B851-6D2374B5650A}{66DC257D-77A9-4986-B49A-463F32D5F229}", "IsFrozen");

					DocStateCaches.SetString("{2A97D525-D9A6-4020-B851-6D2374B5650A}{D0ACA068-CDAD-4296-96D4-8BDF4A64A4FF}", "IsFrozen", true.ToString());
					DocStateCaches.GetString("{2A97D525-D9A6-4020-B851-6D2374B5650A}{D0ACA068-CDAD-4296-96D4-8BDF4A64A4FF}", "IsFrozen");

					DocStateCaches.SetString("{2A97D525-D9A6-4020-B851-6D2374B5650A}{D0ACA068-CDAD-4296-96D4-8BDF4A64A4FF}", "IsFrozen", false.ToString());
					DocStateCaches.GetString("{2A97D525-D9A6-4020-B851-6D2374B5650A}{D0ACA068-CDAD-4296-96D4-8BDF4A64A4FF}", "IsFrozen");

					DocStateCaches.SetString("{2A97D525-D9A6-4020-B851-6D2374B5650A}{D0ACA068-CDAD-4296-96D4-8BDF4A64A4FF}", "IsFrozen", true.ToString());
					DocStateCaches.GetString("{2A97D525-D9A6-4020-B851-6D2374B5650A}{D0ACA068-CDAD-4296-96D4-8BDF4A64A4FF}", "IsFrozen");

					DocStateCaches.SetString("{2A97D525-D9A6-4020-B851-6D2374B5650A}{66DC257D-77A9-4986-B49A-463F32D5F229}", "IsFrozen", false.ToString());

					// Discard App level.
					AppStateCache.GetString("IsKTInstalled");
					AppStateCache.Discard("IsKTInstalled");
					AppStateCache.GetString("IsKTInstalled");

					// Discard doc level.
					DocStateCaches.GetString("{2A97D525-D9A6-4020-B851-6D2374B5650A}{D0ACA068-CDAD-4296-96D4-8BDF4A64A4FF}", "IsFrozen");
					// This removes only the "IsFrozen" key. The document's cache itself stays in
					// the collection.
					DocStateCaches.Discard("{2A97D525-D9A6-4020-B851-6D2374B5650A}{D0ACA068-CDAD-4296-96D4-8BDF4A64A4FF}", "IsFrozen");
					DocStateCaches.GetString("{2A97D525-D9A6-4020-B851-6D2374B5650A}{D0ACA068-CDAD-4296-96D4-8BDF4A64A4FF}", "IsFrozen");

					DocStateCaches.SetString("{2A97D525-D9A6-4020-B851-6D2374B5650A}{D0ACA068-CDAD-4296-96D4-8BDF4A64A4FF}", "IsFrozen", true.ToString());

					// Nulling these fields drops everything the test wrote. The lazy getters
					// create new objects on the next access.
					DocStateCaches = null;
					AppStateCache = null;
					DocStateCaches.CollectionName = "Doc";
					AppStateCache.CacheId = "App";
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
				}
			}
		}

	}
}
