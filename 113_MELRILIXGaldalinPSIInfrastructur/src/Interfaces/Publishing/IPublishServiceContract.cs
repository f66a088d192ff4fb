/*
 * Generic publish entry point. T has no constraint, so the compiler accepts any data contract type
 * here.
 */
#region Namespaces

using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    public interface IPublishServiceContract
    {
        PublishStatus Publish<T>(int sourceProcessorSystemId, T dataContract);
    }
}
