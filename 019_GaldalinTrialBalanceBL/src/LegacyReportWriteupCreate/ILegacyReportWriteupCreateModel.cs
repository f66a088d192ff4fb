/*
 * Answers, for a binder guid given as a string, whether a writeup trial balance exists and whether
 * a valid license is held.
 */
namespace Galdalin.TrialBalance.BL.LegacyReportWriteupCreate
{
    public interface ILegacyReportWriteupCreateModel
    {
        bool HasWriteupTrialBalance(string binderGuid);

        bool HasValidLicense(string binderGuid);
    }
}
