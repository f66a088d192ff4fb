using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
	/// <summary>
	/// Themes Entity Class
	/// </summary>
	[DebuggerStepThrough]	
	[DataContract(Namespace = "http://Galdalin.Net/Portal/Themes", Name= "Themes")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[Serializable]
	public partial class Themes : EntityObject
	{		
		[OptionalField()]
		private long FirmIntIDField;	
		[OptionalField()]
		private string PropertyNameField;	
		[OptionalField()]
		private string PropertyThemeXMLField;	
		[OptionalField()]
		private long ThemeIntIDField;	
		[OptionalField()]
		private string ThemeNameField;
		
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
		public string PropertyName
		{			
			get			
			{									
				return PropertyNameField;						
			}				
			
			set			
			{					
				if (!object.ReferenceEquals(PropertyNameField, value))			
				{				
					PropertyNameField = value; 					
					RaisePropertyChanged("PropertyName");					
				}					
			}				
		}				

		[DataMember()]		
		public string PropertyThemeXML
		{			
			get			
			{									
				return PropertyThemeXMLField;						
			}				
			
			set			
			{					
				if (!object.ReferenceEquals(PropertyThemeXMLField, value))			
				{				
					PropertyThemeXMLField = value; 					
					RaisePropertyChanged("PropertyThemeXML");					
				}					
			}				
		}				

		[DataMember()]		
		public long ThemeIntID
		{			
			get			
			{									
				return ThemeIntIDField;						
			}				
			
			set			
			{					
				if (!ThemeIntIDField.Equals(value))			
				{				
					ThemeIntIDField = value; 					
					RaisePropertyChanged("ThemeIntID");					
				}					
			}				
		}				

		[DataMember()]		
		public string ThemeName
		{			
			get			
			{									
				return ThemeNameField;						
			}				
			
			set			
			{					
				if (!object.ReferenceEquals(ThemeNameField, value))			
				{				
					ThemeNameField = value; 					
					RaisePropertyChanged("ThemeName");					
				}					
			}				
		}				
		#endregion
	}
}
