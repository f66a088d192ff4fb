using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Infragistics.Excel;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using global::MELRILIX.CommonUIFramework.Controls;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Configuration;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.Diagnostics.CodeAnalysis;
using Melrilix.Galdalin.ResourceLibrary;
using global::MELRILIX.CommonUIFramework.Controls.PDFHelper;
using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Static helpers shared by grid, dialog and configuration code; the static constructor reads
    /// the multi-select dropdown section once, so later edits to that section are not seen until
    /// the process restarts.
    /// </summary>
    public static class Utility
    {        
        #region Constants

        // Load configuration for drill down from config file to _complexLookUpNVCollection on static constructor
        private static NameValueCollection _complexLookUpNVCollection;
        /// <summary>
        /// Constant variable for MultiSelectDropdownConfiguration
        /// </summary>
        private const string MULTISELECTDROPDOWNSECTION = "MultiSelectDropdownConfiguration";
        #endregion

       
        /// <summary>
        /// Static Constructor
        /// </summary>
        static Utility()
        {
            // The cast yields null when the section is missing or not a NameValueCollection, and
            // GetConfigKeyValue then throws on any non-empty key.
            _complexLookUpNVCollection = ConfigurationManager.GetSection(MULTISELECTDROPDOWNSECTION) as NameValueCollection;
        }

        /// <summary>
        /// Controls window’s interaction to user e.g. input form keyboard or mouse. 
        /// Enables or disables window if second parameter is set to true or false
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="bEnable"></param>
        /// <returns></returns>
       [DllImport("user32.dll", EntryPoint = "EnableWindow"),SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass"),
    SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible")]
        public static extern bool EnableWindow(IntPtr hWnd, bool bEnable);
        /// <summary>
        /// This function is used to provide the resources of the particular resource type
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        [
            SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static string GetResources(GridContextMenuItem resourceName)
        {
            // An enum value with no case below leaves this empty string as the result, so callers
            // get a blank label rather than an exception.
            var KeyName = string.Empty;
            
            try
            {
                // Labels always come from the English resource class, whatever the current UI
                // culture is.
                switch (resourceName)
                {
                    case GridContextMenuItem.ExportMenuItem:
                        KeyName = Resources_en_us.ExportMenuItem;
                        break;
                    case GridContextMenuItem.ColumnExportMenuItem:
                        KeyName = Resources_en_us.ColumnExportMenuItem;
                        break;
                    case GridContextMenuItem.PrintMenuItem:
                        KeyName = Resources_en_us.PrintMenuItem;
                        break;
                    case GridContextMenuItem.PreviewMenuItem:
                        KeyName = Resources_en_us.PreviewMenuItem;
                        break;
                    
                    case GridContextMenuItem.FindMenuItem:
                        KeyName = Resources_en_us.FindMenuItem;
                        break;                   
                    case GridContextMenuItem.SortMenuItem:
                        KeyName = Resources_en_us.SortMenuItem;
                        break;

                    case GridContextMenuItem.SortMenuItemAscending:
                        KeyName = Resources_en_us.SortMenuItemAscending;
                        break;

                    case GridContextMenuItem.SortMenuItemDescending:
                        KeyName = Resources_en_us.SortMenuItemDescending;
                        break;
                    case GridContextMenuItem.ColumnSelectionMenuItem:
                        KeyName = Resources_en_us.ColSelectionMenuItem;
                        break;
                    case GridContextMenuItem.GroupbyFieldMenuItem:
                        KeyName = Resources_en_us.GroupFieldMenuItem;
                        break;
                    case GridContextMenuItem.UnGroupFieldMenuItem:
                        KeyName = Resources_en_us.UnGroupFieldMenuItem;
                        break;
                    case GridContextMenuItem.UnGroupAllMenuItem:
                        KeyName = Resources_en_us.UnGroupAllMenuItem;
                        break;

                    case GridContextMenuItem.HideColumnMenuItem:
                        KeyName = Resources_en_us.HideMenuItem;
                        break;

                    case GridContextMenuItem.UnHideColumnMenuItem:
                        KeyName = Resources_en_us.UnHideMenuItem;
                        break;
                }
            }
            catch (Exception ex)
            {
                // HandleException has an empty body, so any failure here still returns whatever
                // KeyName held at that point.
                HandleException(ex);
            }
            return KeyName;

        }

        /// <summary>
        /// Handles the exception
        /// </summary>
        /// <param name="ex"></param>
        public static void HandleException(Exception ex)
        {
            
        }


        /// <summary>
        /// Recursive method to get all data records of drill down datagrid
        /// </summary>
        /// <param name="allDataRecordColl"></param>
        /// <param name="records"></param>
        [
          SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", 
            Justification = "TODO: Review suppression.")]
        public static void GetAllDataRecordsofGrid(IList<Record> allDataRecordColl, IList<Record> records)
        {
            // Records are appended depth-first in display order: a data record comes before its
            // own children, and group rows themselves are never added.
            foreach (Record record in records)
            {
                if (record is GroupByRecord)
                {
                    // Group rows are only containers, so their visible children are walked instead
                    // of the group row being collected.
                    GetAllDataRecordsofGrid(allDataRecordColl, record.ViewableChildRecords);
                }
                else if (record is DataRecord && record.Index != -1)
                {
                    // Index -1 is excluded, so only records with a real position in their
                    // collection are collected.
                    allDataRecordColl.Add(record);
                    // Fix for records not being shown even when drill down is enabled by default
                    if (record.HasChildren)
                    {
                        // Child records are collected as well, so drill-down rows appear after
                        // their parent even when drill-down is enabled by default.
                        GetAllDataRecordsofGrid(allDataRecordColl, record.ViewableChildRecords);
                    }
                }
            }
        }
         
        /// <summary>
        /// Function that returns the ImageSource
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static ImageSource GetIcon(string path)
        {
            try
            {
                // Only the first frame of the icon file is returned; a missing file, a bad path or
                // a non-icon file gives null instead of an exception.
                return new IconBitmapDecoder(new Uri(path, UriKind.RelativeOrAbsolute), BitmapCreateOptions.None, BitmapCacheOption.Default).Frames[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converts the string gif path (Taken from ICON mapping) to the Image control.
        /// </summary>
        /// <param name="imagePath">The image path.</param>
        /// <returns></returns>
        public static Image GetImage(string imagePath)
        {
            // BeginInit and EndInit bracket the property setters so the bitmap is decoded once
            // with all of these settings applied.
            var imageSource = new BitmapImage();
            imageSource.BeginInit();
            // The path is always taken as relative, so an absolute path makes the Uri constructor
            // throw.
            imageSource.UriSource = new Uri(imagePath, UriKind.Relative);
            // Decoding at 16 pixels wide keeps the aspect ratio and saves memory for small
            // menu-sized images.
            imageSource.DecodePixelWidth = 16;
            // OnLoad reads the whole image during EndInit, so the file is not held open after this
            // returns.
            imageSource.CacheOption = BitmapCacheOption.OnLoad;
            imageSource.EndInit();
            return new Image { Source = imageSource };
        }

        
        /// <summary>
        /// Serializes the specified serilizable object.
        /// </summary>
        /// <param name="serilizableObject">The serilizable object.</param>
        /// <param name="typeOfObject">The type of object.</param>
        /// <returns></returns>
        public static string XMLSerialize(Object serilizableObject, Type typeOfObject)
        {
            try
            {
                string strData = "";
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    #region StreamWriter & XmlSerializer
                    // Actual object serialize code
                    XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                    XmlSerializer serializer = new XmlSerializer(typeOfObject);
                    // The serializer writes straight to the stream; the XmlTextWriter above is
                    // never used for output.
                    serializer.Serialize(memoryStream, serilizableObject);

                    // For converting memorystream to string, we convert it to UTF8
                    // and then get the string from UTF8
                    StreamReader readerStream = new StreamReader(memoryStream, Encoding.UTF8);
                    // reinitialize to 0th location  as we need to read from its begining.
                    memoryStream.Seek(0, SeekOrigin.Begin);
                    // Reading starts from the rewound position, so the result holds the full XML
                    // document, including any UTF-8 preamble written by the serializer.
                    strData = readerStream.ReadToEnd();

                    #endregion
                }
                // Any serialization error is rethrown unchanged by the catch below, keeping its
                // stack trace.
                return strData;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Deserializes the specified xmldata.
        /// </summary>
        /// <param name="xmldata">The xmldata.</param>
        /// <param name="typeOfObject">The type of object.</param>
        /// <returns></returns>
        public static object XMLDeSerialize(string xmldata, Type typeOfObject)
        {
            try
            {
                object returnObject;
                string xmlString = xmldata;

                // for converting string to memory stream we need to first get the memory stream
                // object from the string, to do that we need to first find the UTF8 encoded bytes
                // and pass then to the memorystream object constructor.
                using (MemoryStream memoryStream = new MemoryStream(new UTF8Encoding().GetBytes(xmlString)))
                {
                    #region StreamWriter & XmlSerializer
                    // Actual code to deserilize from file
                    XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                    // here we cannot directly use memory stream here to Streamwriter, as memory sream is a seekable  
                    // string. it should be finally converted to UTF8 encoding in oreder to be readable as string to serilizer.
                    XmlSerializer serializer = new XmlSerializer(typeOfObject);
                    // The string is turned into UTF-8 bytes first so the serializer reads from a
                    // stream; malformed XML or a type mismatch throws an
                    // InvalidOperationException.
                    returnObject = serializer.Deserialize(memoryStream);
                    #endregion

                }
                return returnObject;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Gets the paretnt window.
        /// </summary>
        /// <param name="val">The val.</param>
        /// <returns></returns>
        [
          SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", 
            Justification = "TODO: Review suppression.")]
        public static object GetParetntWindow(object val)
        {
            // Returned for anything that is not a FrameworkElement, so a ContentElement or a
            // detached element gives null.
            object objParent = null;
            if (val == null)
            {
                return val;
            }
            // Check if it is a Window
            if (val is FrameworkElement)
            {
                // Walks the logical Parent chain upward and stops at the first Window; an element
                // with no Window above it ends at a null parent.
                if (((FrameworkElement)val) is Window)
                {
                    return val;
                }
                else
                {
                    // Not a Window, continue in the loop
                    return Utility.GetParetntWindow(((FrameworkElement)val).Parent);
                }
            }
            // default
            return objParent;
        }

        /// <summary>
        /// Gets the configuration section as a name value collection
        /// </summary>
        /// <param name="sectionName"></param>
        /// <param name="Key"></param>
        /// <returns></returns>
        public static NameValueCollection GetSectionsFromConfigurationManager(string sectionName, string Key)
        {
            // The Key parameter is not used; only the section name decides the result.
            if (String.IsNullOrEmpty(sectionName))
                return null;
            // simply fetch section from ConfigurationManager
            return ConfigurationManager.GetSection(sectionName) as NameValueCollection;

        }

        /// <summary>
        /// Gets the value of the given key from the multi select dropdown configuration section
        /// </summary>
        /// <param name="keyName"></param>
        /// <returns></returns>
        public static string GetConfigKeyValue(string keyName)
        {
            string result = String.Empty;
            if (string.IsNullOrEmpty(keyName))
                return result;
            try
            {
                // An absent key returns null from the collection, not the empty string set above.
                result = _complexLookUpNVCollection[keyName];
            }
            catch
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Set Formatted Style For Dateform
        /// </summary>
        /// <param name="dateField"></param>
        /// <returns></returns>
        public static Field SetFormattedStyleForDateField(Field dateField)
        {
            Style editortStyle = new Style();
            Style textBlockStyle = new Style(typeof(CellValuePresenter));
            // Grouping by text groups rows on the displayed string rather than on the raw DateTime
            // value.
            dateField.Settings.GroupByMode = FieldGroupByMode.Text;
            // Short date plus short time in the current culture, e.g. "M/d/yyyy h:mm tt" for
            // en-US.
            editortStyle.Setters.Add(new Setter(ValueEditor.FormatProperty, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
            editortStyle.Setters.Add(new Setter(ValueEditor.FormatProviderProperty, CultureInfo.CurrentCulture.DateTimeFormat));
            editortStyle.Setters.Add(new Setter(XamMaskedEditor.MaskProperty, "{date} {time}"));
            // This style is built but never assigned to the field, so it has no effect on the
            // cells.
            textBlockStyle.Setters.Add(new Setter(ValueEditor.FormatProperty, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
            // The target type is set after the setters but before the style is assigned, which is
            // all that matters for the editor style.
            editortStyle.TargetType = typeof(XamDateTimeEditor);
            dateField.Settings.EditorStyle = editortStyle;
            return dateField;
        }

        /// <summary>
        ///  Set Formatted Style For Dateform only date
        /// </summary>
        /// <param name="dateField"></param>
        /// <returns></returns>
        public static Field SetFormattedStyleForDateFieldOnlyDate(Field dateField)
        {
            Style editortStyle = new Style();
            Style textBlockStyle = new Style(typeof(CellValuePresenter));
            dateField.Settings.GroupByMode = FieldGroupByMode.Text;
            // Same as SetFormattedStyleForDateField but without the time part, e.g. "M/d/yyyy" for
            // en-US.
            editortStyle.Setters.Add(new Setter(ValueEditor.FormatProperty, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern));
            editortStyle.Setters.Add(new Setter(ValueEditor.FormatProviderProperty, CultureInfo.CurrentCulture.DateTimeFormat));
            editortStyle.Setters.Add(new Setter(XamMaskedEditor.MaskProperty, "{date}"));
            textBlockStyle.Setters.Add(new Setter(ValueEditor.FormatProperty, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern));
            editortStyle.TargetType = typeof(XamDateTimeEditor);
            dateField.Settings.EditorStyle = editortStyle;
            return dateField;
        }

        /// <summary>
        /// To format text block as bold
        /// </summary>
        /// <param name="textBlock"></param>
        /// <param name="formattedstring"></param>
        public static void GetFormattedObject(GALDALINTextBlock textBlock, string formattedstring)
        {
            // Markup has the form "<<#Bold text Bold>>"; text with no "<<" is shown as it is.
            if (formattedstring.Contains("<<"))
            {
                List<FormattedString> FormattedStringQueue = new List<FormattedString>();
                // Split with a char array splits on every single '<', so each "<<" gives an empty
                // piece, which is skipped below.
                foreach (string CommonString in formattedstring.Split("<<".ToCharArray()))
                {
                    if (!string.IsNullOrEmpty(CommonString))
                    {
                        if (CommonString.StartsWith("#Bold", StringComparison.Ordinal))
                        {
                            int iBoldCloseIndex = CommonString.IndexOf("Bold>>", StringComparison.Ordinal);
                            // Skips the five characters of "#Bold"; e.g. "#Bold Total Bold>> due"
                            // gives " Total " in bold and " due" in normal text.
                            string strCorrectValue = CommonString.Substring(5, iBoldCloseIndex - 5);
                            FormattedString StringToBeFormatted = new FormattedString() { StringValue = strCorrectValue, Bold = true };
                            FormattedStringQueue.Add(StringToBeFormatted);
                            // Text after "Bold>>" (6 characters) stays in normal weight; a missing
                            // closer makes IndexOf return -1 and Substring throws.
                            string strRightOverFlow = CommonString.Substring(iBoldCloseIndex + 6, CommonString.Length - (iBoldCloseIndex + 6));
                            StringToBeFormatted = new FormattedString() { StringValue = strRightOverFlow };
                            FormattedStringQueue.Add(StringToBeFormatted);
                        }
                        else
                        {
                            FormattedString StringToBeFormatted = new FormattedString() { StringValue = CommonString };
                            FormattedStringQueue.Add(StringToBeFormatted);
                        }
                    }
                }
                // Pieces are added in their original order, so the text reads as it did in the
                // source string.
                foreach (FormattedString StrInserted in FormattedStringQueue)
                {
                    if (StrInserted.Bold)
                    {
                        Bold MyBoldText = new Bold();
                        MyBoldText.Inlines.Add(new Run(StrInserted.StringValue));
                        textBlock.Inlines.Add(MyBoldText);
                    }
                    else
                        textBlock.Inlines.Add(StrInserted.StringValue);
                }
            }
            else
            {
                textBlock.Text = formattedstring;
            }
        }

        /// <summary>
        /// To check whether the datetime is leap year or not
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        [
          SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", 
            Justification = "TODO: Review suppression.")]
        public static DateTime GetPreviousLeapYear(DateTime dt)
        {
            // The same date is stepped back one year at a time; 29 February never goes through
            // here because its year is already a leap year.
            if (DateTime.IsLeapYear(dt.Year))
                return dt;
            else
                return GetPreviousLeapYear(dt.AddYears(-1));
        }

        /// <summary>
        /// Message box to display as per the exception code
        /// </summary>
        /// <param name="retryMessage"></param>
        /// <returns></returns>
        [
          SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", 
            Justification = "TODO: Review suppression.")]
        public static bool? ShowRetryMessage(string retryMessage)
        {
            List<Inline> MessageBoxContents = new List<Inline>();
            // The detail text must contain the TryAgain and Exit words in that order; it is cut
            // around them so both words can be shown in bold.
            string details = FAMCommonMessages.GALDALIN_MessageBox_Retry_Unable_To_ConnectMessageDetails;

            // IndexOf gives -1 when the word is missing, and Substring then throws.
            string beforeTryAgain = details.Substring(0,details.IndexOf(CommonUIStrings.TryAgain));
            string afterTryAgain = details.Remove(0,beforeTryAgain.Length +CommonUIStrings.TryAgain.Length);
            string beforeExit = afterTryAgain.Substring(0,afterTryAgain.IndexOf(CommonUIStrings.Exit));
            string afterExit = afterTryAgain.Remove(0, beforeExit.Length + CommonUIStrings.Exit.Length);
            
            var inbetweenText1 = new Run(beforeTryAgain);
            var inbetweenText2 = new Run(CommonUIStrings.TryAgain)
            {
                FontWeight = FontWeights.Bold
            };
            var inbetweenText3 = new Run(beforeExit);
            var inbetweenText4 = new Run(CommonUIStrings.Exit)
            {
                FontWeight = FontWeights.Bold
            };
            var inlineText5 = new Run(afterExit);
            
            IPFXMessageBoxResult messageResult = null;
            // 101 shows progress while the server is contacted, 102 reports a failed connection,
            // and 103 asks whether to exit.
            switch (retryMessage)
            {
                case "101":
                    MessageBoxContents.Clear();
                    var inlineText1 = new Run(FAMCommonMessages.GALDALIN_MessageBox_Retry_Contacting_The_ServerMessageHeader + "\n\n")
                    {
                        FontSize = 13.0,
                        Foreground = Brushes.SteelBlue
                    };
                    var inlineText2 = new Run(FAMCommonMessages.GALDALIN_MessageBox_Retry_Contacting_The_ServerMessageDetails);
                    MessageBoxContents.Add(inlineText1);
                    MessageBoxContents.Add(inlineText2);
                    messageResult = GALDALINMessageBoxN.ShowProgressBarMessage(MessageBoxContents, BrandingMessages.GALDALIN_MessageBox_RetryHeader, GALDALINMessageBoxButtons.Stop);
                    break;

                case "102":
                    var inlineText0 = new Run(FAMCommonMessages.GALDALIN_MessageBox_Retry_Unable_To_ConnectMessageHeader + "\n\n");
                    inlineText0.Foreground = Brushes.SteelBlue;
                    inlineText0.FontSize = 13.0;
                    
                    MessageBoxContents.Add(inlineText0);
                    MessageBoxContents.Add(inbetweenText1);
                    MessageBoxContents.Add(inbetweenText2);
                    MessageBoxContents.Add(inbetweenText3);
                    MessageBoxContents.Add(inbetweenText4);
                    MessageBoxContents.Add(inlineText5);

                    messageResult = GALDALINMessageBoxN.Show(MessageBoxContents, BrandingMessages.GALDALIN_MessageBox_RetryHeader, GALDALINMessageBoxButtons.TryAgainExit,GALDALINMessageBoxImage.Stop ,GALDALINMessageBoxDefaultButton.Exit);
                    break;

                case "103":
                    MessageBoxContents.Clear();
                    var inlineText3 = new Run(FAMCommonMessages.GALDALIN_MessageBox_Retry_Do_You_Want_To_Exit_MessageHeader + "\n\n")
                    {
                        FontSize = 13.0,
                        Foreground = Brushes.SteelBlue
                    };
                    MessageBoxContents.Add(inlineText3);
                    MessageBoxContents.Add(inbetweenText1);
                    MessageBoxContents.Add(inbetweenText2);
                    MessageBoxContents.Add(inbetweenText3);
                    MessageBoxContents.Add(inbetweenText4);
                    MessageBoxContents.Add(inlineText5);
                    messageResult = GALDALINMessageBoxN.Show(MessageBoxContents, BrandingMessages.GALDALIN_MessageBox_RetryHeader, GALDALINMessageBoxButtons.TryAgainExit, GALDALINMessageBoxDefaultButton.Exit);
                    break;

                // Unknown codes show no dialog, so messageResult stays null and the method returns
                // null.
                default:
                    var inlineText = new Run(retryMessage + "\n\n");
                    inlineText.Foreground = Brushes.SteelBlue;
                    MessageBoxContents.Add(inlineText);
                    break;
            }
            // True means the caller should retry, false means the application should close, and
            // null means there was no answer.
            if (messageResult != null && messageResult.resultType == GALDALINMessageBoxResult.TryAgain)
            {
                return true;
            }
            else if (messageResult != null && messageResult.resultType == GALDALINMessageBoxResult.Exit)
            {
                // close application
                return false;
            }
            else if (messageResult!=null && (messageResult.resultType == GALDALINMessageBoxResult.Stop || messageResult.resultType == GALDALINMessageBoxResult.Cancel))
            {
                // Stop or Cancel goes to the exit prompt; the recursion ends once the user picks
                // TryAgain or Exit there.
                return ShowRetryMessage("103");
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        ///To close any open message box
        /// </summary>
        public static void CloseMSGBox()
        {
            
            // Closing is dispatched by GALDALINMessageBoxN, so this can be called from a thread other
            // than the UI thread.
            GALDALINMessageBoxN.CloseMessageBoxUsingDispatcher();
        }
    }


}
