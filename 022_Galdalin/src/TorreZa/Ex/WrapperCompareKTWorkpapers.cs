using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using A = Microsoft.Office.Interop.Word;
using Word = Microsoft.Office.Interop.Word;

using Galdalin.TorreZa.Compare;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.DataAccess;
using Galdalin.Engagement.Common;
using Galdalin.Engagement.Ex.Helper.Resources;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.OfficeInterop;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Ex
{
  /// <summary>
  /// This class is used as an interface to the Compare project from the 
  /// Office Main project used by both Word and Excel.
  /// </summary>
  [Guid("FA82203C-5F24-49A0-AA68-CC489F57C56A")]
  [ComDefaultInterface(typeof(IWrapperCompareKTWorkpapers))]
  public partial class WrapperCompareKTWorkpapers : IWrapperCompareKTWorkpapers
  {
    #region Power Pack for Built-In Methods

    /// <summary>
    /// Creates the Delta data for the legacy Customization functionality 
    /// and stores it in the Workpaper via the Data Island.
    /// </summary>
    /// <param name="sModifiedFile">Path to the input Universal File (Workpaper).</param>
    public void CreateDelta(string sModifiedFile)
    {
      // The three flags come from the "keepAnswers", "keepComments" and
      // "mergePriorRowCustomization" document properties. Boolean.Parse accepts only "True" or
      // "False", ignoring case and surrounding spaces. Any other value throws and is logged, and
      // no delta is created.
      using (FunctionTimer ft = new FunctionTimer())
      {
        try
        {
          DsoFileWrapper objDSO = new DsoFileWrapper();
          bool bKeepAnswer = Boolean.Parse(objDSO.GetCustomDocumentProperty(
            sModifiedFile, "keepAnswers").ToString());
          bool bKeepComment = Boolean.Parse(objDSO.GetCustomDocumentProperty(
            sModifiedFile, "keepComments").ToString());
          bool bMergeCustomization = Boolean.Parse(objDSO.GetCustomDocumentProperty(
            sModifiedFile, "mergePriorRowCustomization").ToString());

          CreateDelta(sModifiedFile, bKeepAnswer, bKeepComment, bMergeCustomization);
        }
        catch (System.Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
      }
    }

    /// <summary>
    /// Creates the Delta data for the legacy Customization functionality 
    /// and stores it in the Workpaper via the Data Island.
    /// </summary>
    /// <param name="sModifiedFile">Path to the input Universal File (Workpaper).</param>
    /// <param name="bKeepAnswer">If TRUE any prior Answers will be preserved.</param>
    /// <param name="bKeepComment">If TRUE any prior Comments will be preserved.</param>
    /// <param name="bMergeCustomization">If TRUE any User Defined rows will be preserved.</param>
    public void CreateDelta(string sModifiedFile, bool bKeepAnswer,
      bool bKeepComment, bool bMergeCustomization)
    {
      // Just call the more generic version of this method,
      // where the Original workpaper will be discovered automatically.
      try
      {
        // An empty original path makes the general overload find the template itself.
        CreateDelta(string.Empty, sModifiedFile, bKeepAnswer, bKeepComment, bMergeCustomization);
      }
      catch (System.Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
    }

    /// <summary>
    /// Creates the Delta data for the legacy Customization functionality 
    /// and stores it in the Workpaper via the Data Island.
    /// </summary>
    /// <param name="sOriginalFile">Path to the Original Universal File (Workpaper).</param>
    /// <param name="sModifiedFile">Path to the input/output Universal File (Workpaper).</param>
    /// <param name="bKeepAnswer">If TRUE any prior Answers will be preserved.</param>
    /// <param name="bKeepComment">If TRUE any prior Comments will be preserved.</param>
    /// <param name="bMergeCustomization">If TRUE any User Defined rows will be preserved.</param>
    public void CreateDelta(string sOriginalFile, string sModifiedFile,
      bool bKeepAnswer, bool bKeepComment, bool bMergeCustomization)
    {
      using (new FunctionTimer(3))
      {
        try
        {
          CompareKTWorkpaper objCompare = new CompareKTWorkpaper();
          XmlNode nodeDelta = null;
          // Pending status is read before the version-one handling and the cached-object read
          // below run against the same file.
          bool bIsCustomizationPending = IsCustomizationPending(sModifiedFile);

          // Handle Version 1 Workpapers
          CommIHandler objHandler = new CommIHandler();
          objHandler.HandleVersionOneWorkpapers(sModifiedFile);

          objCompare.ReadWorkpaperCachedObject(sModifiedFile);
          // An existing delta is reused only while customization is pending. Its Keep flags are
          // overwritten with the current arguments. In every other case a new delta is generated
          // from the template.
          if (objCompare.DeltaXMLData != null && bIsCustomizationPending)
          {
            nodeDelta = objCompare.DeltaXMLData;
            ((System.Xml.XmlElement)(nodeDelta)).SetAttribute("KeepAnswer", bKeepAnswer.ToString());
            ((System.Xml.XmlElement)(nodeDelta)).SetAttribute("KeepComment", bKeepComment.ToString());
            ((System.Xml.XmlElement)(nodeDelta)).SetAttribute("KeepCustomization", bMergeCustomization.ToString());
          }
          else
          {
            // Only read in the Template Cache object if it does not exist. This is important
            // in order to handle mid-point paste modified sections.
            if (objCompare.TemplateXMLData == null)
            {
              // sOriginalFile must not be null, because Trim is called on it. Empty or whitespace
              // starts template discovery. If discovery also returns empty, the method returns and
              // no delta is written.
              if (sOriginalFile.Trim() == string.Empty)
                sOriginalFile = DiscoverTemplate(sModifiedFile);
              if (sOriginalFile.Trim() == string.Empty)
                return;
              objCompare.ReadTemplateCachedObject(sOriginalFile);
            }
            XmlDocument oXmlDoc = new XmlDocument();
            // GenerateDelta must run before XML, which serializes the generated delta into
            // oXmlDoc.
            objCompare.GenerateDelta(bKeepAnswer, bKeepComment, bMergeCustomization);
            nodeDelta = objCompare.XML(ref oXmlDoc);
          }

          // Reset the CustomizationPending Attribute for the new Customization Feature
          ((System.Xml.XmlElement)(nodeDelta)).SetAttribute("ResetCustomization", true.ToString());

          // The delta is written back into the modified file, so that file is both input and
          // output.
          objCompare.SetDeltaToDataIsland(sModifiedFile, nodeDelta);
        }
        catch (System.Exception ex)
        {
          // All failures are logged and swallowed. Callers get no signal that no delta was
          // written.
          GaldalinTrace.WriteException(ex);
        }
      }
    }

    /// <summary>
    /// Sets the 1.0 Delta RTF data onto the Delta data island from the Workpaper. Intended to
    /// be called from the Save handler. This is important for mid-point paste modified sections.
    /// </summary>
    /// <param name="sWorkpaperFile">Path to the input workpaper.</param>
    public void SetDeltaRTFFromWorkpaper(string sWorkpaperFile)
    {
      using (new FunctionTimer(3))
      {
        try
        {
          CompareKTWorkpaper objCompare = new CompareKTWorkpaper();

          // Declare the Word Objects and Variables.
          Word._Application objApp = null;
          Word.Document objDocument = null;
          object objPath = sWorkpaperFile;
          object objReadOnly = null;
          object objMissing = System.Reflection.Missing.Value;
          XmlNode nodeDelta = null;
          nodeDelta = objCompare.GetDeltaFromDataIsland(sWorkpaperFile);

          // Word is started only when a delta exists and its HasFormatCustomization attribute
          // parses as true. If the attribute is missing, a NullReferenceException is thrown and
          // logged.
          if (nodeDelta != null &&
            Boolean.Parse(nodeDelta.Attributes["HasFormatCustomization"].InnerText))
          {
            // Create a Word Application.
            objApp = new Word.ApplicationClass();
            try
            {
              // Fire up Application and Document silently.
              Mutex mutexInsert = KtMutexHelper.SetInsertWorkpaper(sWorkpaperFile);
              // The insert mutex is held only while Documents.Open runs. It is released in the
              // finally even if Open throws.
              try
              {
                objReadOnly = false;
                objApp.Visible = false;
                // objReadOnly is passed in the twelfth slot, which is Visible, so the document
                // opens hidden. The ReadOnly slot keeps its default.
                objDocument = objApp.Documents.Open(
                  ref objPath, ref objMissing, ref objMissing, ref objMissing,
                  ref objMissing, ref objMissing, ref objMissing, ref objMissing,
                  ref objMissing, ref objMissing, ref objMissing, ref objReadOnly,
                  ref objMissing, ref objMissing, ref objMissing, ref objMissing);
              }
              finally
              {
                mutexInsert.ReleaseMutex();
              }

              // Give Word time to finish loading...
              WaitForWord(objDocument);
              // The other overload fills nodeDelta from the open document. Nothing is written to
              // the file until Word has quit.
              SetDeltaRTFFromWorkpaper(nodeDelta, objDocument);

              using (new ScopeTimer("Closing Word Doc"))
              {
                // objReadOnly is reused as the SaveChanges argument for both Close and Quit, so
                // Word never saves the workpaper.
                objReadOnly = A.WdSaveOptions.wdDoNotSaveChanges;
                objApp.ActiveWindow.Close(ref objReadOnly, ref objMissing);
                objDocument = null;
              }
              using (new ScopeTimer("Closing Word"))
              {
                object originalFormat = A.WdOriginalFormat.wdWordDocument;
                object routeDocument = false;
                objApp.Quit(
                    ref objReadOnly,
                    ref originalFormat,
                    ref routeDocument);
                // Clearing objApp stops the finally from quitting Word a second time.
                objApp = null;
              }
            }
            finally
            {
              // Does nothing once the normal path has quit Word and cleared objApp.
              WordLibrary.QuitWordInstance(ref objApp);
            }

            // Allow time for shutdown...
            System.Threading.Thread.Sleep(100);
            // The delta is written only after Word has closed without saving, so the Word session
            // cannot overwrite it.
            objCompare.SetDeltaToDataIsland(sWorkpaperFile, nodeDelta);
          }
        }
        catch (System.Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
      }
    }

    /// <summary>
    /// Helper to discover if Word has actually completely loaded...
    /// </summary>
    /// <param name="wdDoc">The Word Document object.</param>
    public static void WaitForWord(Word._Document wdDoc)
    {
      // Force Word to read in the document
      // NOTE: This might fail at first attempt, that's why we'll
      // sleep for a while if it fails (max 10 seconds until giving up)
      using (new FunctionTimer()) 
      {
        // After the tenth failure the method returns normally. Callers cannot tell whether Word
        // finished loading.
        for (int nRetry = 0; nRetry < 10; nRetry++)
        {
          try
          {
            // Reading Name is a cheap COM call that throws while Word is still busy. The first
            // success ends the loop.
            string sName = wdDoc.Name;
            break;
          }
          catch (System.Exception ex)
          {
            GaldalinTrace.WriteException(ex);
            try { System.Threading.Thread.Sleep(1000); }
            catch
            {
              // Ignore the sleep error.
            }
          }
        }
      }
    }

    /// <summary>
    /// Transfers Delta data island between 2 Workpapers.
    /// </summary>
    /// <param name="sSourceWorkpaperFile">Path to Source Workpaper Universal File.</param>
    /// <param name="sTargetWorkpaperFile">Path to Target Workpaper Universal File.</param>
    public void TransferDelta(string sSourceWorkpaperFile, string sTargetWorkpaperFile)
    {
      using (new FunctionTimer(3))
      {
        try
        {
          CompareKTWorkpaper objCompare = new CompareKTWorkpaper();
          XmlNode nodeDelta = objCompare.GetDeltaFromDataIsland(sSourceWorkpaperFile);
          // Failures on either workpaper are logged and not rethrown.
          objCompare.SetDeltaToDataIsland(sTargetWorkpaperFile, nodeDelta);
        }
        catch (System.Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
      }
    }

    /// <summary>
    /// Calls out to the file system to discover the latest template title based 
    /// on user-supplied input workpaper.
    /// </summary>
    /// <param name="sWorkpaperFile">The path to the input workpaper.</param>
    /// <returns>The path to the latest template,
    /// WORKPAPER if none was discovered but the user chose to use the prior year workpaper,
    /// or CANCEL otherwise.</returns>
    public string DiscoverLatestTemplate(string sWorkpaperFile)
    {
      using (new FunctionTimer())
      {
        try
        {
          DiscoveredKTTemplateList discoveredTemplates =
              KTTemplateInfoCache.Singleton.DiscoverTemplate(sWorkpaperFile, true);
          // With no template, the user is asked: OK returns "WORKPAPER" and Cancel falls through
          // to "CANCEL". With one template, it is returned without asking. With several, the user
          // picks one in a dialog.
          if (discoveredTemplates.Count == 0)
          {
            // if a template wasn't discovered, ask the user if they would like to use
            // the prior year workpaper instead.
            DialogResult dr = MessageBox.Show(
                "A more recent TorreZa workpaper is not available in the selected directory. " +
                "Would you like to use the prior year workpaper?",
                Galdalin.Engagement.Ex.Helper.Resources.Resources.APPLICATION_CAPTION,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dr == DialogResult.OK)
              return "WORKPAPER";
          }
          else if (discoveredTemplates.Count == 1)
            return discoveredTemplates[0].FullPath;
          else
          {
            frmChooseTemplate dlg = new frmChooseTemplate(discoveredTemplates);
            if (DialogResult.OK == dlg.ShowDialog())
              return dlg.SelectedKTTemplateInfo.FullPath;
          }
        }
        catch (System.Exception exc)
        {
          GaldalinTrace.WriteException(exc);
        }
        // "CANCEL" is also returned after any exception, so a failure looks the same as a user
        // cancel.
        return "CANCEL";
      }
    }

    /// <summary>
    /// Calls out to the file system to discover the latest template title based 
    /// on user-supplied Guid's and Release Date.
    /// </summary>
    /// <param name="sWorkpaperFile">The path to the input workpaper.</param>
    /// <param name="sWpTitleGuid">The Title Guid to check against.</param>
    /// <param name="sWpTemplateGuid">The Template Guid to check against.</param>
    /// <param name="sWpTitleReleaseDate">The ReleaseDate to check against.</param>
    /// <returns>The path to the latest template.</returns>
    public string DiscoverLatestTemplateForDisplay(string sWorkpaperFile,
      string sWpTitleGuid, string sWpTemplateGuid, string sWpTitleReleaseDate)
    {
      using (new FunctionTimer())
      {
        try
        {
          GaldalinTrace.WriteLine("Workpaper File : " + sWorkpaperFile);
          GaldalinTrace.WriteLine("Title Guid : " + sWpTitleGuid);
          GaldalinTrace.WriteLine("Template Guid : " + sWpTemplateGuid);
          DiscoveredKTTemplateList discoveredTemplates =
              KTTemplateInfoCache.Singleton.DiscoverTemplate(
                  sWorkpaperFile, sWpTitleGuid, sWpTemplateGuid, sWpTitleReleaseDate, true, false);
          // The list's ToString is the display text. A blank result is replaced by the explanatory
          // message, and an exception returns empty.
          string sDiscoveredTemplate = discoveredTemplates.ToString();
          if (sDiscoveredTemplate.Trim() == string.Empty)
            sDiscoveredTemplate = "The template version cannot be displayed in the workpaper properties " +
                                "task pane because the template is not found OR the cache is still building.";
          return sDiscoveredTemplate;
        }
        catch (System.Exception ex)
        {
          GaldalinTrace.WriteException(ex);
          return string.Empty;
        }
      }
    }

    /// <summary>
    /// Calls out to the file system to discover the template title based on user-supplied
    /// input workpaper.
    /// </summary>
    /// <param name="sWorkpaperFile">The path to the input workpaper.</param>
    /// <returns>The path to the discovered template or string.Empty if
    /// none was discovered.</returns>
    public string DiscoverTemplate(string sWorkpaperFile)
    {
      using (new FunctionTimer())
      {
        try
        {
          DiscoveredKTTemplateList discoveredTemplates =
              KTTemplateInfoCache.Singleton.DiscoverTemplate(sWorkpaperFile, false);
          // The first discovered entry wins. Empty means none was found or discovery threw.
          return (discoveredTemplates.Count > 0) ? discoveredTemplates[0].FullPath : string.Empty;
        }
        catch (System.Exception exc)
        {
          GaldalinTrace.WriteException(exc);
          return string.Empty;
        }
      }
    }

    /// <summary>
    /// Calls out to the file system to discover the template title based on user-supplied
    /// input Workpaper Title and Template Release date properties. 
    /// </summary>
    /// <param name="sWorkpaperFile">The path to the input workpaper.</param>
    /// <param name="sWpTitleGuid">The Title Guid to check against.</param>
    /// <param name="sWpTemplateGuid">The Template Guid to check against.</param>
    /// <param name="sWpTitleReleaseDate">The ReleaseDate to check against.</param>
    /// <returns>The path to the discovered template or string.Empty if
    /// none was discovered.</returns>
    public string DiscoverTemplateForDisplay(string sWorkpaperFile,
      string sWpTitleGuid, string sWpTemplateGuid, string sWpTitleReleaseDate)
    {
      using (new FunctionTimer())
      {
        try
        {
          GaldalinTrace.WriteLine("Workpaper File : " + sWorkpaperFile);
          GaldalinTrace.WriteLine("Title Guid : " + sWpTitleGuid);
          GaldalinTrace.WriteLine("Template Guid : " + sWpTemplateGuid);
          DiscoveredKTTemplateList discoveredTemplates =
              KTTemplateInfoCache.Singleton.DiscoverTemplate(
                  sWorkpaperFile, sWpTitleGuid, sWpTemplateGuid, sWpTitleReleaseDate, false, false);
          // This differs from the latest-template variant only in the fifth argument passed to
          // DiscoverTemplate.
          string sDiscoveredTemplate = discoveredTemplates.ToString();
          if (sDiscoveredTemplate.Trim() == string.Empty)
            sDiscoveredTemplate = "The template version cannot be displayed in the workpaper properties " +
                                "task pane because the template is not found OR the cache is still building.";
          return sDiscoveredTemplate;
        }
        catch (System.Exception exc)
        {
          GaldalinTrace.WriteException(exc);
          return string.Empty;
        }
      }
    }

    /// <summary>
    /// Sets the Has Customization CDP on the supplied workpaper.
    /// </summary>
    /// <param name="sWorkpaperFile">The path to the input workpaper.</param>
    /// <param name="bIsPriorYearWorkpaper">Flag will indicate whether the workpaper
    /// is prior or current year.</param>
    public void SetCustomizationCDP(string sWorkpaperFile, bool bIsPriorYearWorkpaper)
    {
      using (new FunctionTimer())
      {
        try
        {
          DsoFileWrapper objDSO = new DsoFileWrapper();
          // The has-delta property is always set to true. That is what makes
          // IsCustomizationPending report true for this file.
          objDSO.SetCustomDocumentProperty(sWorkpaperFile,
              WorkpaperMetaData.CDP_WP_HASDELTA, true);
        }
        catch (System.Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
      }
    }

    /// <summary>
    /// Queries the custom doc properties to see if CDP has delta is false.
    /// </summary>
    /// <param name="sWorkpaperFile">The path to the input workpaper.</param>
    /// <returns>Returns true if has delta is true, else false.</returns>
    public bool IsCustomizationPending(string sWorkpaperFile)
    {
      using (new FunctionTimer())
      {
        try
        {
          DsoFileWrapper objDSO = new DsoFileWrapper();
          object objHasDelta = objDSO.GetCustomDocumentProperty(
              sWorkpaperFile, WorkpaperMetaData.CDP_WP_HASDELTA);
          // A missing property gives false. An unparsable value throws inside the try, is logged,
          // and also gives false.
          if (objHasDelta != null)
            return bool.Parse(objHasDelta.ToString());
        }
        catch (System.Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
        return false;
      }
    }

    /// <summary>
    /// Checks to see if the specified workpapers in KTWorkpaperListXML can have
    /// templates discovered for them. The Compare UI will call this method
    /// as it fills its Workpaper data structures.
    /// <returns>A modified KTWorkpaperListXML with the KTWorkpaper
    /// nodes transformed to have a TemplateFound attribute, which is
    /// either "True" or "False", which gives a clean indication of whether
    /// or not the template is missing.</returns>
    /// </summary>
    /// <param name="sKTWorkpaperListXML">KTWorkpaperListXML child of KTWorkpaperResults</param>
    public string ValidateTemplateFiles(string sKTWorkpaperListXML)
    {
      using (new FunctionTimer())
      {
        try
        {
          XmlDocument objXmlDoc = new XmlDocument();
          XmlNodeList nodes = null;
          string sFullPath = string.Empty;
          bool bFound = false;
          DsoFileWrapper objDSO = new DsoFileWrapper();

          objXmlDoc.LoadXml(sKTWorkpaperListXML);
          // Only direct KTWorkpaper children of the root element are checked.
          nodes = objXmlDoc.DocumentElement.SelectNodes("KTWorkpaper");
          foreach (XmlElement node in nodes)
          {
            // A node without FullPath throws, and the whole input is returned unchanged.
            sFullPath = node.Attributes["FullPath"].InnerText;
            // Nodes whose file does not exist get no TemplateFound attribute at all.
            if (File.Exists(sFullPath))
            {
              object objHasEmbeddedTemplate = objDSO.GetCustomDocumentProperty(
                  sFullPath, WorkpaperMetaData.CDP_WP_HASTEMPLATEEMBEDDED);
              bFound = true;
              // An embedded template counts as found without a search. If the property is missing
              // or false, the method falls back to file-system discovery.
              if (objHasEmbeddedTemplate == null ||
                  !bool.Parse(objHasEmbeddedTemplate.ToString()))
                bFound = DiscoverTemplate(sFullPath).Trim() != string.Empty;
              // bool.ToString yields "True" or "False", as the documented contract requires.
              node.SetAttribute("TemplateFound", bFound.ToString());
            }
          }
          return objXmlDoc.OuterXml;
        }
        catch (System.Exception exc)
        {
          GaldalinTrace.WriteException(exc);
          // On failure the input is returned unchanged, and any attributes already added are
          // discarded.
          return sKTWorkpaperListXML;
        }
      }
    }

    /// <summary>
    /// This goes through the system clipboard: it replaces whatever is there and then clears it.
    /// Clipboard calls need an STA thread.
    /// </summary>
    public string GetRTF(Microsoft.Office.Interop.Word.Range wdRange, Word.Document objDocument)
    {
      using (new FunctionTimer())
      {
        try
        {
          string sDelta = string.Empty;
          // Example: if the last sentence ends at 120 and the range has 30 characters, the copied
          // range is 90 to 119. The End - 1 leaves out the final character.
          Object Count = wdRange.Sentences.Last.End - 1;
          Object Size = wdRange.Sentences.Last.End -
            wdRange.Characters.Count;
          Word.Range rng = objDocument.Range(ref Size, ref Count);
          // After InsertParagraphAfter, rng grows to include the new paragraph, so the copy ends
          // with a paragraph mark. This also changes the document.
          rng.InsertParagraphAfter();
          rng.Copy();
          sDelta = Clipboard.GetText(TextDataFormat.Rtf);
          try { Clipboard.Clear(); }
          catch (System.Exception ex)
          {
            GaldalinTrace.WriteException(ex);
          }
          return sDelta;
        }
        catch (System.Exception)
        {
          // Any failure returns an empty string without being traced.
          return string.Empty;
        }
      }
    }

    /// <summary>
    /// Checks the format of the file that was passed in to determine if it is a valid Workpaper.
    /// </summary>
    /// <param name="sWorkpaperFile">The full path of the workpaper to check.</param>
    /// <returns></returns>
    public bool IsValidWorkpaper(string sWorkpaperFile)
    {
      try
      {
        // Only a ".doc" extension, in any case, is accepted, so ".docx" returns false. A null path
        // throws, is logged, and returns false.
        if (sWorkpaperFile.Trim() != string.Empty)
        {
          string sExtension = Path.GetExtension(sWorkpaperFile);
          switch (sExtension.Trim().ToUpper())
          {
            case ".DOC":
              return true;
          }
        }
      }
      catch (System.Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      return false;
    }

    #endregion
  }
}
