using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
	/// <summary>
	/// DiskSpaceUsage Entity Class
	/// </summary>
	[DebuggerStepThrough]	
	[DataContract(Namespace = "http://Galdalin.Net/Portal/DiskSpaceUsage", Name= "DiskSpaceUsage")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[Serializable]
	public partial class DiskSpaceUsage : EntityObject
	{		
		[OptionalField()]
		private long ClientAreaField;	
		[OptionalField()]
		private long CollaborationAreaField;	
		[OptionalField()]
		private long DiskSpaceUsageIntIDField;	
		[OptionalField()]
		private long FirmIntIdField;	
		[OptionalField()]
		private long PortalIntIDField;
		
		#region Public properties

		[DataMember()]		
		public long ClientArea
		{			
			get			
			{									
				return ClientAreaField;						
			}				
			
			set			
			{					
				if (!ClientAreaField.Equals(value))			
				{				
					ClientAreaField = value; 					
					RaisePropertyChanged("ClientArea");					
				}					
			}				
		}				

		[DataMember()]		
		public long CollaborationArea
		{			
			get			
			{									
				return CollaborationAreaField;						
			}				
			
			set			
			{					
				if (!CollaborationAreaField.Equals(value))			
				{				
					CollaborationAreaField = value; 					
					RaisePropertyChanged("CollaborationArea");					
				}					
			}				
		}				

		[DataMember()]		
		public long DiskSpaceUsageIntID
		{			
			get			
			{									
				return DiskSpaceUsageIntIDField;						
			}				
			
			set			
			{					
				if (!DiskSpaceUsageIntIDField.Equals(value))			
				{				
					DiskSpaceUsageIntIDField = value; 					
					RaisePropertyChanged("DiskSpaceUsageIntID");					
				}					
			}				
		}				

		[DataMember()]		
		public long FirmIntId
		{			
			get			
			{									
				return FirmIntIdField;						
			}				
			
			set			
			{					
				if (!FirmIntIdField.Equals(value))			
				{				
					FirmIntIdField = value; 					
					RaisePropertyChanged("FirmIntId");					
				}					
			}				
		}				

		[DataMember()]		
		public long PortalIntID
		{			
			get			
			{									
				return PortalIntIDField;						
			}				
			
			set			
			{					
				if (!PortalIntIDField.Equals(value))			
				{				
					PortalIntIDField = value; 					
					RaisePropertyChanged("PortalIntID");					
				}					
			}				
		}				
		#endregion
	}
}
