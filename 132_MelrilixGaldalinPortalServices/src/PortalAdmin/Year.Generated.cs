using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
	/// <summary>
	/// Year Entity Class
	/// </summary>
	[DebuggerStepThrough]	
	[DataContract(Namespace = "http://Galdalin.Net/Portal/Year", Name= "Year")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[Serializable]
	public partial class Year : EntityObject
	{		
		[OptionalField()]
		private string CreatedByField;	
		[OptionalField()]
		private System.DateTime CreatedDtTmField;	
		[OptionalField()]
		private long FirmIntIDField;	
		[OptionalField()]
		private string LastUpdatedByField;	
		[OptionalField()]
		private System.DateTime LastUpdatedDtTmField;	
		[OptionalField()]
		private byte[] TimestampField;	
		[OptionalField()]
		private short ValueField;	
		[OptionalField()]
		private long YearIntIDField;
		
		#region Public properties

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
		public short Value
		{			
			get			
			{									
				return ValueField;						
			}				
			
			set			
			{					
				if (!ValueField.Equals(value))			
				{				
					ValueField = value; 					
					RaisePropertyChanged("Value");					
				}					
			}				
		}				

		[DataMember()]		
		public long YearIntID
		{			
			get			
			{									
				return YearIntIDField;						
			}				
			
			set			
			{					
				if (!YearIntIDField.Equals(value))			
				{				
					YearIntIDField = value; 					
					RaisePropertyChanged("YearIntID");					
				}					
			}				
		}				
		#endregion
	}
}
