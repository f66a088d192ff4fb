/*
 * Legacy consumer document adapter exposing only a parameterless Init.
 */
#region Namespaces


#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    public interface ILegacyConsumerDocAdapter
    {
        void Init();
    }
}
