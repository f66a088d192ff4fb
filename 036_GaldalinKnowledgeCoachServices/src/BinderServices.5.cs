/*
 * Runs binder maintenance and workpaper-reference actions for the host application, and every
 * public method catches and traces its own exceptions instead of throwing them. The compatibility
 * check gathers workpapers flagged as incompatible, asks the user to confirm, and then deletes
 * them or updates their title IDs. The reference handlers resolve a stored or looked-up workpaper
 * instance ID and either open that workpaper through the host interface or, after several checks,
 * create it. The editor-right helpers ask the host whether the current user may edit a workpaper,
 * and other methods build on them for linked and KBA502 workpapers. Binding details for a new
 * workpaper pass to the host through three ClientServices keys that are set just before creation
 * and reset just after.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Collections;
using Galdalin.CommonLibrary.Serialization;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonControls.Dialogs;
using Galdalin.CommonControls;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Galdalin.KnowledgeCoach.Services.UI;
using Galdalin.KnowledgeCoach.Services.PersistentData;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.WorkpaperManager;
using System.Reflection;
using Galdalin.KnowledgeCoach.Services.UI.Dialogs;

namespace Galdalin.KnowledgeCoach.Services
{
  public partial class BinderServices : IKCService
  {
    #region Compatibility Check Code
    /// <summary>
    /// Returns false if the user cancels the incompatibility dialog or if any exception is thrown,
    /// and true once every listed workpaper has been processed. Steps that finished before an
    /// exception are not undone.
    /// </summary>
    public Boolean DoCompatibilityCheck(string binderID, string binderPath, BaseWorkpaperDefinitionList addOnWorkpapers, Boolean IsFromInsertWorkpaper, Dictionary<string,string> latestTitlesList)
    {
      using (var ft = new FunctionTimer())
      {
        try
        {
          string compatibilityCheckResult = string.Empty;
          ProgressBarUI objProgress = null;
          int objCount = 0;
          var workpapers = new BaseWorkpaperDefinitionList();
          var collectionOfFailedWorkpapers = new BaseWorkpaperDefinitionList();
          IBinderFunctionsForKC objHostProgram = Factory.GetHostAppIntefaceObject();
          // Binder info holding the ID and path, used later to update title IDs in persistent
          // storage.
          Galdalin.KnowledgeCoach.Interface.BinderInfo objBinderInfo = new global::Galdalin.KnowledgeCoach.Interface.BinderInfo(binderID, string.Empty, binderPath, string.Empty);

          //Get the RF relational setting (Update Remote Files Option) from Application Data
          String updateRFSetting = DataRetentionSettings.GetUpdateWorkpaperDefaultRFSettings().ToString();

          // Get the titles that needs compatibility check.
          GetBinderWorkpaperCompatibility(binderID, addOnWorkpapers, out workpapers, latestTitlesList);

          //Pull out all the incompatible workpaper from the incoming workpaper collection.
          if(workpapers!=null && workpapers.Count>0)
          {
            // Incompatible entries from the checked binder list go into the list shown to the
            // user. They are still deleted later in the main loop.
            foreach(BaseWorkpaperDefinition objWorkpaperInfo in workpapers)
            {
              if(objWorkpaperInfo.IsWorkpaperInCompatible == true) 
              {
                collectionOfFailedWorkpapers.Add(objWorkpaperInfo);
              }
            }
          }

          //Pull out all the incompatible workpaper from the incoming workpaper collection.
          if (addOnWorkpapers != null)
          {
            // Add-on workpapers are only shown in the dialog. The deletion loop below walks only
            // the checked binder list, so add-on entries are never deleted here.
            foreach (BaseWorkpaperDefinition objWorkpaperInfo in addOnWorkpapers)
            {
              if (objWorkpaperInfo.IsWorkpaperInCompatible == true)
              {
                collectionOfFailedWorkpapers.Add(objWorkpaperInfo);
              }
            }
          }

          // The dialog appears only when at least one entry is flagged. Cancel returns before any
          // deletion or title update, so the binder stays unchanged.
          if (collectionOfFailedWorkpapers.Count > 0)
          {
            //Show the list of incompatible workpapers before going ahead.
            //This will fail only when the Binder is opened/inserted for the first time .
            IncompatibleWorkpapers frmIncompatibleWPUI = new IncompatibleWorkpapers(collectionOfFailedWorkpapers);
            
            if (frmIncompatibleWPUI.ShowDialog() == DialogResult.Cancel)
            {
              return false;
            }
          }

          // Show Progress bar only if something needs change
          if (workpapers.IsNull()==false && workpapers.Count > 0)
          {
            // Progress runs from 1 to the number of workpapers in steps of 1. For example, with 5
            // workpapers the bar advances once per workpaper up to 5.
            objProgress = new ProgressBarUI();
            objProgress.ResetProgressStatus(1, workpapers.Count, 1);
            // With exactly one workpaper the window is not shown, and the loop below skips
            // updating it for the same count.
            if (workpapers.Count != 1) { objProgress.Show(); }
          }
  
          // Each workpaper takes at most one branch. An incompatible one is removed, and an
          // upgraded title gets its new title ID, but only when this call does not come from
          // workpaper insertion.
          foreach(BaseWorkpaperDefinition objWpInfo in workpapers)
          {
            // delete incompatiable workpapers
            if(objWpInfo.IsWorkpaperInCompatible) 
            {
              // Removes the workpaper from the binder first, then asks the host, if one exists, to
              // move it to the incompatible folder.
              DeleteWorkPaper(binderID, string.Empty, binderPath, objWpInfo.InstanceID.ToString(), String.Empty);
              //Moves workpaper to incompatible  folder or deletes the workpaper altogether.
              if (objHostProgram != null) {
                  objHostProgram.SendWorkpaperToIncompatibleFolder(binderID, objWpInfo.InstanceID.ToString());
              }
            }
            else if (objWpInfo.IsTitleUpgraded == true && IsFromInsertWorkpaper == false)
            {
              // The stored title ID is updated and passed the user's current editor right for that
              // instance. The volatile copy is then synced from persistent data so both agree.
              DataStorage.UpdateWorkpaperTitleID(objBinderInfo, objWpInfo.InstanceID, objWpInfo.TitleID,IsUserHasCurrentEditorRight(objBinderInfo.ID,objWpInfo.InstanceID.ToString()));
              // Sync volatile with persistent
              ClientServices.SyncWorkpaperFromPersistentToVolatile(binderID, objWpInfo.InstanceID.ToString());
            }
            // Counts every processed workpaper, whichever branch it took, so the bar reaches the
            // total.
            objCount++;
            if(workpapers.Count!=1) 
            { 
              objProgress.UpdateProgressStatus(objCount); 
            }
          }
          return true;
        }
        catch(Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
       
        return false;
      }
    }
    #endregion


    #region "public interface function defination [ IHostServices ]"
    /// <summary>
    /// The static copy comes from the workpaper manager. The copy's custom document property
    /// marking it as a KC document is then set to false, whatever result the manager returned.
    /// </summary>
    public bool CreateStaticWorkpaper(string workPaperFilePath, string staticWorkpaperFilePath)
    {
      using (var ft = new FunctionTimer())
      {
        try
        {
          WorkpaperManager.WorkpaperManager objWorkpaperManager = new Galdalin.KnowledgeCoach.WorkpaperManager.WorkpaperManager();
          bool result = objWorkpaperManager.CreateStaticWorkpaper(workPaperFilePath, staticWorkpaperFilePath);

          //FB#14202 - Static Custom data propery Tagging
          SetCustomDataProperty(staticWorkpaperFilePath, CustomDocProperties.CDP_IsKCDocument, bool.FalseString, CDPTypes.Text);

          // Returns the manager's result. If creation or the property write throws, the method
          // returns false.
          return result;
        }
        catch(Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
        return false;
      }
    }
    #endregion

    #region IKCWorkpaperReferenceHandler Members

    public WorkpaperReferenceDetail InsertWorkpaperReference(string binderID, string workpaperInstanceID, string wpRefID)
    {
      using (var ft = new FunctionTimer())
      {
        try
        {
          // The picker dialog uses the host interface and the binder, so the user chooses from
          // that binder's workpapers.
          InsertWorkPaperReference frmWPReference = new InsertWorkPaperReference(global::Galdalin.KnowledgeCoach.Interface.Factory.GetHostAppIntefaceObject(), binderID);

          // Only OK builds a reference. Any other dialog result, or an exception, returns null.
          if (frmWPReference.ShowDialog() == DialogResult.OK)
          {

            // The new reference keeps the caller's reference ID and takes the target's instance
            // ID, name and index from the dialog's selection. Its link type is the workpaper
            // reference table.
            WorkpaperReferenceDetail objwrDetail = new WorkpaperReferenceDetail();
            WorkpaperReferenceDetailList objwDetailList = new WorkpaperReferenceDetailList();
            objwrDetail.ReferenceID = wpRefID;
            objwrDetail.InstanceID = frmWPReference.SelectedWorkpaperInstanceID;
            objwrDetail.WorkpaperName = frmWPReference.SelectedWorkaperName;
            objwrDetail.ReferenceLinkType = ReferenceLinkType.WPRefTable;
            objwrDetail.WorkpaperIndex = frmWPReference.SelectedWorkaperIndex;
            objwDetailList.Add(objwrDetail);

            // Stores the one-element list against the source workpaper before returning the same
            // detail to the caller.
            ClientServices.UpdateWorkpaperReference(binderID, workpaperInstanceID, objwDetailList);

            return objwrDetail;
          }
        }
        catch(Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
        return null;
      }
    }

    public void InsertWorkpaperReference(string binderID, string workpaperInstanceID, string workPaperRefernceTag, string wpRefID)
    {
      using (var ft = new FunctionTimer())
      {
        try
        {
          WorkpaperReferenceDetail objwrDetail = new WorkpaperReferenceDetail();
          objwrDetail.ReferenceID = wpRefID;
          objwrDetail.WorkpaperReferenceTag = workPaperRefernceTag;
          objwrDetail.ReferenceLinkType = ReferenceLinkType.WPRefTable;
        }
        catch(Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
      }
    }
    /// <summary>
    /// Opens the workpaper that a stored reference points to. If that target is gone, it finds it
    /// again by reference tag and title, or it creates and links a new one.
    /// </summary>
    public void OpenWorkpaperReference(string binderID, string workPaperInstanceID, string tileIDForNewWp, string wpRefID)
    {
      using (var ft = new FunctionTimer())
      {
        try
        {
          WorkpaperReferenceDetail objwrDetail = null;
          string wpInstanceID = string.Empty;

          IBinderFunctionsForKC objHostProgram = Factory.GetHostAppIntefaceObject();
          IBinderInfo binderinfo = new global::Galdalin.KnowledgeCoach.Interface.BinderInfo(binderID, string.Empty, string.Empty, string.Empty);

          // Without a stored reference for this reference ID nothing happens.
          objwrDetail = ClientServices.GetWorkpaperReference(binderID, workPaperInstanceID, wpRefID);
          if (objwrDetail != null)
          {
            string bindingKey = objwrDetail.WorkpaperIndex;
            string referenceTag = objwrDetail.WorkpaperReferenceTag;
            // Reference tag and binding key are passed by ref, so the later lookup and creation
            // use whatever values GetWorkpaperName leaves in them.
            string workpaperName = GetWorkpaperName(tileIDForNewWp, ref referenceTag, ref bindingKey, false);

            // A stored instance ID that no longer has workpaper info in the binder is cleared, so
            // the target gets resolved again below rather than opened.
            if (objwrDetail.InstanceID.Trim() != string.Empty)
            {
              if (DataStorage.GetWorkpaperInfo(binderinfo, new Guid(objwrDetail.InstanceID)) == null)
              {
                objwrDetail.InstanceID = string.Empty;
              }
            }

            if (string.IsNullOrEmpty(objwrDetail.InstanceID))
            {
              // The lookup returns a comma-separated list. For example, "a,b" splits into two IDs
              // and the user must choose one, where cancelling ends the call. A single value such
              // as "a" is used directly.
              string[] instanceIDarray = ClientServices.GetWorkpaperInstanceIDBasedOnReferenceTagAndTitleID(binderID, tileIDForNewWp, referenceTag, bindingKey).Split(',');
              if (instanceIDarray.Length > 1)
              {
                ChooseInstanceID dialog = new ChooseInstanceID(instanceIDarray,objHostProgram, binderID);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                  objwrDetail.InstanceID = dialog.SelectedInstanceID;
                }
                else
                {
                  return;
                }
              }
              else
              {
                if (instanceIDarray.Length > 0)
                {
                  objwrDetail.InstanceID = instanceIDarray[0];
                }
              }
            }

            // Still no target, so a new workpaper is needed. The gates run in a fixed order:
            // finalized binder, Manager right, user confirmation, shared file room, then licence,
            // and any failing gate returns without changes.
            if (string.IsNullOrEmpty(objwrDetail.InstanceID))
            {
                IBinderFunctionsForKC objHostForFinalizeCheck = Factory.GetHostAppIntefaceObject();
                if (objHostForFinalizeCheck != null && objHostForFinalizeCheck.IsBinderFinalized(binderID))
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_WpRef_BinderFinalized"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

              // Licence setup for this binder and title must come before the Manager right and
              // licence checks that follow.
              SetupLicense(binderID, tileIDForNewWp);

              if (!Factory.GetLicenceCheck().CheckUserRight(UserRights.Manager))
              {
                MessageBox.Show(ResourceHelper.GetString("Msg_WpRef_NoRightToCreateWP"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
              }

              if (MessageBox.Show(ResourceHelper.GetString("Msg_WpRef_WpNotPresent"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
              {
                return;
              }

              if (CommonFunctions.IsSharedFileRoom)
              {
                  MessageBox.Show("Knowledge Coach workpapers cannot be inserted in a shared file room", ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK);
                  return;
              }

              if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.InsertWorkpaper, true))
              {
                return;
              }

              // If the content library has no definition for this tag and title, the title is
              // swapped for the title family's primary title before creation.
              if(ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(referenceTag, tileIDForNewWp) == null)
              {
                  // Workpaper could not be found for title ID in the Indexing key.
                  // Get the Primary title ID from reference tag and try again.
                  tileIDForNewWp = GetPrimaryTitleAmongTitleFamily(binderinfo.ID, tileIDForNewWp);
              }

              // The binding key, binding name and full-name flag are placed in shared info for the
              // host's creation call to read.
              ClientServices.SetInfo("BINDINGKEYFORCREATEWORKPAPER", bindingKey);
              ClientServices.SetInfo("BINDINGNAMEFORCREATEWORKPAPER", workpaperName);
              ClientServices.SetInfo("ISFULLBINDINGNAMENAME", true.ToString());
              objwrDetail.InstanceID = objHostProgram.CreateWorkpaper(binderID, referenceTag, tileIDForNewWp);
              
              // Reset right after creation, so later workpaper creations do not inherit this
              // binding.
              ClientServices.SetInfo("BINDINGKEYFORCREATEWORKPAPER", string.Empty);
              ClientServices.SetInfo("BINDINGNAMEFORCREATEWORKPAPER", string.Empty);
              ClientServices.SetInfo("ISFULLBINDINGNAMENAME", false.ToString());

              // An empty ID from the host is traced as a warning and ends the call before any
              // reference is saved.
              if (objwrDetail.InstanceID.Trim() == string.Empty)
              {
                GaldalinTrace.WriteLine("**** Warning : Workpaper Instance ID is returned empty from Auto App.");  
                return;
              }
              else
              {
                GaldalinTrace.WriteLine("Instance ID : " + objwrDetail.InstanceID + " returned from Auto App.");  
              }

              // The new instance ID is saved into the source workpaper's reference, so the next
              // call opens it directly.
              WorkpaperReferenceDetailList objwDetailList = new WorkpaperReferenceDetailList();
              objwDetailList.Add(objwrDetail);
              ClientServices.UpdateWorkpaperReference(binderID, workPaperInstanceID, objwDetailList);
              // The open prompt appears only when the new workpaper's info can be read back.
              // Otherwise the reference is saved silently.
              WorkpaperInformation objwi = GetBinderWorkPaperInfo(objwrDetail.InstanceID, binderID);
              if (objwi != null)
              {
                if (MessageBox.Show(string.Format(ResourceHelper.GetString("Msg_WpRef_RefSuccessfullyInserted"), objwi.WorkpaperName), ResourceHelper.GetMessageCaption(), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                  OpenWorkPaperInstance(binderID, objwrDetail.InstanceID, objHostProgram);
                }
              }
            }
            else
            {
                // The resolved or stored target exists, so it is opened straight away with no
                // prompts.
                OpenWorkPaperInstance(binderID, objwrDetail.InstanceID, objHostProgram);
            }                
          }
        }
        catch(Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
      }
    }

      /// <summary>
      /// Opens a workpaper by title, reference tag and binding key, with no stored reference
      /// involved. An empty reference tag does nothing. Unlike the reference-ID version, it checks
      /// neither the finalized state nor the Manager right before creating.
      /// </summary>
      public void OpenWorkpaperReferenceCCW(string binderID, string titleID, string workPaperReferenceTag, string bindingKey)
      {
          using (var ft = new FunctionTimer())
          {
              try
              {
                  string wpInstanceID = string.Empty;
                  
                  IBinderFunctionsForKC objHostProgram = global::Galdalin.KnowledgeCoach.Interface.Factory.GetHostAppIntefaceObject();
                  if (!string.IsNullOrEmpty(workPaperReferenceTag))
                  {
                      string workpaperName = GetWorkpaperName(titleID, ref workPaperReferenceTag, ref bindingKey, false);
                      // Same comma-separated lookup: several IDs prompt a choice, and cancelling
                      // exits.
                      string[] instanceIDarray = ClientServices.GetWorkpaperInstanceIDBasedOnReferenceTagAndTitleID(binderID, titleID, workPaperReferenceTag, bindingKey).Split(',');
                      if (instanceIDarray.Length > 1)
                      {
                          ChooseInstanceID dialog = new ChooseInstanceID(instanceIDarray, objHostProgram, binderID);
                          if (dialog.ShowDialog() == DialogResult.OK)
                          {
                              wpInstanceID = dialog.SelectedInstanceID;
                          }
                          else
                          {
                              return;
                          }
                      }
                      else
                      {
                          if (instanceIDarray.Length > 0)
                          {
                              wpInstanceID = instanceIDarray[0];
                          }
                      }

                      // An empty ID means the workpaper is not in the binder, so the user is asked
                      // whether to insert it.
                      if (string.IsNullOrEmpty(wpInstanceID))
                      {
                          if (MessageBox.Show("The selected workpaper is not currently in the open Engagement binder. Would you like to insert it now?", ResourceHelper.GetMessageCaption(), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                          {
                              return;
                          }

                          if (CommonFunctions.IsSharedFileRoom)
                          {
                              MessageBox.Show("Knowledge Coach workpapers cannot be inserted in a shared file room", ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK);
                              return;
                          }

                          // Licence setup here comes after the shared file room check and before
                          // the licence check.
                          SetupLicense(binderID, titleID);

                          if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.InsertWorkpaper, true))
                          {
                              return;
                          }

                          // Binding details are set in shared info only for the duration of the
                          // host's create call, then reset.
                          ClientServices.SetInfo("BINDINGKEYFORCREATEWORKPAPER", bindingKey);
                          ClientServices.SetInfo("BINDINGNAMEFORCREATEWORKPAPER", workpaperName);
                          ClientServices.SetInfo("ISFULLBINDINGNAMENAME", true.ToString());
                          wpInstanceID = objHostProgram.CreateWorkpaper(binderID, workPaperReferenceTag, titleID);
                          
                          ClientServices.SetInfo("BINDINGKEYFORCREATEWORKPAPER", string.Empty);
                          ClientServices.SetInfo("BINDINGNAMEFORCREATEWORKPAPER", string.Empty);
                          ClientServices.SetInfo("ISFULLBINDINGNAMENAME", false.ToString());
                          
                          if (wpInstanceID.Trim() == string.Empty)
                          {
                              GaldalinTrace.WriteLine("**** Warning : Workpaper Instance ID is returned empty from Auto App.");
                              return;
                          }
                          else
                          {
                              GaldalinTrace.WriteLine("Instance ID : " + wpInstanceID + " returned from Auto App.");
                          }

                          // Offers to open the new workpaper only if its info can be read back
                          // from the binder.
                          WorkpaperInformation objwi = GetBinderWorkPaperInfo(wpInstanceID, binderID);
                          if (objwi != null)
                          {
                              if (MessageBox.Show(string.Format("{0} was successfully inserted into the binder. Would you like to open it now?", objwi.WorkpaperName), "ProSystem fx Knowledge Coach", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                              {
                                  OpenWorkPaperInstance(binderID, wpInstanceID, objHostProgram);
                              }
                          }
                      }
                      else
                      {
                          OpenWorkPaperInstance(binderID, wpInstanceID, objHostProgram);
                      }
                  }
              }
              catch (Exception ex)
              {
                  GaldalinTrace.WriteException(ex);
              }
          }
      }

    /// <summary>
    /// A null interface argument is replaced by the factory's host interface. If that is also null,
    /// nothing is opened.
    /// </summary>
    public void OpenWorkPaperInstance(string binderID, string instanceID, IBinderFunctionsForKC hostAppInterface)
    {
      using (var ft = new FunctionTimer())
      {
        try
        {
          if (hostAppInterface == null)
          {
            hostAppInterface = Factory.GetHostAppIntefaceObject();
          }
          if (hostAppInterface != null)
          {
            hostAppInterface.OpenWorkpaper(binderID, instanceID);
          }
        }
        catch(Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
      }
    }
    /// <summary>
    /// Lets the user pick any referenced workpaper in the binder and opens it on OK.
    /// </summary>
    public void OpenWorkpaperReference(string binderID)
    {
      using (var ft = new FunctionTimer())
      {
        try
        {
          IBinderFunctionsForKC objHostProgram = global::Galdalin.KnowledgeCoach.Interface.Factory.GetHostAppIntefaceObject();
          OpenWorkPaperReference frmReferences = new OpenWorkPaperReference(binderID, objHostProgram);
          if (frmReferences.ShowDialog() == DialogResult.OK)
          {
            objHostProgram.OpenWorkpaper(binderID, frmReferences.SelectedWorkPaperInstanceId);
          }
        }
        catch(Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
      }
    }
    #endregion

    #region IKCWorkpaperReferenceHandler Members

    public void InsertARMLink(string binderID, string workpaperInstanceID, string linksource, string wpRefID)
    {
      using (var ft = new FunctionTimer())
      {
        try
        {
          WorkpaperReferenceDetail objwrDetail = new WorkpaperReferenceDetail();
          objwrDetail.ReferenceID = wpRefID;
          objwrDetail.Link = linksource;
          objwrDetail.ReferenceLinkType = ReferenceLinkType.ARMTable;
        }
        catch(Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
      }
    }

    #endregion

    #region KCLicense

    /// <summary>
    /// The licence arrives as XML. It is deserialized, and the integer is cast directly to the
    /// check module enum before the typed overload runs.
    /// </summary>
    public bool IsLicenceAvailable(string licenceXML, int kcCheckModule, string titleID)
    {
      using (var ft = new FunctionTimer())
      {
        try
        {
          KCLicense license = new KCLicense();
          license.Deserialize(licenceXML);
          return IsLicenceAvailable(license, (KCLicenceCheckModule)kcCheckModule, titleID);
        }
        catch(Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
        return false;
      }
    }

    /// <summary>
    /// The licence check object is first loaded with this licence and title, and then asked about
    /// the module. Both calls go to the object the factory returns.
    /// </summary>
    public bool IsLicenceAvailable(KCLicense availableLicence, KCLicenceCheckModule kcCheckModule, string titleID)
    {
      using (var ft = new FunctionTimer())
      {
        try
        {
          Factory.GetLicenceCheck().SetupLicence(availableLicence, titleID);
          return Factory.GetLicenceCheck().IsLicenceAvailable(kcCheckModule);
        }
        catch(Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
        return false;
      }
    }

    #endregion
    #region Editor Rights

    /// <summary>
    /// Returns true when no host interface exists and false when any exception occurs. An ID that
    /// is not a valid GUID throws a FormatException, so it also yields false.
    /// </summary>
    public static bool IsUserHasCurrentEditorRight(string binderID, string wpInstanceID)
    {
      try
      {
        IBinderFunctionsForKC objHostProgram = Factory.GetHostAppIntefaceObject();
        if (objHostProgram != null)
        {
          bool hasRight = false;
          // In a shared file room no host query runs, so hasRight stays false.
          if (!CommonFunctions.IsSharedFileRoom)
          {
            hasRight = objHostProgram.GetCurrentEditorRights(CommonFunctions.GetLocalDBServerPath(), new Guid(binderID), new Guid(wpInstanceID));
            if (!hasRight)
            {
              // Without current editor rights, the user is still allowed when the workpaper does
              // not exist in the local database. For example, no rights and no local record gives
              // true, while no rights and a local record gives false.
              hasRight = !objHostProgram.IsWorkpaperExist(CommonFunctions.GetLocalDBServerPath(), new Guid(binderID), new Guid(wpInstanceID));
            }
          }

          return hasRight;
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
        return false;
      }
      return true;
    }



    /// <summary>
    /// True when a KBA502 instance ID is found for this title and container key, and false when the
    /// lookup returns null or empty. It also returns true when no host interface exists or an
    /// exception occurs.
    /// </summary>
    public bool IsBinderContainsKBA502(string binderID, string titleID, string majorContainerListKey)
    {
      using (var ft = new FunctionTimer())
      {
        try
        {
          IBinderFunctionsForKC objHostProgram = Factory.GetHostAppIntefaceObject();
          if (objHostProgram != null)
          {
            string pWPInstanceID = ClientServices.GetKBA502WorkpaperInstanceId(binderID, titleID, majorContainerListKey);
            GaldalinTrace.WriteLine("502 Instance ID : " + pWPInstanceID);

            return !string.IsNullOrEmpty(pWPInstanceID);
          }
        }
        catch (Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
        return true;
      }
    }

    public bool IsUserHasCurrentEditorRightForKBA502(string binderID, string titleID, string majorContainerListKey)
    {
      using (var ft = new FunctionTimer())
      {
        // Debug builds skip the check and always allow.
        if (IsDebugBuild) { return true; }

        try
        {
          string pWPInstanceID = ClientServices.GetKBA502WorkpaperInstanceId(binderID, titleID, majorContainerListKey);
          GaldalinTrace.WriteLine("502 Instance ID : " + pWPInstanceID);
          // With no KBA502 instance found the method returns true, so the right is only checked
          // against an existing workpaper.
          if (!String.IsNullOrEmpty(pWPInstanceID.Trim()))
          {
            return IsUserHasCurrentEditorRight(binderID, pWPInstanceID);
          }
        }
        catch (Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
        return true;
      }
    }

    #endregion

    #region ICommonFunctions Members

    /// <summary>
    /// Waits only when the shared service reports this binder as existing. Otherwise it just traces
    /// and returns at once.
    /// </summary>
    public void CheckAndWaitForOpenBinderFromWM(Guid binderGuid)
    {
      using (var ft = new FunctionTimer(string.Format("Binder Guid : {0}", binderGuid)))
      {
        string strBinderID = binderGuid.ToString();
        if(ClientServices.IsBinderExists(strBinderID, false))
        {
          GaldalinTrace.WriteLine("Shared Service running for this Binder.");
          ClientServices.CheckAndWaitForOpenBinder(strBinderID);
        }
        else
        {
          GaldalinTrace.WriteLine("Shared Service NOT running for this Binder.");
        }
      }
    }
    #endregion
    #region RiskAudit Program  Linking with Risk

    /// <summary>
    /// Checks every workpaper linked to the risk in the program step and collects those the user
    /// cannot edit. True means none were collected, and any exception returns false.
    /// </summary>
    public static bool IsUserHasCurrentEditorRightForLinkedRiskAuditProgram(string binderId,string titleID, string riskName, bool showMessage)
    {
      using (new FunctionTimer())
      {
        try
        {
          List<string> wpList = ClientServices.GetWorkpapersForLinkedRiskInProgramStep(binderId, titleID, riskName);
          List<string> instanceIDList = new List<string>();
          foreach (string instanceID in wpList)
          {
            if (!IsUserHasCurrentEditorRight(binderId, instanceID))
            {
              instanceIDList.Add(instanceID);
            }
          }
          if (instanceIDList.Count == 0)
          {
            return true;
          }
          else
          {
            // The message lists the names of the blocked workpapers, one per line, taken from the
            // binder's full workpaper info. IDs missing from that info are left out, and no
            // message appears without a host.
            if (showMessage)
            {
              IBinderFunctionsForKC objHostProgram = Factory.GetHostAppIntefaceObject();
              string workpaperName = string.Empty;

              if (objHostProgram != null)
              {
                string wkpInfo = ClientServices.GetBinderInformation(binderId, "binderpath");                
                String WPInfoString = objHostProgram.GetAllWorkpaperInfoWithNoAutoApp(CommonFunctions.GetLocalDBServerPath(), new Guid(binderId));
                WorkpaperInformationList wpListWithInfo = new WorkpaperInformationList();
                wpListWithInfo.DeSerialize(WPInfoString);

                foreach (string instanceID in instanceIDList)
                {
                  WorkpaperInformation wpi = wpListWithInfo.GetWorkpaperByInstanceID(instanceID);
                  if (wpi != null)
                  {
                    workpaperName += wpi.WorkpaperName + Environment.NewLine;
                  }
                }

                MessageBox.Show(ResourceHelper.GetString("Msg_KBA502_NonCE_Name_Change") + Environment.NewLine + Environment.NewLine + workpaperName, ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);

              }
            }
            // False is returned whether or not the message was shown.
            return false;
          }
        }
        catch (Exception ex)
        {
          GaldalinTrace.WriteException(ex);
          return false;
        }
      
      }
    }

    #endregion
    #region ICommonFunctions Members

    /// <summary>
    /// Falls back to the literal label when there is no host or an exception occurs. An empty
    /// instance ID instead yields the empty string from GetIndexAndNameOfWorkpaper.
    /// </summary>
    public string GetIndexAndNameOfKBA502(string binderID, string titleID, string majorContainerListKey)
    {
      using (var ft = new FunctionTimer())
      {
        try
        {
          IBinderFunctionsForKC objHostProgram = Factory.GetHostAppIntefaceObject();
          if (objHostProgram != null)
          {
            string pWPInstanceID = ClientServices.GetKBA502WorkpaperInstanceId(binderID, titleID, majorContainerListKey);
            GaldalinTrace.WriteLine("502 Instance ID : " + pWPInstanceID);
            return GetIndexAndNameOfWorkpaper(binderID, pWPInstanceID);
          }
        }
        catch (Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }

        return "KBA-502";
      }
    }

    /// <summary>
    /// Builds a display label from the binder's full workpaper info list, fetched fresh from the
    /// local database on each call.
    /// </summary>
    public string GetIndexAndNameOfWorkpaper(string binderID, string strWorkPaperInstanceID)
    {
      using (var ft = new FunctionTimer())
      {
        try
        {
          IBinderFunctionsForKC objHostProgram = Factory.GetHostAppIntefaceObject();
          // A null host or a blank instance ID skips the lookup and returns the empty string.
          if (objHostProgram != null && !string.IsNullOrEmpty(strWorkPaperInstanceID.Trim()))
          {            
           var objWPDefinition = new WorkpaperDefination();
          
            string WPInfoString = string.Empty;
            string wkpInfo = ClientServices.GetBinderInformation(binderID, "binderpath");
            WPInfoString = objHostProgram.GetAllWorkpaperInfoWithNoAutoApp(CommonFunctions.GetLocalDBServerPath(), new Guid(binderID));
            WorkpaperInformationList wpListWithInfo = new WorkpaperInformationList();
            wpListWithInfo.DeSerialize(WPInfoString);
            
            WorkpaperInformation wpi = wpListWithInfo.GetWorkpaperByInstanceID(strWorkPaperInstanceID);
            if (wpi != null)
            {
              // With no index only the name is returned. For example, an empty index with name
              // "Planning" gives "Planning".
              if(string.IsNullOrEmpty(wpi.WorkpaperIndex))
              {
                return wpi.WorkpaperName;
              }
              // Index and name joined by one space. For example, index "B-1" with name "Planning"
              // gives "B-1 Planning".
              return wpi.WorkpaperIndex.ToString() + " " + wpi.WorkpaperName;
            }
          }
        }
        catch (Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }

        // Reached when the instance is not in the list, the lookup is skipped, or an exception is
        // caught.
        return string.Empty;
      }
    }
    #endregion
  }

}
