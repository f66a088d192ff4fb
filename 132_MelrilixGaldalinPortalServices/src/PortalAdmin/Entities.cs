/*
 * Declares seven serializable entity types, each a flat set of values held in private fields and
 * exposed through properties marked as data-contract members. Every setter follows one pattern:
 * compare the incoming value with the stored one, and only when they differ store it and call the
 * base class's RaisePropertyChanged with the property's name. The types share no state with each
 * other. Each instance owns only its own fields, and there are no methods beyond the accessors, so
 * no call order is required. All of them derive from EntityObject, which supplies the
 * change-notification call.
 */
namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
	#region RecycleBinConfigure

	/// <summary>
	/// The contract name and namespace given here identify this type on the wire. Renaming the
	/// class leaves serialized payloads unaffected, but changing either attribute value breaks
	/// exchange with any peer that still uses the old pair. When both Serializable and DataContract
	/// are present, DataContractSerializer follows the DataContract attribute and the properties
	/// marked as data members. Formatter-based serializers instead copy the private fields
	/// directly, without running the setters.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[global::System.Runtime.Serialization.DataContractAttribute(Name="RecycleBinConfigure", Namespace="http://Galdalin.Net/Portal/RecycleBinConfigure")]
	public class RecycleBinConfigure : global::Melrilix.Galdalin.Portal.Services.PortalAdmin.EntityObject
	{
		/// <summary>
		/// OptionalField lets formatter-based deserialization accept a stream that lacks this
		/// field; the field then keeps its default, here null, instead of causing an error.
		/// </summary>
		[global::System.Runtime.Serialization.OptionalField()]
		private string CreatedByField;
		[global::System.Runtime.Serialization.OptionalField()]
		private System.DateTime CreatedDtTmField;
		[global::System.Runtime.Serialization.OptionalField()]
		private long FirmIntIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private string LastUpdatedByField;
		[global::System.Runtime.Serialization.OptionalField()]
		private System.DateTime LastUpdatedDtTmField;
		/// <summary>
		/// MaxDiskSpace and UsedDiskSpace are independent longs. Nothing in this class checks that
		/// the used amount stays within the maximum or that either is non-negative, so any long
		/// value is stored as given.
		/// </summary>
		[global::System.Runtime.Serialization.OptionalField()]
		private long MaxDiskSpaceField;
		[global::System.Runtime.Serialization.OptionalField()]
		private long PortalIntIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private string PortalTypeAreaField;
		[global::System.Runtime.Serialization.OptionalField()]
		private long RecycleBinConfigureIntIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private string RecyclebinPathField;
		/// <summary>
		/// Held as an array reference. The getter hands out that same array, so a caller that edits
		/// its bytes in place changes this entity's content without any setter running or any
		/// notification being raised.
		/// </summary>
		[global::System.Runtime.Serialization.OptionalField()]
		private byte[] TimestampField;
		[global::System.Runtime.Serialization.OptionalField()]
		private long UsedDiskSpaceField;

		/// <summary>
		/// The property, not the field, is the data member, so DataContractSerializer goes through
		/// this setter when reading a payload. Each incoming value that differs from the field's
		/// default therefore triggers RaisePropertyChanged during deserialization.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string CreatedBy
		{
			get
			{
				return this.CreatedByField;
			}
			set
			{
				// Strings are compared by reference, not by content. Setting a string built at
				// runtime, for example with new string(chars), over a stored string with the same
				// text counts as a change and raises the notification. Assigning the very same
				// instance, or null over null, does nothing.
				if ((object.ReferenceEquals(this.CreatedByField, value) != true))
				{
					this.CreatedByField = value;
					// The literal passed here must match the property name exactly; renaming the
					// property without updating this string would report a name that no longer
					// exists to whatever handles the notification.
					this.RaisePropertyChanged("CreatedBy");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public System.DateTime CreatedDtTm
		{
			get
			{
				return this.CreatedDtTmField;
			}
			set
			{
				// DateTime.Equals compares only the tick count and ignores Kind. Assigning a value
				// with the same ticks but a different Kind, say Utc over Unspecified, is treated
				// as no change: the stored Kind stays as it was and nothing is raised.
				if ((this.CreatedDtTmField.Equals(value) != true))
				{
					this.CreatedDtTmField = value;
					this.RaisePropertyChanged("CreatedDtTm");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long FirmIntID
		{
			get
			{
				return this.FirmIntIDField;
			}
			set
			{
				if ((this.FirmIntIDField.Equals(value) != true))
				{
					this.FirmIntIDField = value;
					this.RaisePropertyChanged("FirmIntID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string LastUpdatedBy
		{
			get
			{
				return this.LastUpdatedByField;
			}
			set
			{
				if ((object.ReferenceEquals(this.LastUpdatedByField, value) != true))
				{
					this.LastUpdatedByField = value;
					this.RaisePropertyChanged("LastUpdatedBy");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public System.DateTime LastUpdatedDtTm
		{
			get
			{
				return this.LastUpdatedDtTmField;
			}
			set
			{
				if ((this.LastUpdatedDtTmField.Equals(value) != true))
				{
					this.LastUpdatedDtTmField = value;
					this.RaisePropertyChanged("LastUpdatedDtTm");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long MaxDiskSpace
		{
			get
			{
				return this.MaxDiskSpaceField;
			}
			set
			{
				// Equals on long is a value comparison, so only a different number is stored and
				// raised; 0 remains the value when the member is absent from a payload.
				if ((this.MaxDiskSpaceField.Equals(value) != true))
				{
					this.MaxDiskSpaceField = value;
					this.RaisePropertyChanged("MaxDiskSpace");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long PortalIntID
		{
			get
			{
				return this.PortalIntIDField;
			}
			set
			{
				if ((this.PortalIntIDField.Equals(value) != true))
				{
					this.PortalIntIDField = value;
					this.RaisePropertyChanged("PortalIntID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string PortalTypeArea
		{
			get
			{
				return this.PortalTypeAreaField;
			}
			set
			{
				if ((object.ReferenceEquals(this.PortalTypeAreaField, value) != true))
				{
					this.PortalTypeAreaField = value;
					this.RaisePropertyChanged("PortalTypeArea");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long RecycleBinConfigureIntID
		{
			get
			{
				return this.RecycleBinConfigureIntIDField;
			}
			set
			{
				if ((this.RecycleBinConfigureIntIDField.Equals(value) != true))
				{
					this.RecycleBinConfigureIntIDField = value;
					this.RaisePropertyChanged("RecycleBinConfigureIntID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string RecyclebinPath
		{
			get
			{
				return this.RecyclebinPathField;
			}
			set
			{
				// The path is kept as raw text; no existence check, separator normalization or
				// length limit is applied in this class.
				if ((object.ReferenceEquals(this.RecyclebinPathField, value) != true))
				{
					this.RecyclebinPathField = value;
					this.RaisePropertyChanged("RecyclebinPath");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public byte[] Timestamp
		{
			get
			{
				return this.TimestampField;
			}
			set
			{
				// The != here is reference comparison for arrays. A new array with identical bytes
				// is stored and reported as a change, while passing back the array already held is
				// ignored even if its contents were altered in the meantime.
				if ((this.TimestampField != value))
				{
					this.TimestampField = value;
					this.RaisePropertyChanged("Timestamp");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long UsedDiskSpace
		{
			get
			{
				return this.UsedDiskSpaceField;
			}
			set
			{
				if ((this.UsedDiskSpaceField.Equals(value) != true))
				{
					this.UsedDiskSpaceField = value;
					this.RaisePropertyChanged("UsedDiskSpace");
				}
			}
		}
	}

	#endregion


	#region ClientAreaFolder

	/// <summary>
	/// Another flat record with the same compare-then-notify setters. Alongside the CreatedBy and
	/// LastUpdatedBy strings it carries Guid-typed members, whose setters compare by value rather
	/// than by reference.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[global::System.Runtime.Serialization.DataContractAttribute(Name="ClientAreaFolder", Namespace="http://Galdalin.Net/Portal/ClientAreaFolder")]
	public class ClientAreaFolder : global::Melrilix.Galdalin.Portal.Services.PortalAdmin.EntityObject
	{
		/// <summary>
		/// As in RecycleBinConfigure, nothing here initializes these fields. DataContractSerializer
		/// does not run constructors, so members absent from a payload stay null or zero.
		/// </summary>
		[global::System.Runtime.Serialization.OptionalField()]
		private System.Guid ClientAreaFolderGUIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private long ClientAreaFolderIntIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private string CreatedByField;
		[global::System.Runtime.Serialization.OptionalField()]
		private System.DateTime CreatedDtTmField;
		[global::System.Runtime.Serialization.OptionalField()]
		private string CreatedNameField;
		/// <summary>
		/// FilesCount is a stored number only; this class counts nothing, so the value reflects
		/// whatever the producer of the object put in it.
		/// </summary>
		[global::System.Runtime.Serialization.OptionalField()]
		private long FilesCountField;
		[global::System.Runtime.Serialization.OptionalField()]
		private long FirmIntIDField;
		/// <summary>
		/// FolderLevel is a 16-bit short, so it can only hold -32768 through 32767. A caller
		/// converting from an int or long must cast, and an unchecked cast of 40000 wraps to
		/// -25536.
		/// </summary>
		[global::System.Runtime.Serialization.OptionalField()]
		private short FolderLevelField;
		/// <summary>
		/// HasPermission and IsSecured are strings rather than bools, so the class accepts any
		/// text, including null or empty, and does no parsing; interpreting the value is left to
		/// the code that reads it.
		/// </summary>
		[global::System.Runtime.Serialization.OptionalField()]
		private string HasPermissionField;
		[global::System.Runtime.Serialization.OptionalField()]
		private string IsSecuredField;
		[global::System.Runtime.Serialization.OptionalField()]
		private string LastUpdatedByField;
		[global::System.Runtime.Serialization.OptionalField()]
		private System.DateTime LastUpdatedDtTmField;
		[global::System.Runtime.Serialization.OptionalField()]
		private string LastUpdatedNameField;
		[global::System.Runtime.Serialization.OptionalField()]
		private string NameField;
		[global::System.Runtime.Serialization.OptionalField()]
		private System.Guid ParentFolderGUIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private long PortalIntIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private byte[] TimestampField;

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public System.Guid ClientAreaFolderGUID
		{
			get
			{
				return this.ClientAreaFolderGUIDField;
			}
			set
			{
				// Guid.Equals compares by value, so assigning a separate Guid with the same value
				// raises nothing, unlike the reference check used for the string properties.
				if ((this.ClientAreaFolderGUIDField.Equals(value) != true))
				{
					this.ClientAreaFolderGUIDField = value;
					this.RaisePropertyChanged("ClientAreaFolderGUID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long ClientAreaFolderIntID
		{
			get
			{
				return this.ClientAreaFolderIntIDField;
			}
			set
			{
				if ((this.ClientAreaFolderIntIDField.Equals(value) != true))
				{
					this.ClientAreaFolderIntIDField = value;
					this.RaisePropertyChanged("ClientAreaFolderIntID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string CreatedBy
		{
			get
			{
				return this.CreatedByField;
			}
			set
			{
				if ((object.ReferenceEquals(this.CreatedByField, value) != true))
				{
					this.CreatedByField = value;
					this.RaisePropertyChanged("CreatedBy");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public System.DateTime CreatedDtTm
		{
			get
			{
				return this.CreatedDtTmField;
			}
			set
			{
				if ((this.CreatedDtTmField.Equals(value) != true))
				{
					this.CreatedDtTmField = value;
					this.RaisePropertyChanged("CreatedDtTm");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string CreatedName
		{
			get
			{
				return this.CreatedNameField;
			}
			set
			{
				if ((object.ReferenceEquals(this.CreatedNameField, value) != true))
				{
					this.CreatedNameField = value;
					this.RaisePropertyChanged("CreatedName");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long FilesCount
		{
			get
			{
				return this.FilesCountField;
			}
			set
			{
				if ((this.FilesCountField.Equals(value) != true))
				{
					this.FilesCountField = value;
					this.RaisePropertyChanged("FilesCount");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long FirmIntID
		{
			get
			{
				return this.FirmIntIDField;
			}
			set
			{
				if ((this.FirmIntIDField.Equals(value) != true))
				{
					this.FirmIntIDField = value;
					this.RaisePropertyChanged("FirmIntID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public short FolderLevel
		{
			get
			{
				return this.FolderLevelField;
			}
			set
			{
				if ((this.FolderLevelField.Equals(value) != true))
				{
					this.FolderLevelField = value;
					this.RaisePropertyChanged("FolderLevel");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string HasPermission
		{
			get
			{
				return this.HasPermissionField;
			}
			set
			{
				if ((object.ReferenceEquals(this.HasPermissionField, value) != true))
				{
					this.HasPermissionField = value;
					this.RaisePropertyChanged("HasPermission");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string IsSecured
		{
			get
			{
				return this.IsSecuredField;
			}
			set
			{
				if ((object.ReferenceEquals(this.IsSecuredField, value) != true))
				{
					this.IsSecuredField = value;
					this.RaisePropertyChanged("IsSecured");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string LastUpdatedBy
		{
			get
			{
				return this.LastUpdatedByField;
			}
			set
			{
				if ((object.ReferenceEquals(this.LastUpdatedByField, value) != true))
				{
					this.LastUpdatedByField = value;
					this.RaisePropertyChanged("LastUpdatedBy");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public System.DateTime LastUpdatedDtTm
		{
			get
			{
				return this.LastUpdatedDtTmField;
			}
			set
			{
				if ((this.LastUpdatedDtTmField.Equals(value) != true))
				{
					this.LastUpdatedDtTmField = value;
					this.RaisePropertyChanged("LastUpdatedDtTm");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string LastUpdatedName
		{
			get
			{
				return this.LastUpdatedNameField;
			}
			set
			{
				if ((object.ReferenceEquals(this.LastUpdatedNameField, value) != true))
				{
					this.LastUpdatedNameField = value;
					this.RaisePropertyChanged("LastUpdatedName");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string Name
		{
			get
			{
				return this.NameField;
			}
			set
			{
				if ((object.ReferenceEquals(this.NameField, value) != true))
				{
					this.NameField = value;
					this.RaisePropertyChanged("Name");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public System.Guid ParentFolderGUID
		{
			get
			{
				return this.ParentFolderGUIDField;
			}
			set
			{
				// ParentFolderGUID is stored independently of ClientAreaFolderGUID; nothing here
				// prevents it from equalling the folder's own GUID.
				if ((this.ParentFolderGUIDField.Equals(value) != true))
				{
					this.ParentFolderGUIDField = value;
					this.RaisePropertyChanged("ParentFolderGUID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long PortalIntID
		{
			get
			{
				return this.PortalIntIDField;
			}
			set
			{
				if ((this.PortalIntIDField.Equals(value) != true))
				{
					this.PortalIntIDField = value;
					this.RaisePropertyChanged("PortalIntID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public byte[] Timestamp
		{
			get
			{
				return this.TimestampField;
			}
			set
			{
				// Like RecycleBinConfigure's Timestamp, this compares array references. Assigning
				// null over an existing array raises the notification, and assigning null over
				// null does not.
				if ((this.TimestampField != value))
				{
					this.TimestampField = value;
					this.RaisePropertyChanged("Timestamp");
				}
			}
		}
	}

	#endregion


	#region AnnouncementPortalList

	/// <summary>
	/// Holds only identifiers: there are no string, DateTime or array members. Every setter here
	/// compares by value, so an equal number or Guid never triggers a notification.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[global::System.Runtime.Serialization.DataContractAttribute(Name="AnnouncementPortalList", Namespace="http://Galdalin.Net/Portal/AnnouncementPortalList")]
	public class AnnouncementPortalList : global::Melrilix.Galdalin.Portal.Services.PortalAdmin.EntityObject
	{
		[global::System.Runtime.Serialization.OptionalField()]
		private long AncmentIntIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private long AncmentPortalListIntIDField;
		/// <summary>
		/// FirmGuid and FirmIntID are separate members with no link enforced between them; setting
		/// one neither updates nor checks the other.
		/// </summary>
		[global::System.Runtime.Serialization.OptionalField()]
		private System.Guid FirmGuidField;
		[global::System.Runtime.Serialization.OptionalField()]
		private long FirmIntIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private long PortalIntIDField;

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long AncmentIntID
		{
			get
			{
				return this.AncmentIntIDField;
			}
			set
			{
				if ((this.AncmentIntIDField.Equals(value) != true))
				{
					this.AncmentIntIDField = value;
					this.RaisePropertyChanged("AncmentIntID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long AncmentPortalListIntID
		{
			get
			{
				return this.AncmentPortalListIntIDField;
			}
			set
			{
				if ((this.AncmentPortalListIntIDField.Equals(value) != true))
				{
					this.AncmentPortalListIntIDField = value;
					this.RaisePropertyChanged("AncmentPortalListIntID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public System.Guid FirmGuid
		{
			get
			{
				return this.FirmGuidField;
			}
			set
			{
				if ((this.FirmGuidField.Equals(value) != true))
				{
					this.FirmGuidField = value;
					this.RaisePropertyChanged("FirmGuid");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long FirmIntID
		{
			get
			{
				return this.FirmIntIDField;
			}
			set
			{
				if ((this.FirmIntIDField.Equals(value) != true))
				{
					this.FirmIntIDField = value;
					this.RaisePropertyChanged("FirmIntID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long PortalIntID
		{
			get
			{
				return this.PortalIntIDField;
			}
			set
			{
				if ((this.PortalIntIDField.Equals(value) != true))
				{
					this.PortalIntIDField = value;
					this.RaisePropertyChanged("PortalIntID");
				}
			}
		}
	}

	#endregion


	#region EULA

	[global::System.Serializable()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[global::System.Runtime.Serialization.DataContractAttribute(Name="EULA", Namespace="http://Galdalin.Net/Portal/EULA")]
	public class EULA : global::Melrilix.Galdalin.Portal.Services.PortalAdmin.EntityObject
	{
		/// <summary>
		/// Without explicit Order values, DataContractSerializer writes data members in ordinal
		/// order of their names, after any base-class members. That is why EULAText comes before
		/// EnabledFlg here: uppercase 'U' (85) sorts ahead of lowercase 'n' (110). A member added
		/// with a new name slots into that order rather than at the end.
		/// </summary>
		[global::System.Runtime.Serialization.OptionalField()]
		private string EULATextField;
		[global::System.Runtime.Serialization.OptionalField()]
		private bool EnabledFlgField;
		[global::System.Runtime.Serialization.OptionalField()]
		private long EulaIntIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private System.Guid FirmGuidField;
		[global::System.Runtime.Serialization.OptionalField()]
		private long FirmIntIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private bool ShowLogoFlgField;

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string EULAText
		{
			get
			{
				return this.EULATextField;
			}
			set
			{
				// A reference check avoids scanning a potentially long text on each assignment,
				// but an equal copy of the text still counts as a change and is reported.
				if ((object.ReferenceEquals(this.EULATextField, value) != true))
				{
					this.EULATextField = value;
					this.RaisePropertyChanged("EULAText");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public bool EnabledFlg
		{
			get
			{
				return this.EnabledFlgField;
			}
			set
			{
				// bool.Equals compares values, so going from false to true raises once, and
				// setting true again raises nothing.
				if ((this.EnabledFlgField.Equals(value) != true))
				{
					this.EnabledFlgField = value;
					this.RaisePropertyChanged("EnabledFlg");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long EulaIntID
		{
			get
			{
				return this.EulaIntIDField;
			}
			set
			{
				if ((this.EulaIntIDField.Equals(value) != true))
				{
					this.EulaIntIDField = value;
					this.RaisePropertyChanged("EulaIntID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public System.Guid FirmGuid
		{
			get
			{
				return this.FirmGuidField;
			}
			set
			{
				if ((this.FirmGuidField.Equals(value) != true))
				{
					this.FirmGuidField = value;
					this.RaisePropertyChanged("FirmGuid");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long FirmIntID
		{
			get
			{
				return this.FirmIntIDField;
			}
			set
			{
				if ((this.FirmIntIDField.Equals(value) != true))
				{
					this.FirmIntIDField = value;
					this.RaisePropertyChanged("FirmIntID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public bool ShowLogoFlg
		{
			get
			{
				return this.ShowLogoFlgField;
			}
			set
			{
				if ((this.ShowLogoFlgField.Equals(value) != true))
				{
					this.ShowLogoFlgField = value;
					this.RaisePropertyChanged("ShowLogoFlg");
				}
			}
		}
	}

	#endregion


	#region EntityClass

	/// <summary>
	/// Associates identifiers with an EntityType value; one identifier is nullable, so a missing
	/// value can be told apart from zero.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[global::System.Runtime.Serialization.DataContractAttribute(Name="EntityClass", Namespace="http://Galdalin.Net/Portal/EntityClass")]
	public class EntityClass : global::Melrilix.Galdalin.Portal.Services.PortalAdmin.EntityObject
	{
		[global::System.Runtime.Serialization.OptionalField()]
		private long ClassIntIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private long EntityClassIntIDField;
		/// <summary>
		/// Nullable, so absence is distinguishable from 0; after deserialization without this
		/// member it is null, not 0.
		/// </summary>
		[global::System.Runtime.Serialization.OptionalField()]
		private System.Nullable<long> EntityIntIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private global::Melrilix.Galdalin.Portal.Services.PortalAdmin.EntityType EntityTypeField;
		[global::System.Runtime.Serialization.OptionalField()]
		private long FirmIntIDField;

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long ClassIntID
		{
			get
			{
				return this.ClassIntIDField;
			}
			set
			{
				if ((this.ClassIntIDField.Equals(value) != true))
				{
					this.ClassIntIDField = value;
					this.RaisePropertyChanged("ClassIntID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long EntityClassIntID
		{
			get
			{
				return this.EntityClassIntIDField;
			}
			set
			{
				if ((this.EntityClassIntIDField.Equals(value) != true))
				{
					this.EntityClassIntIDField = value;
					this.RaisePropertyChanged("EntityClassIntID");
				}
			}
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public System.Nullable<long> EntityIntID
		{
			get
			{
				return this.EntityIntIDField;
			}
			set
			{
				// Nullable<long>.Equals treats two nulls as equal and a null against a number as
				// different. Going from null to null raises nothing, from 5 to null or null to 5
				// raises once, and from 5 to 5 raises nothing.
				if ((this.EntityIntIDField.Equals(value) != true))
				{
					this.EntityIntIDField = value;
					this.RaisePropertyChanged("EntityIntID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::Melrilix.Galdalin.Portal.Services.PortalAdmin.EntityType EntityType
		{
			get
			{
				return this.EntityTypeField;
			}
			set
			{
				// The comparison calls EntityType's Equals with the new value, so whether two
				// values count as equal depends on that type's Equals.
				if ((this.EntityTypeField.Equals(value) != true))
				{
					this.EntityTypeField = value;
					this.RaisePropertyChanged("EntityType");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long FirmIntID
		{
			get
			{
				return this.FirmIntIDField;
			}
			set
			{
				if ((this.FirmIntIDField.Equals(value) != true))
				{
					this.FirmIntIDField = value;
					this.RaisePropertyChanged("FirmIntID");
				}
			}
		}
	}

	#endregion


	#region PortalSDKCredential

	/// <summary>
	/// Carries a user identifier and a password as ordinary string data members, so both are
	/// written out by whatever serializer handles the object, the same way as the numeric
	/// identifier.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[global::System.Runtime.Serialization.DataContractAttribute(Name="PortalSDKCredential", Namespace="http://Galdalin.Net/Portal/PortalSDKCredential")]
	public class PortalSDKCredential : global::Melrilix.Galdalin.Portal.Services.PortalAdmin.EntityObject
	{
		[global::System.Runtime.Serialization.OptionalField()]
		private long FirmIntIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private string PasswordField;
		[global::System.Runtime.Serialization.OptionalField()]
		private long PortalSDKCredentialIntIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private string UserIDField;

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long FirmIntID
		{
			get
			{
				return this.FirmIntIDField;
			}
			set
			{
				if ((this.FirmIntIDField.Equals(value) != true))
				{
					this.FirmIntIDField = value;
					this.RaisePropertyChanged("FirmIntID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string Password
		{
			get
			{
				return this.PasswordField;
			}
			set
			{
				// Reference comparison, as for the other strings: entering the same password text
				// again as a new string instance is stored and reported as a change.
				if ((object.ReferenceEquals(this.PasswordField, value) != true))
				{
					this.PasswordField = value;
					this.RaisePropertyChanged("Password");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long PortalSDKCredentialIntID
		{
			get
			{
				return this.PortalSDKCredentialIntIDField;
			}
			set
			{
				if ((this.PortalSDKCredentialIntIDField.Equals(value) != true))
				{
					this.PortalSDKCredentialIntIDField = value;
					this.RaisePropertyChanged("PortalSDKCredentialIntID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string UserID
		{
			get
			{
				return this.UserIDField;
			}
			set
			{
				if ((object.ReferenceEquals(this.UserIDField, value) != true))
				{
					this.UserIDField = value;
					this.RaisePropertyChanged("UserID");
				}
			}
		}
	}

	#endregion


	#region PortalUser

	/// <summary>
	/// Unlike RecycleBinConfigure and ClientAreaFolder, this type has no Timestamp member and no
	/// created or updated fields; it mixes identifiers with display strings such as names.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[global::System.Runtime.Serialization.DataContractAttribute(Name="PortalUser", Namespace="http://Galdalin.Net/Portal/PortalUser")]
	public class PortalUser : global::Melrilix.Galdalin.Portal.Services.PortalAdmin.EntityObject
	{
		/// <summary>
		/// A plain DateTime rather than a nullable one, so a payload that omits it leaves
		/// DateTime.MinValue, and readers cannot tell an absent date from that minimum.
		/// </summary>
		[global::System.Runtime.Serialization.OptionalField()]
		private System.DateTime AccessExpirationDateField;
		/// <summary>
		/// When the member is absent from a payload, ActiveFlg stays false, the bool default.
		/// </summary>
		[global::System.Runtime.Serialization.OptionalField()]
		private bool ActiveFlgField;
		/// <summary>
		/// FileManagementRoleIntID and FileManagementRoleName are stored independently; changing
		/// the id does not refresh the name, and each raises its own notification.
		/// </summary>
		[global::System.Runtime.Serialization.OptionalField()]
		private long FileManagementRoleIntIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private string FileManagementRoleNameField;
		[global::System.Runtime.Serialization.OptionalField()]
		private string FirstNameField;
		[global::System.Runtime.Serialization.OptionalField()]
		private string LastNameField;
		[global::System.Runtime.Serialization.OptionalField()]
		private string LoginIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private long PortalIntIDField;
		[global::System.Runtime.Serialization.OptionalField()]
		private string PortalNameField;
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public System.DateTime AccessExpirationDate
		{
			get
			{
				return this.AccessExpirationDateField;
			}
			set
			{
				if ((this.AccessExpirationDateField.Equals(value) != true))
				{
					this.AccessExpirationDateField = value;
					this.RaisePropertyChanged("AccessExpirationDate");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public bool ActiveFlg
		{
			get
			{
				return this.ActiveFlgField;
			}
			set
			{
				if ((this.ActiveFlgField.Equals(value) != true))
				{
					this.ActiveFlgField = value;
					this.RaisePropertyChanged("ActiveFlg");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long FileManagementRoleIntID
		{
			get
			{
				return this.FileManagementRoleIntIDField;
			}
			set
			{
				if ((this.FileManagementRoleIntIDField.Equals(value) != true))
				{
					this.FileManagementRoleIntIDField = value;
					this.RaisePropertyChanged("FileManagementRoleIntID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string FileManagementRoleName
		{
			get
			{
				return this.FileManagementRoleNameField;
			}
			set
			{
				if ((object.ReferenceEquals(this.FileManagementRoleNameField, value) != true))
				{
					this.FileManagementRoleNameField = value;
					this.RaisePropertyChanged("FileManagementRoleName");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string FirstName
		{
			get
			{
				return this.FirstNameField;
			}
			set
			{
				if ((object.ReferenceEquals(this.FirstNameField, value) != true))
				{
					this.FirstNameField = value;
					this.RaisePropertyChanged("FirstName");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string LastName
		{
			get
			{
				return this.LastNameField;
			}
			set
			{
				if ((object.ReferenceEquals(this.LastNameField, value) != true))
				{
					this.LastNameField = value;
					this.RaisePropertyChanged("LastName");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string LoginID
		{
			get
			{
				return this.LoginIDField;
			}
			set
			{
				// LoginID is compared by reference like the other strings. This class does not
				// trim it, normalize its case or otherwise validate it, so "Abc" and "abc" are
				// different values.
				if ((object.ReferenceEquals(this.LoginIDField, value) != true))
				{
					this.LoginIDField = value;
					this.RaisePropertyChanged("LoginID");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public long PortalIntID
		{
			get
			{
				return this.PortalIntIDField;
			}
			set
			{
				if ((this.PortalIntIDField.Equals(value) != true))
				{
					this.PortalIntIDField = value;
					this.RaisePropertyChanged("PortalIntID");
				}
			}
		}
		
		/// <summary>
		/// PortalName is not derived from PortalIntID; the two are set separately, so keeping them
		/// consistent is up to the caller.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public string PortalName
		{
			get
			{
				return this.PortalNameField;
			}
			set
			{
				if ((object.ReferenceEquals(this.PortalNameField, value) != true))
				{
					this.PortalNameField = value;
					this.RaisePropertyChanged("PortalName");
				}
			}
		}
	}

	#endregion

}
