/*
 * Adds Year's parameterless constructor, which DataContractSerializer skips when deserializing
 * instances.
 */
namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
    /// <summary>
    /// Year 
    /// </summary>				
	public partial class Year : EntityObject
	{
        public Year()
		{		
		}
	}	
}
