/*
 * Gives every pane helper a read-only Windows Forms Control through the UI property.
 */
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IPaneHelper
    {
        Control UI
        {
            get;
        }
    }
}
