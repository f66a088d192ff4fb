/*
 * Adds a parameterless constructor; nothing here sets LogFileString or ProcessErrors, so both
 * start null.
 */
namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
    /// <summary>
    /// ImportGaldalinClientIDResult 
    /// </summary>				
	public partial class ImportGaldalinClientIDResult : EntityObject
	{
        public ImportGaldalinClientIDResult()
		{		
		}
	}	
}
