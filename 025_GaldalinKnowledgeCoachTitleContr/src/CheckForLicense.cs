/*
 * Declares a callback that receives a check box state and returns a bool.
 */
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    public delegate bool CheckForLicence(CheckState checkState); 
}
