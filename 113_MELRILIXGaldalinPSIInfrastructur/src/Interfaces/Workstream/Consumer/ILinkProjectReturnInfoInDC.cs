/*
 * Extends the project-link input contract with a return identifier and a return version
 * description, both strings.
 */
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    public interface ILinkProjectReturnInfoInDC : ILinkProjectInDC
    {
        string ReturnID
        {
            get;
            set;
        }

        string ReturnVersionDescription
        {
            get;
            set;
        }
    }
}
