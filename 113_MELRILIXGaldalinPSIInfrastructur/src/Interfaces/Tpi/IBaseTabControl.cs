/*
 * Declares Bind, Export and Print, each returning a bool.
 */
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IBaseTabControl
    {
        bool Bind();
        bool Export();
        bool Print();
    }
}
