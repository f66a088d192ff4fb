using MELRILIX.Galdalin.PSI.LinkEntities.BusinessEntities;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.ClientPicker
{
    /// <summary>
    /// The same link contract type goes in and comes out, so the picked client is returned in a
    /// contract, not as a separate value.
    /// </summary>
    public interface IClientPickerServiceContract
    {
        /// <summary>
        /// Method to Launch Client Picker
        /// </summary> 
        LinkBaseDataContract LaunchClientPicker(LinkBaseDataContract linkBaseContract);
    }
}
