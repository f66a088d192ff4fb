using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
	/// <summary>
	/// Firm Entity Class
	/// </summary>
	[DebuggerStepThrough]	
	[DataContract(Namespace = "http://Galdalin.Net/Portal/Firm", Name= "Firm")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[Serializable]
	public partial class Firm : EntityObject
	{		
		[OptionalField()]
		private int AccountIDField;	
		[OptionalField()]
		private string AccountStatusFlgField;	
		[OptionalField()]
		private bool ActiveFlgField;	
		[OptionalField()]
		private long AxcessFirmIntIDField;	
		[OptionalField()]
		private string CreatedByField;	
		[OptionalField()]
		private System.DateTime CreatedDtTmField;	
		[OptionalField()]
		private string CustomFirmNameField;	
		[OptionalField()]
		private System.Nullable<int> DiskCostField;	
		[OptionalField()]
		private string FirmAdminEmailField;	
		[OptionalField()]
		private System.Guid FirmGUIDField;	
		[OptionalField()]
		private long FirmIntIDField;	
		[OptionalField()]
		private string FirmNameField;	
		[OptionalField()]
		private string LastUpdatedByField;	
		[OptionalField()]
		private System.DateTime LastUpdatedDtTmField;	
		[OptionalField()]
		private bool MFAEnabledField;	
		[OptionalField()]
		private PortalType PortalTypeField;	
		[OptionalField()]
		private FirmSearchType SearchTypeField;	
		[OptionalField()]
		private byte[] TimestampField;	
		[OptionalField()]
		private string WebserviceURLField;
		
		#region Public properties

		[DataMember()]		
		public int AccountID
		{			
			get			
			{									
				return AccountIDField;						
			}				
			
			set			
			{					
				if (!AccountIDField.Equals(value))			
				{				
					AccountIDField = value; 					
					RaisePropertyChanged("AccountID");					
				}					
			}				
		}				

		[DataMember()]		
		public string AccountStatusFlg
		{			
			get			
			{									
				return AccountStatusFlgField;						
			}				
			
			set			
			{					
				if (!object.ReferenceEquals(AccountStatusFlgField, value))			
				{				
					AccountStatusFlgField = value; 					
					RaisePropertyChanged("AccountStatusFlg");					
				}					
			}				
		}				

		[DataMember()]		
		public bool ActiveFlg
		{			
			get			
			{									
				return ActiveFlgField;						
			}				
			
			set			
			{					
				if (!ActiveFlgField.Equals(value))			
				{				
					ActiveFlgField = value; 					
					RaisePropertyChanged("ActiveFlg");					
				}					
			}				
		}				

		[DataMember()]		
		public long AxcessFirmIntID
		{			
			get			
			{									
				return AxcessFirmIntIDField;						
			}				
			
			set			
			{					
				if (!AxcessFirmIntIDField.Equals(value))			
				{				
					AxcessFirmIntIDField = value; 					
					RaisePropertyChanged("AxcessFirmIntID");					
				}					
			}				
		}				

		[DataMember()]		
		public string CreatedBy
		{			
			get			
			{									
				return CreatedByField;						
			}				
			
			set			
			{					
				if (!object.ReferenceEquals(CreatedByField, value))			
				{				
					CreatedByField = value; 					
					RaisePropertyChanged("CreatedBy");					
				}					
			}				
		}				

		[DataMember()]		
		public System.DateTime CreatedDtTm
		{			
			get			
			{									
				return CreatedDtTmField;						
			}				
			
			set			
			{					
				if (!CreatedDtTmField.Equals(value))			
				{				
					CreatedDtTmField = value; 					
					RaisePropertyChanged("CreatedDtTm");					
				}					
			}				
		}				

		[DataMember()]		
		public string CustomFirmName
		{			
			get			
			{									
				return CustomFirmNameField;						
			}				
			
			set			
			{					
				if (!object.ReferenceEquals(CustomFirmNameField, value))			
				{				
					CustomFirmNameField = value; 					
					RaisePropertyChanged("CustomFirmName");					
				}					
			}				
		}				

		[DataMember()]		
		public System.Nullable<int> DiskCost
		{			
			get			
			{									
				return DiskCostField;						
			}				
			
			set			
			{					
				if (!DiskCostField.Equals(value))			
				{				
					DiskCostField = value; 					
					RaisePropertyChanged("DiskCost");					
				}					
			}				
		}				

		[DataMember()]		
		public string FirmAdminEmail
		{			
			get			
			{									
				return FirmAdminEmailField;						
			}				
			
			set			
			{					
				if (!object.ReferenceEquals(FirmAdminEmailField, value))			
				{				
					FirmAdminEmailField = value; 					
					RaisePropertyChanged("FirmAdminEmail");					
				}					
			}				
		}				

		[DataMember()]		
		public System.Guid FirmGUID
		{			
			get			
			{									
				return FirmGUIDField;						
			}				
			
			set			
			{					
				if (!FirmGUIDField.Equals(value))			
				{				
					FirmGUIDField = value; 					
					RaisePropertyChanged("FirmGUID");					
				}					
			}				
		}				

		[DataMember()]		
		public long FirmIntID
		{			
			get			
			{									
				return FirmIntIDField;						
			}				
			
			set			
			{					
				if (!FirmIntIDField.Equals(value))			
				{				
					FirmIntIDField = value; 					
					RaisePropertyChanged("FirmIntID");					
				}					
			}				
		}				

		[DataMember()]		
		public string FirmName
		{			
			get			
			{									
				return FirmNameField;						
			}				
			
			set			
			{					
				if (!object.ReferenceEquals(FirmNameField, value))			
				{				
					FirmNameField = value; 					
					RaisePropertyChanged("FirmName");					
				}					
			}				
		}				

		[DataMember()]		
		public string LastUpdatedBy
		{			
			get			
			{									
				return LastUpdatedByField;						
			}				
			
			set			
			{					
				if (!object.ReferenceEquals(LastUpdatedByField, value))			
				{				
					LastUpdatedByField = value; 					
					RaisePropertyChanged("LastUpdatedBy");					
				}					
			}				
		}				

		[DataMember()]		
		public System.DateTime LastUpdatedDtTm
		{			
			get			
			{									
				return LastUpdatedDtTmField;						
			}				
			
			set			
			{					
				if (!LastUpdatedDtTmField.Equals(value))			
				{				
					LastUpdatedDtTmField = value; 					
					RaisePropertyChanged("LastUpdatedDtTm");					
				}					
			}				
		}				

		[DataMember()]		
		public bool MFAEnabled
		{			
			get			
			{									
				return MFAEnabledField;						
			}				
			
			set			
			{					
				if (!MFAEnabledField.Equals(value))			
				{				
					MFAEnabledField = value; 					
					RaisePropertyChanged("MFAEnabled");					
				}					
			}				
		}				

		[DataMember()]		
		public PortalType PortalType
		{			
			get			
			{									
				return PortalTypeField;						
			}				
			
			set			
			{					
				if (!PortalTypeField.Equals(value))			
				{				
					PortalTypeField = value; 					
					RaisePropertyChanged("PortalType");					
				}					
			}				
		}				

		[DataMember()]		
		public FirmSearchType SearchType
		{			
			get			
			{									
				return SearchTypeField;						
			}				
			
			set			
			{					
				if (!SearchTypeField.Equals(value))			
				{				
					SearchTypeField = value; 					
					RaisePropertyChanged("SearchType");					
				}					
			}				
		}				

		[DataMember()]		
		public byte[] Timestamp
		{			
			get			
			{									
				return TimestampField;						
			}				
			
			set			
			{					
				if (TimestampField != value)			
				{				
					TimestampField = value; 					
					RaisePropertyChanged("Timestamp");					
				}					
			}				
		}				

		[DataMember()]		
		public string WebserviceURL
		{			
			get			
			{									
				return WebserviceURLField;						
			}				
			
			set			
			{					
				if (!object.ReferenceEquals(WebserviceURLField, value))			
				{				
					WebserviceURLField = value; 					
					RaisePropertyChanged("WebserviceURL");					
				}					
			}				
		}				
		#endregion
	}
}
