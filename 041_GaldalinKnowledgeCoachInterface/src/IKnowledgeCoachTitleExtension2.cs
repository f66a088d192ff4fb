/*
 * Adds per-workpaper-instance program step details, set and read back by instance ID as XML
 * strings, plus a boolean check that also takes a row ID.
 */
using System;

namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IKnowledgeCoachTitleExtension2 : IKnowledgeCoachTitleExtension1
    {
        void SetProgramStepDetails(String wpInstanceID, String psXML);
        String GetProgramStepDetails(String wpInstanceID);
        bool CheckProgramSteps(string wpInstanceID, String psXML, string rowId);
    }        
}
