/*
 * Supplies the public parameterless constructor for the generated DiskSpaceUsage data contract
 * class.
 */
namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
    /// <summary>
    /// DiskSpaceUsage 
    /// </summary>				
	public partial class DiskSpaceUsage : EntityObject
	{
        public DiskSpaceUsage()
		{		
		}
	}	
}
