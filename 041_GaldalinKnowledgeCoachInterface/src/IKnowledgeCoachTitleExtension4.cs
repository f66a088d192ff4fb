/*
 * Adds a customization transfer step with no arguments and a hook that receives the
 * WorkpaperDataStore of a created workpaper.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IKnowledgeCoachTitleExtension4 : IKnowledgeCoachTitleExtension3
    {
        void TransferCustomizationDuringRollforward();
        void FillRequiredCustomizationAfterCreateWorkpaper(WorkpaperDataStore wpDataStore);
    }
}
