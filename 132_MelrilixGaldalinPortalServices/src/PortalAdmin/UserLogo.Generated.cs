using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
	/// <summary>
	/// UserLogo Entity Class
	/// </summary>
	[DebuggerStepThrough]	
	[DataContract(Namespace = "http://Galdalin.Net/Portal/UserLogo", Name= "UserLogo")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[Serializable]
	public partial class UserLogo : EntityObject
	{		
		[OptionalField()]
		private long FirmIntIDField;	
		[OptionalField()]
		private byte[] UserImgField;	
		[OptionalField()]
		private long UserIntIDField;	
		[OptionalField()]
		private long UserLogoIntIDField;
		
		#region Public properties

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
		public byte[] UserImg
		{			
			get			
			{									
				return UserImgField;						
			}				
			
			set			
			{					
				if (UserImgField != value)			
				{				
					UserImgField = value; 					
					RaisePropertyChanged("UserImg");					
				}					
			}				
		}				

		[DataMember()]		
		public long UserIntID
		{			
			get			
			{									
				return UserIntIDField;						
			}				
			
			set			
			{					
				if (!UserIntIDField.Equals(value))			
				{				
					UserIntIDField = value; 					
					RaisePropertyChanged("UserIntID");					
				}					
			}				
		}				

		[DataMember()]		
		public long UserLogoIntID
		{			
			get			
			{									
				return UserLogoIntIDField;						
			}				
			
			set			
			{					
				if (!UserLogoIntIDField.Equals(value))			
				{				
					UserLogoIntIDField = value; 					
					RaisePropertyChanged("UserLogoIntID");					
				}					
			}				
		}				
		#endregion
	}
}
