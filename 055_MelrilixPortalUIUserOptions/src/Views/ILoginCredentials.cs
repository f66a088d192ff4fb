/*
 * Lets the controller load, validate and save a credentials view.
 */
namespace Melrilix.Portal.UI.UserOptions.Views
{
    public interface ILoginCredentials
    {
        void Save();
        void Load();
        bool Validate();      
    }
}
