using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
	/// <summary>
	/// ImportGaldalinClientIDResult Entity Class
	/// </summary>
	[DebuggerStepThrough]	
	[DataContract(Namespace = "http://Galdalin.Net/Portal/ImportGaldalinClientIDResult", Name= "ImportGaldalinClientIDResult")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[Serializable]
	public partial class ImportGaldalinClientIDResult : EntityObject
	{		
		[OptionalField()]
		private string LogFileStringField;	
		[OptionalField()]
		private GaldalinClientIDMappingList ProcessErrorsField;
		
		#region Public properties

		/// <summary>
		/// The log file outlining import results
		/// </summary>				
		[DataMember()]		
		public string LogFileString
		{			
			get			
			{									
				return LogFileStringField;						
			}				
			
			set			
			{					
				if (!object.ReferenceEquals(LogFileStringField, value))			
				{				
					LogFileStringField = value; 					
					RaisePropertyChanged("LogFileString");					
				}					
			}				
		}				

		/// <summary>
		/// List of errors during import process
		/// </summary>				
		[DataMember()]		
		public GaldalinClientIDMappingList ProcessErrors
		{			
			get			
			{									
				return ProcessErrorsField;						
			}				
			
			set			
			{					
				if (!object.ReferenceEquals(ProcessErrorsField, value))			
				{				
					ProcessErrorsField = value; 					
					RaisePropertyChanged("ProcessErrors");					
				}					
			}				
		}				
		#endregion
	}
}
