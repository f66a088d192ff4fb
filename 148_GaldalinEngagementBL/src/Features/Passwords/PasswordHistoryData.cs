/*
 * Serializable container for a list of PasswordData, written as a "passwords" element with one
 * "password" child per entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Passwords
{
	[Serializable]
	public class PasswordHistoryData
	{
		public PasswordHistoryData()
		{
			Passwords = new List<PasswordData>();
		}
		
		/// <summary>
		/// Builds a new list of PasswordData copies, so adding or removing entries here leaves the
		/// source list unchanged.
		/// </summary>
		public PasswordHistoryData(PasswordHistoryData data)
		{
			Passwords = new List<PasswordData>();
			foreach (var p in data.Passwords)
			{
				PasswordData newPassword = new PasswordData(p);
				Passwords.Add(newPassword);
			}
		}
	    
		[XmlArray("passwords"), XmlArrayItem(typeof(PasswordData), ElementName = "password")]
		public List<PasswordData> Passwords { get; set; }
		
		/// <summary>
		/// Replaces Passwords with a new sorted list; anyone holding the old list keeps its old
		/// order.
		/// </summary>
		public void OrderPasswordsDescendingByCreateDate()
		{
			Passwords = Passwords.OrderByDescending(p => p.DateCreated).ToList();
		}
	}
}
