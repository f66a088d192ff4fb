/*
 * Stores string values under keys compared case-insensitively, since every key is lowercased
 * before use, keeping insertion order in an OrderedDictionary. The public SetString, GetString and
 * Discard call private workers and log exceptions instead of throwing, returning false or an empty
 * string. An empty value means absent: setting one removes the key, and a missing key reads back
 * as empty.
 */
using System;
using System.Collections.Specialized;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary
{
	internal class StateCache
	{
		/// <summary>
		/// Used only to label trace messages.
		/// </summary>
		public string CacheId							= string.Empty;

		#region Accessors

		private OrderedDictionary StatesDictionary
		{
			// Created on first access, so this getter never returns null.
			get { return _statesDictionary = _statesDictionary ?? new OrderedDictionary(); }
			set { _statesDictionary = value; }
		}
		public bool SetString(string strKey, string strValue)
		{
			bool bRetval;

			try
			{
				bRetval = SetStringValue(strKey, strValue);
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
				bRetval					= false;
			}

			return bRetval;
		}
		public string GetString(string strKey)
		{
			string strRetval;

			try
			{
				strRetval				= GetStringValue(strKey, true);
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);

                strRetval = string.Empty;
            }

			return strRetval;
		}
		public void Discard(string strKey)
		{
			try
			{
				DiscardItem(strKey, true);
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
			}
		}
		#endregion
		#region Private methods

		private void DiscardItem(string strKey, bool bTrace)
		{
			try
			{
				// Removing a key that is not present changes nothing; a null key throws on
				// ToLower, which is caught and logged.
				StatesDictionary.Remove(strKey.ToLower());

				if (bTrace)
				{
					GaldalinTrace.WriteLine(string.Format("*** Discarded StateCache['{0}','{1}']", this.CacheId, strKey));
				}
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
			}
		}
		private bool SetStringValue(string strKey, string strValue)
		{
			bool bRetval;

			try
			{
				bRetval					= false;

				try
				{
					// An empty key leaves the cache unchanged and returns false.
					if (strKey != string.Empty)
					{
						// Delete value if blank
                        if (strValue == string.Empty)
						{
							Discard(strKey);
							bRetval		= true;
						}
						else
						{
							// Get current value
							string strExistingValue = GetStringValue(strKey, false);

							// Already correct so bail
                            if (strExistingValue == strValue)
							{
								bRetval = true;
								GaldalinTrace.WriteLine(string.Format("*** Verified StateCache['{0}','{1}']='{2}'", this.CacheId, strKey, strValue));
							}
							// Already exists?
							else
							{
                                if (strExistingValue != string.Empty)
								{
									// The old entry is removed because OrderedDictionary.Add
									// throws on a duplicate key; this also moves the key to the
									// end. Example: "Mode"="a" then "MODE"="b" finds "a" under
									// "mode", discards it and adds "b".
									DiscardItem(strKey, true);
								}
                                
                                StatesDictionary.Add(strKey.ToLower(), strValue);

								bRetval	= true;
								GaldalinTrace.WriteLine(string.Format("*** Added StateCache['{0}','{1}']='{2}'", this.CacheId, strKey, strValue));
							}
						}
					}
				}
				catch (Exception exception)
				{
					// A failed Add is logged and leaves the result false.
					GaldalinTrace.WriteException(exception);
				}
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
				bRetval					= false;
			}

			return bRetval;
		}
		private string GetStringValue(string strKey, bool bTrace)
		{
			string strRetval;

			try
			{
				strRetval				= string.Empty;

				try
				{
					// Anything in the dictionary?
					if (StatesDictionary != null && StatesDictionary.Count > 0)
					{
						// Get it
                        strRetval		= Convert.ToString(StatesDictionary[strKey.ToLower()]);
					}
				}
				catch (Exception exception)
				{
					GaldalinTrace.WriteException(exception);
				}
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
				strRetval				= string.Empty;
			}

			return strRetval;
		}
		#endregion

		private OrderedDictionary _statesDictionary;
	}
}
