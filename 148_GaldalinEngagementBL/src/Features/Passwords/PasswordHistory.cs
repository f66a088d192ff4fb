/*
 * Wraps a PasswordHistoryData to find the current password, report emptiness, return the newest
 * entries, add entries and prune old ones. Add and PruneTo change the wrapped object, which the
 * caller still holds. Data hands back a copy built with PasswordHistoryData's copy constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.Passwords 
{
	public class PasswordHistory 
	{
		private readonly PasswordHistoryData _data;

		public PasswordHistory(PasswordHistoryData data) 
		{
			if (data == null)
				throw new ArgumentNullException("data");
			
			_data	= data;
		}
	    
		/// <summary>
		/// The latest DateCreated wins, and equal dates are settled by the higher RuleSetVersion.
		/// For example, two entries with the same date and versions 2 and 3 give version 3. The
		/// result is null when the list is empty.
		/// </summary>
		public PasswordData CurrentPassword
		{	
			get 
			{
				return _data.Passwords
					.OrderByDescending(p => p.DateCreated)
					.ThenByDescending(p => p.RuleSetVersion)
					.FirstOrDefault();
			}
		}
		
		public bool HasNoPassword
		{
			get { return _data.Passwords.Count < 1; }
		}
	    
		public PasswordHistoryData Data
		{
			get { return new PasswordHistoryData(_data); }
		}
	    
		/// <summary>
		/// Keeps the newest entries by DateCreated and stores them newest first. With 5 entries,
		/// PruneTo(3) leaves 3. A count of zero or less empties the list.
		/// </summary>
		public void PruneTo(int keepNewestCount)
		{
			var keepers = _data.Passwords
				.OrderByDescending(p => p.DateCreated)
				.Take(keepNewestCount)
				.ToList();
			
			_data.Passwords.Clear();
			
			if (keepers.Any()) {
				_data.Passwords.AddRange(keepers);
			}
		}
	    
		/// <summary>
		/// Returns the newest count entries in ascending date order. With 5 entries and count 3,
		/// takeFromIndex is 2 and takeCount is 3, giving entries 3 to 5 oldest first. With 2
		/// entries and count 5, both are returned.
		/// </summary>
		public List<PasswordData> TakeMostCurrent(int count) 
		{
			if (count < 1) 
			{
				throw new ArgumentOutOfRangeException("count");
			}
			
			if(_data.Passwords == null)
			{
				_data.Passwords = new List<PasswordData>();
			}
			
			// NOTE!!! Do not invert the above if / return. We always should return an array that isn't null.
			if (_data.Passwords.Count < 1)
				return new List<PasswordData>(_data.Passwords);
			
			var ordered 		= _data.Passwords.OrderBy(h => h.DateCreated).ToList();
			var takeFromIndex	= Math.Max(0, ordered.Count - count);
			var takeCount		= Math.Min(count, ordered.Count);
			ordered				= ordered.Skip(takeFromIndex).Take(takeCount).ToList();
			
			return ordered;
		}
	    
		public void Add(PasswordData passwordData) 
		{
			if (passwordData == null)
				throw new ArgumentNullException("passwordData");
			
			_data.Passwords.Add(passwordData);
		}
    }
}
