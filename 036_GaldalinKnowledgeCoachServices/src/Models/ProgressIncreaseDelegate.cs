/*
 * Parameterless callback type used to signal one step of progress.
 */
namespace Galdalin.KnowledgeCoach.Services.Models
{
    public delegate void ProgressIncrease();
}
