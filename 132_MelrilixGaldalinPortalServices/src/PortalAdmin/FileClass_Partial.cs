/*
 * Gives the generated FileClass data contract its public parameterless constructor.
 */
namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
    /// <summary>
    /// FileClass 
    /// </summary>				
	public partial class FileClass : EntityObject
	{
        public FileClass()
		{		
		}
	}	
}
