/*
 * Gives the generated UserLogo data contract its public parameterless constructor.
 */
namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
    /// <summary>
    /// UserLogo 
    /// </summary>				
	public partial class UserLogo : EntityObject
	{
        public UserLogo()
		{		
		}
	}	
}
