/*
 * Holds one stored password record: its hash, case-insensitive hash, salt, creation-time rule
 * settings, expiry and forced-change state, each mapped to an XML element name for serialization.
 * The parameterless constructor stamps DateCreated from the virtual UtcNow, so a subclass can
 * supply its own clock. The copy constructor assigns all eleven properties from the source record.
 */
using System;
using System.Xml.Serialization;
using Galdalin.Engagement.BL.Features.Hashing;
using Galdalin.Engagement.BL.Features.PasswordRules;

namespace Galdalin.Engagement.BL.Features.Passwords 
{
	[Serializable]
	public class PasswordData 
	{
		public PasswordData() 
		{
			// UtcNow is virtual and called from the constructor, so an override runs before any
			// subclass constructor body.
			DateCreated = UtcNow();
		}
	    
		/// <summary>
		/// A null argument throws NullReferenceException on the first property read.
		/// </summary>
		public PasswordData(PasswordData data) 
		{
			Hash = data.Hash;
			CaseInsensitiveHash = data.CaseInsensitiveHash;
			CaseSensitivity = data.CaseSensitivity;
			Salt = data.Salt;
			DateCreated = data.DateCreated;
			RuleSetVersion = data.RuleSetVersion;
			MustChangeWhen = data.MustChangeWhen;
			ExpiresAfter = data.ExpiresAfter;
			RulesetType = data.RulesetType;
			PreviousStorageStyle = data.PreviousStorageStyle;
			ForceReason = data.ForceReason;
		}
		
		[XmlElement("hash")]
		public Hash Hash { get; set; }

		[XmlElement("case-insensitive-hash")]
		public Hash CaseInsensitiveHash { get; set; }

		[XmlElement("case-sensitivity-when-created")]
		public PasswordRulesetCaseSensitivity CaseSensitivity { get; set; }

		[XmlElement("ruleset-type-when-created")]
		public PasswordRulesetType RulesetType { get; set; }

		[XmlElement("salt")]
		public Salt Salt { get; set; }

		[XmlElement("date-created")]
		public DateTime DateCreated { get; set; }

		[XmlElement("rule-set-version")]
		public int RuleSetVersion { get; set; }

		[XmlElement("expires-after")]
		public DateTime? ExpiresAfter { get; set; }
		
		[XmlElement("must-change-on-next-authentication")]
		public PasswordMustChangeWhen MustChangeWhen { get; set; }

		[XmlElement("previous-storage-style")]
		public PasswordStorageStyle PreviousStorageStyle { get; set; }

		[XmlElement("force-reason")]
		public ForceChangeReason ForceReason { get; set; } 
		
		public virtual DateTime UtcNow()
		{
			return DateTime.UtcNow;
		}
    }
}
