/*
 * Adds return identifier and version description strings to the extended project-link contract,
 * which already carries metadata and a prior-year work object id.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Workstream;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    public interface ILinkProjectReturnInfoLinkExDC : ILinkProjectInExDC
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
