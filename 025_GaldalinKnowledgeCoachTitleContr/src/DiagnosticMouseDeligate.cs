/*
 * Declares a handler signature taking a sender and DiagnosticEventArgs.
 */
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    public delegate void DiagnosticGridMouseEventHandler(object sender, DiagnosticEventArgs args);
}
