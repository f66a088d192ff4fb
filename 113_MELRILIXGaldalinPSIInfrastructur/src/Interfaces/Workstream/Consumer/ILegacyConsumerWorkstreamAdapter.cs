namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    /// <summary>
    /// To define the Legacy consumer service adapter. This composite work item will be loaded into PSI RootWorkitem 
    /// when PSI consumer will call LegacyConsumerServiceAdapter(which implement this interface) methods.
    /// </summary>
    public interface ILegacyConsumerWorkstreamAdapter
    {
        /// <summary>
        /// Initialization of Legacy consumer service adapter
        /// </summary>
        void Init();
                
    }
}
