/*
 * Extends IPaneHelper with one SetContext call that takes an IInfoToCustomPSLPane value.
 */
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.Interface
{
    public  interface ICustomPSLPaneHelper: IPaneHelper
    {
        void SetContext(IInfoToCustomPSLPane tipInfo);
    }
}
