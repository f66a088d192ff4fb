/*
 * Base title extension contract built on the risk extension. It receives a binder data store for a
 * title and creates default objects. It returns string keys for several object collections and
 * checks whether a key belongs to a risk-pane-notified collection. It also deletes, updates and
 * lists audit areas, and exposes a step named for running before rules when a binder opens.
 */
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IKnowledgeCoachTitleExtension: IKnowledgeCoachTitleRiskExtension
    {
        void SetupBinderDataStore(string titleID, IBinderDataStore binderDataStore);
        
        void CreateDefaultObjects();
        
        string GetProgramStepObjectCollectionKey();
        string GetProgramStepLinkRiskPropertyKey();
        string GetAuditAreaSpecificObjectCollectionKey();
        string GetUpdatedParagraphObjectCollectionKey();
        string GetBinderOtherInformationObjectCollectionKey();
        string GetAsserionLevelRiskObjectCollectionKey();
        string GetObjectCollectionKeyToIdentifyRiskWorkpaper();

        bool IsRiskPaneNotificationableObjectCollection(string sKey);

        void DeleteAuditArea(IAuditArea auditArea);
        void UpdateAuditArea(IAuditArea auditArea);

        List<IAuditArea> GetAuditAreaList();
                void BeforeRunRuleOnOpenBinder();
    }

}
