using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
	/// <summary>
	/// FileClass Entity Class
	/// </summary>
	[DebuggerStepThrough]	
	[DataContract(Namespace = "http://Galdalin.Net/Portal/FileClass", Name= "FileClass")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[Serializable]
	public partial class FileClass : EntityObject
	{		
		[OptionalField()]
		private long ClassIntIDField;	
		[OptionalField()]
		private string CreatedByField;	
		[OptionalField()]
		private System.DateTime CreatedDtTmField;	
		[OptionalField()]
		private EntityClassList EntityclassesField;	
		[OptionalField()]
		private long FirmIntIDField;	
		[OptionalField()]
		private string LastUpdatedByField;	
		[OptionalField()]
		private System.DateTime LastUpdatedDtTmField;	
		[OptionalField()]
		private string NameField;	
		[OptionalField()]
		private System.Nullable<PeriodType> PeriodTypeField;	
		[OptionalField()]
		private System.Nullable<short> RetentionField;	
		[OptionalField()]
		private FileSubclassList SubclassesField;	
		[OptionalField()]
		private byte[] TimestampField;
		
		#region Public properties

		[DataMember()]		
		public long ClassIntID
		{			
			get			
			{									
				return ClassIntIDField;						
			}				
			
			set			
			{					
				if (!ClassIntIDField.Equals(value))			
				{				
					ClassIntIDField = value; 					
					RaisePropertyChanged("ClassIntID");					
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
		public EntityClassList Entityclasses
		{			
			get			
			{									
				return EntityclassesField;						
			}				
			
			set			
			{					
				if (!object.ReferenceEquals(EntityclassesField, value))			
				{				
					EntityclassesField = value; 					
					RaisePropertyChanged("Entityclasses");					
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
		public string Name
		{			
			get			
			{									
				return NameField;						
			}				
			
			set			
			{					
				if (!object.ReferenceEquals(NameField, value))			
				{				
					NameField = value; 					
					RaisePropertyChanged("Name");					
				}					
			}				
		}				

		[DataMember()]		
		public System.Nullable<PeriodType> PeriodType
		{			
			get			
			{									
				return PeriodTypeField;						
			}				
			
			set			
			{					
				if (!PeriodTypeField.Equals(value))			
				{				
					PeriodTypeField = value; 					
					RaisePropertyChanged("PeriodType");					
				}					
			}				
		}				

		[DataMember()]		
		public System.Nullable<short> Retention
		{			
			get			
			{									
				return RetentionField;						
			}				
			
			set			
			{					
				if (!RetentionField.Equals(value))			
				{				
					RetentionField = value; 					
					RaisePropertyChanged("Retention");					
				}					
			}				
		}				

		[DataMember()]		
		public FileSubclassList Subclasses
		{			
			get			
			{									
				return SubclassesField;						
			}				
			
			set			
			{					
				if (!object.ReferenceEquals(SubclassesField, value))			
				{				
					SubclassesField = value; 					
					RaisePropertyChanged("Subclasses");					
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
		#endregion
	}
}
