using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
	/// <summary>
	/// UserNotLoggedIn Entity Class
	/// </summary>
	[DebuggerStepThrough]	
	[DataContract(Namespace = "http://Galdalin.Net/Portal/UserNotLoggedIn", Name= "UserNotLoggedIn")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[Serializable]
	public partial class UserNotLoggedIn : EntityObject
	{		
		[OptionalField()]
		private System.DateTime AccessGrantDateField;	
		[OptionalField()]
		private long NoOfAccessiblePortalsField;	
		[OptionalField()]
		private string UserIDField;
		
		#region Public properties

		[DataMember()]		
		public System.DateTime AccessGrantDate
		{			
			get			
			{									
				return AccessGrantDateField;						
			}				
			
			set			
			{					
				if (!AccessGrantDateField.Equals(value))			
				{				
					AccessGrantDateField = value; 					
					RaisePropertyChanged("AccessGrantDate");					
				}					
			}				
		}				

		[DataMember()]		
		public long NoOfAccessiblePortals
		{			
			get			
			{									
				return NoOfAccessiblePortalsField;						
			}				
			
			set			
			{					
				if (!NoOfAccessiblePortalsField.Equals(value))			
				{				
					NoOfAccessiblePortalsField = value; 					
					RaisePropertyChanged("NoOfAccessiblePortals");					
				}					
			}				
		}				

		[DataMember()]		
		public string UserID
		{			
			get			
			{									
				return UserIDField;						
			}				
			
			set			
			{					
				if (!object.ReferenceEquals(UserIDField, value))			
				{				
					UserIDField = value; 					
					RaisePropertyChanged("UserID");					
				}					
			}				
		}				
		#endregion
	}
}
