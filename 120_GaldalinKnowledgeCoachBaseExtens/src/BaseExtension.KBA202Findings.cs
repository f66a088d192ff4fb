/*
 * Reconciles KBA202 finding user entries with the title's significant-matter and
 * internal-control-deficiency user entries, and redirects a risk's identified workpaper away from
 * KBA202. ResolveKBA202FindingConflict first prunes flow entries whose refreshed target is KBA202.
 * It then either copies missing findings into KBA201's findings collection or calls
 * ExtractFromFindingFlowToUserEntry once for the KBA103 collections and once for the KBA104
 * collections. CheckForKBA202InRiskWorkpaperIdentified swaps a KBA202 reference for the KBA201
 * workpaper, or KBA502 when KBA201 is absent. Each method catches every exception and only traces
 * it, so work done before a failure stays applied.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

#endregion

namespace Galdalin.KnowledgeCoach.Base.Extension
{
  public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleRiskExtension, IDisposable
  {
    /// <summary>
    /// Does nothing unless the collection is non-null, belongs to a container keyed KBA202 and
    /// holds at least one object.
    /// </summary>
    protected virtual void ResolveKBA202FindingConflict(IObjectCollection kba202FindingUserEntryCol)
    {
      try {
        IObjectCollection userEntryCol = null;
        IObject entryObj = null;

        string reportSectKba202 = "KBA202";
        string reportSectKba201 = "KBA201";
        FlowInfo flowInfo = null;

        // The container key is trimmed and upper-cased before the compare, so " kba202" also
        // qualifies.
        if (kba202FindingUserEntryCol != null && kba202FindingUserEntryCol.Container.Key.Trim().ToUpper() == reportSectKba202 && kba202FindingUserEntryCol != null && kba202FindingUserEntryCol.ObjectList.Count > 0)
        {

          IObjectCollection flowAndUserEntryCol = null;

          flowAndUserEntryCol = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "SigFlowfindingsUserEntry");

          if (flowAndUserEntryCol != null && flowAndUserEntryCol.ObjectList.Count > 0)
          {
            // Walks backwards so that removing the current item never shifts an item still to be
            // visited; with Count 3 the indexes visited are 2, 1, 0.
            for (int entryIndex = flowAndUserEntryCol.ObjectList.Count; entryIndex > 0; entryIndex--)
            {
              // RefreshTargets hands back the entry's flow info; entries whose flow container is
              // KBA202 are dropped, and a null flowInfo keeps the entry.
              entryObj = flowAndUserEntryCol.ObjectList[entryIndex - 1];

               ( (IBinderCommands)BinderDataStore).RefreshTargets(this.TitleID, entryObj, ((ICommonObject)entryObj).Key, out flowInfo);

              if (flowInfo != null && flowInfo.ContainerKey.Trim().ToUpper() == reportSectKba202)
              {
                flowAndUserEntryCol.ObjectList.Remove(entryObj);
              }
            }
          }

          // Same backward pruning pass, applied to the internal-control flow entries.
          flowAndUserEntryCol = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "IntCtrlFlowfindingsUserEntry");

          if (flowAndUserEntryCol != null && flowAndUserEntryCol.ObjectList.Count > 0)
          {
            for (int entryIndex = flowAndUserEntryCol.ObjectList.Count; entryIndex > 0; entryIndex--)
            {
              entryObj = flowAndUserEntryCol.ObjectList[entryIndex - 1];

              ( (IBinderCommands)BinderDataStore).RefreshTargets(this.TitleID, entryObj, ((ICommonObject)entryObj).Key, out flowInfo);

              if (flowInfo != null && flowInfo.ContainerKey.Trim().ToUpper() == reportSectKba202)
              {
                flowAndUserEntryCol.ObjectList.Remove(entryObj);
              }
            }
          }


          // When a KBA201 workpaper exists, findings go into its findingsUserEntry collection and
          // the method returns before the KBA103/KBA104 extraction below.
          if (this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(this.TitleID, "PRIMARYMAJORCONTAINERLIST", reportSectKba201) != null)
          {
            userEntryCol = BinderDataStore.GetCollection("PRIMARYMAJORCONTAINERLIST", this.TitleID, "COMMON", reportSectKba201, "findingsUserEntry");

            foreach (IObject kba202FindingUserEntryObj in kba202FindingUserEntryCol.ObjectList)
            {
              // Both target collections are fetched again on every iteration. A finding is copied
              // only when its key is in neither SignificantMattersUserEntry nor
              // InternalControlDeficienciesUserEntry, and a null collection counts as not
              // containing it.
              flowAndUserEntryCol = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "SignificantMattersUserEntry");
              if ( (flowAndUserEntryCol == null || flowAndUserEntryCol.ObjectList.SearchBasedOnKey(kba202FindingUserEntryObj.Key) == null))
              {

                  flowAndUserEntryCol = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "InternalControlDeficienciesUserEntry");
                  if (flowAndUserEntryCol == null || flowAndUserEntryCol.ObjectList.SearchBasedOnKey(kba202FindingUserEntryObj.Key) == null)
                  {

                      entryObj = userEntryCol.ObjectList.SearchBasedOnKey(kba202FindingUserEntryObj.Key);

                      // An entry already under this key is left as it is, so repeated runs add no
                      // duplicates and overwrite no edits.
                      if (entryObj == null)
                      {
                        // The finding key serves as both NewObject arguments. The object is
                        // flagged as a new user entry and BuildRule runs before it is added to the
                        // list.
                        entryObj = userEntryCol.NewObject(kba202FindingUserEntryObj.Key, kba202FindingUserEntryObj.Key);
                        entryObj.IsUserEntry = true;
                        entryObj.CustomizationStatus = CustomizeStatus.New;
                        entryObj.BuildRule();
                        userEntryCol.ObjectList.Add(entryObj);

                        // Description and finding type are copied only after the object is in the
                        // list.
                        entryObj.SearchCellsBasedOnKey("description").Value = kba202FindingUserEntryObj.SearchCellsBasedOnKey("description").Value;
                        entryObj.SearchCellsBasedOnKey("FindingType").Value = kba202FindingUserEntryObj.SearchCellsBasedOnKey("FindingType").Value;

                      }
                  }
              }

            }
            return;
          }

          // Prefers the persisted customized KBA103 collections and falls back to the live binder
          // collections when either is null.
          flowAndUserEntryCol = this.BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA103", this.TitleID, "SigFlowfindingsUserEntry");
          userEntryCol = this.BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA103", this.TitleID, "SignificantMattersUserEntry");

          if (flowAndUserEntryCol == null)
          {
            flowAndUserEntryCol = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "SigFlowfindingsUserEntry");
          }

          if (userEntryCol == null)
          {
            userEntryCol = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "SignificantMattersUserEntry"); 
          }

          // First pass: findings go into significant matters.
          this.ExtractFromFindingFlowToUserEntry(kba202FindingUserEntryCol, flowAndUserEntryCol, userEntryCol);


          // Second pass uses the KBA104 internal-control collections with the same
          // persistent-then-live fallback.
          flowAndUserEntryCol = this.BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA104", this.TitleID, "IntCtrlFlowfindingsUserEntry");
          userEntryCol = this.BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA104", this.TitleID, "InternalControlDeficienciesUserEntry");

          if (flowAndUserEntryCol == null)
          {
            flowAndUserEntryCol = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "IntCtrlFlowfindingsUserEntry");
          }

          if (userEntryCol == null)
          {
            userEntryCol = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "InternalControlDeficienciesUserEntry"); 
          }

          this.ExtractFromFindingFlowToUserEntry(kba202FindingUserEntryCol, flowAndUserEntryCol, userEntryCol);
        }
      }
      catch (Exception ex)
      {
        // Errors are traced and swallowed; callers get no signal that the resolution stopped
        // partway.
        GaldalinTrace.WriteException(ex);
      }
    }



    /// <summary>
    /// For each finding whose key is in flowCol, creates a matching entry in userEntryCol by
    /// copying the flow entry's properties. A finding missing from flowCol is added only as a
    /// significant matter. Keys already in userEntryCol are skipped.
    /// </summary>
    protected virtual void ExtractFromFindingFlowToUserEntry(IObjectCollection findingUserEntryCol, IObjectCollection flowCol, IObjectCollection userEntryCol)
    {
      try {
       

        IObject userEntryObj = null;
        IObject existedUserEntryObj = null;

        foreach (IObject findingUserEntryObj in findingUserEntryCol.ObjectList)
        {
          if ( flowCol.ObjectList.SearchBasedOnKey(findingUserEntryObj.Key) != null)
          {
            

              // The flow entry found here is the copy source; the new user entry takes its key.
              existedUserEntryObj = flowCol.ObjectList.SearchBasedOnKey(findingUserEntryObj.Key);
              if (existedUserEntryObj != null)
              {

                  userEntryObj = userEntryCol.ObjectList.SearchBasedOnKey(existedUserEntryObj.Key);

                  // Only a missing entry is created and filled; an existing one is never
                  // overwritten.
                  if (userEntryObj == null)
                  {
                    userEntryObj = userEntryCol.NewObject(existedUserEntryObj.Key, existedUserEntryObj.Key);
                    userEntryObj.IsUserEntry = true;
                    userEntryObj.CustomizationStatus = CustomizeStatus.New;
                    userEntryObj.BuildRule();
                    userEntryCol.ObjectList.Add(userEntryObj);

                    existedUserEntryObj = flowCol.ObjectList.SearchBasedOnKey(findingUserEntryObj.Key);

                    if (existedUserEntryObj != null)
                    {
                      // Copies only the properties the new object already has after BuildRule;
                      // source properties with no counterpart are ignored.
                      foreach (IObjectProperty objProp in existedUserEntryObj.PropertyList)
                      {
                        if (userEntryObj.PropertyList.SearchBasedOnKey(objProp.Key) != null)
                        {
                          userEntryObj.PropertyList.SearchBasedOnKey(objProp.Key).Value = objProp.Value;
                        }
                      }

                      // After the copy, "source" is blanked, so a value carried over from the flow
                      // entry does not remain.
                      if (userEntryObj.PropertyList.SearchBasedOnKey("source") != null)
                      {
                        userEntryObj.PropertyList.SearchBasedOnKey("source").Value = string.Empty;
                      }
                    }

                  }

              }
          }
          else if (findingUserEntryObj.SearchCellsBasedOnKey("FindingType") != null && findingUserEntryObj.SearchCellsBasedOnKey("FindingType").Value.Trim().ToUpper() == "Significant Matter".Trim().ToUpper() && userEntryCol.Key.Trim().ToUpper() == "SignificantMattersUserEntry".Trim().ToUpper())
          {
            // Reached only for findings absent from flowCol whose FindingType is "Significant
            // Matter" (trimmed, case-insensitive) while the target is SignificantMattersUserEntry.
            // On the KBA104 pass, such findings are therefore not added.
            userEntryObj = userEntryCol.ObjectList.SearchBasedOnKey(findingUserEntryObj.Key);

            if (userEntryObj == null)
            {
              userEntryObj = userEntryCol.NewObject(findingUserEntryObj.Key, findingUserEntryObj.Key);
              userEntryObj.IsUserEntry = true;
              userEntryObj.CustomizationStatus = CustomizeStatus.New;
              userEntryObj.BuildRule();
              userEntryCol.ObjectList.Add(userEntryObj);

              // Only the description is copied here, whereas the KBA201 path also copies
              // FindingType.
              userEntryObj.SearchCellsBasedOnKey("description").Value = findingUserEntryObj.SearchCellsBasedOnKey("description").Value;
            }
            
          }
        }
      }
      catch (Exception ex)
      {
        // Exceptions are traced and swallowed, so entries created before a failure remain in
        // userEntryCol.
        GaldalinTrace.WriteException(ex);
      }
    }


    /// <summary>
    /// Rewrites the property value when it points at the KBA202 workpaper; a null or empty value
    /// leaves it unchanged.
    /// </summary>
    protected virtual void CheckForKBA202InRiskWorkpaperIdentified(IObjectProperty workpaperIdentifiedProp)
    {
      try {
        string reportSectBase = "KBA202"; // Report Section Reference value
        string reportSectKba201 = "KBA201"; // Report Section Reference value

        string reportSexKba502 = "KBA502";

        WorkpaperDataStore workpaperDataStore = null;

        if (string.IsNullOrEmpty(workpaperIdentifiedProp.Value) == false)
        {
          // For the "wpidentifiedinfo" key, the value is a serialized record, and the workpaper is
          // looked up by its major container list and binding key.
          if (Galdalin.KnowledgeCoach.Interface.ExtentionMethods.IsStringEqual(workpaperIdentifiedProp.Key, "wpidentifiedinfo"))
          {
            WorkpaperIdentifiedInRisk wpInfo = new WorkpaperIdentifiedInRisk();
            wpInfo.Deserialize(workpaperIdentifiedProp.Value);

            workpaperDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(this.TitleID, wpInfo.DataBindingInfo.MajorContainerList, wpInfo.DataBindingInfo.DataBindingKey);
          }
                
          // If that lookup is skipped or fails, the raw value itself is used as the key into
          // WorkpaperDataStores.
          if (workpaperDataStore == null)
          {
            workpaperDataStore = BinderDataStore.WorkpaperDataStores[workpaperIdentifiedProp.Value];
          }

          // Only a workpaper bound to KBA202 is redirected; any other target keeps its value.
          if (workpaperDataStore != null && workpaperDataStore.DataBindingInfo.DataBindingKey.Trim().ToUpper() == reportSectBase)
          {
            workpaperDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(this.TitleID, "PRIMARYMAJORCONTAINERLIST", reportSectKba201);

            if (workpaperDataStore == null)
            {
              // KBA502 is the fallback when the title has no KBA201 workpaper; if neither exists,
              // the value stays unchanged.
              workpaperDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(this.TitleID, "PRIMARYMAJORCONTAINERLIST", reportSexKba502);
            }

            if (workpaperDataStore != null)
            {
              // The value becomes the plain instance ID string, not a serialized record, even when
              // it held one before.
              workpaperIdentifiedProp.Value = workpaperDataStore.InstanceID.ToString();
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Failures, including a bad serialized value, are traced only, and the property keeps
        // whatever value it had.
        GaldalinTrace.WriteException(ex);
      }
    }
  }
}
