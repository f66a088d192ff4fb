using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using System.Globalization;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Represents a list of SignOffInformation.
    /// This is unmarshalling the string with delimited values of the signoff and builds
    /// a list of SignOffInformation objects.
    /// </summary>
    public class SignOffInformationList : List<SignOffInformation>, IDisposable
    {
        /// <summary>
        /// The empty list is filled later through GenerateSignOffInfo or AddSignOffInformation.
        /// </summary>
        public SignOffInformationList()
        {
            // Nothing here.
        }

        public SignOffInformationList(string strSignOff)
        {
            // Parse failures are traced and swallowed, so a malformed string leaves a partly
            // filled list instead of failing the constructor.
            try
            {
                GenerateSignOffInfo(strSignOff);
            }
            catch (System.Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Formats a raw string that contains all signoffs separated by comma
        /// to individual SignOffInformation instance for each userName element.
        /// </summary>
        /// <param name="strSignOff">Signoff string. Expected format:
        /// USERID1,2005-01-25T16:49:09,dateformat (normal sign off)
        /// N/A,USERID1,2005-01-25T16:49:09,dateformat (N/A sign off)
        /// could have multiple sign offs separated by the floatie separator.
        /// </param>
        public void GenerateSignOffInfo(string strSignOff)
        {
            try
            {
                // If signoff is present.
                if (!string.IsNullOrEmpty(strSignOff))
                {
                    // Separate based on the floatie separator.
                    string[] strSignOffArray = strSignOff.Split(Constants.FloatieSeparator);
                    // Each entry is handled on its own; an entry with one comma field or fewer is
                    // skipped without adding anything.
                    foreach (string signOffInfo in strSignOffArray)
                    {
                        string strUserName = string.Empty;
                        string strDateTime = string.Empty;

                        int startIndex = 0;
                        bool isSignOff = true;
                        string[] temp = signOffInfo.Split(',');

                        // Split never returns null, so only the length check filters entries.
                        if (temp != null && temp.Length > 1)
                        {
                            // This means this is an N/A sign off.
                            if (temp.Length > 3)
                            {
                                // More than three fields means a leading "N/A" marker, so every
                                // field shifts right by one. Example:
                                // "N/A,USER1,2005-01-25T16:49:09,d/M/yyyy" gives user "USER1".
                                startIndex = 1;
                                isSignOff = false;
                            }

                            strUserName = temp[startIndex];
                            strDateTime = temp[startIndex + 1];
                            // A two-field entry throws here with an index error; the catch stops
                            // the whole loop, so later entries in the same string are lost.
                            string strDateFormat = temp[startIndex + 2];
                            DateTime dtTime;
                            // An unparseable date leaves dtTime at DateTime.MinValue instead of
                            // rejecting the entry.
                            DateTime.TryParse(strDateTime, out dtTime);

                            this.Add(new SignOffInformation()
                         {
                             SignOffUserName = strUserName,
                             SignOffDate = dtTime,
                             IsSignOff = isSignOff
                         });
                        }
                    }
                }
            }
            catch (System.Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Formats a raw string that contains all signoffs separated by comma
        /// to individual SignOffInformation instance for each userName element
        /// and checks whether the date pattern of each sign off matches the current culture.
        /// </summary>
        /// <param name="strSignOff">Signoff string. Expected format:
        /// USERID1,2005-01-25T16:49:09,dateformat (normal sign off)
        /// N/A,USERID1,2005-01-25T16:49:09,dateformat (N/A sign off)
        /// could have multiple sign offs separated by the floatie separator.
        /// </param>
        public bool GenerateAndCheckSignOffForRegionalSetting(string strSignOff)
        {
            // Stays true unless at least one parsed entry carries a date pattern different from
            // the current culture's short date pattern; an empty input returns true.
            bool isDatePatternMatched = true;
            try
            {
                // If signoff is present.
                if (!string.IsNullOrEmpty(strSignOff))
                {
                    // Separate based on the floatie separator.
                    string[] strSignOffArray = strSignOff.Split(Constants.FloatieSeparator);

                    string strUserName = string.Empty;
                    string strDateTime = string.Empty;
                    DateTime date;
                    int startIndex = 0;
                    bool isSignOff = true;
                    string[] temp = null;
                    string strOriginalDateFormat = string.Empty;
                    string strCurrentCultureDateFormat = string.Empty;

                    //Get the short date pattern
                    strOriginalDateFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

                    foreach (string strSign in strSignOffArray)
                    {
                        // These are reset on every entry because they are declared outside the
                        // loop and would otherwise carry over from the previous entry.
                        startIndex = 0;
                        temp = null;
                        temp = strSign.Split(',');
                        if (temp != null && temp.Length > 1)
                        {
                            // This means this is an N/A sign off.
                            if (temp.Length > 3)
                            {
                                startIndex = 1;
                                isSignOff = false;
                            }
                            else
                            {
                                // Must be reset explicitly here, otherwise a normal sign-off after
                                // an N/A one would keep IsSignOff false.
                                isSignOff = true;
                            }
                            strUserName = temp[startIndex];
                            strDateTime = temp[startIndex + 1];

                            strCurrentCultureDateFormat = temp[startIndex + 2];
                            DateTime dtTime;

                            if (DateTime.TryParse(strDateTime, out dtTime))
                            {
                                date = dtTime;
                            }
                            else
                            {
                                // Unlike GenerateSignOffInfo, an unparseable date becomes the
                                // current time rather than DateTime.MinValue.
                                date = DateTime.Now;
                            }
                            this.Add(new SignOffInformation()
                            {
                                SignOffUserName = strUserName,
                                SignOffDate = date,
                                IsSignOff = isSignOff,

                            });

                            //Check if the signed off date pattern is equal to the date format
                            if (!strOriginalDateFormat.IsStringEqual(strCurrentCultureDateFormat))
                            {
                                // One mismatch is enough to return false; the loop still continues
                                // so all entries are added.
                                isDatePatternMatched = false;
                            }
                        }
                    }
                }
            }
            catch (System.Exception exp)
            {
                // An exception stops parsing but the flag gathered so far is still returned.
                GaldalinTrace.WriteException(exp);
            }

            return isDatePatternMatched;
        }


        /// <summary>
        /// Gets the sign off information for a particular user.
        /// </summary>
        /// <param name="strUserName">UserName</param>
        /// <returns>Sign Off information for the given user.</returns>
        public SignOffInformation GetSignOffInfo(string strUserName)
        {
            try
            {
                foreach (SignOffInformation signOffInfo in this)
                {
                    // Returns the first match only; if the same user appears twice, later entries
                    // are never found or updated.
                    if (signOffInfo.SignOffUserName.IsStringEqual(strUserName))
                    {
                        return signOffInfo;
                    }
                }
            }
            catch (System.Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return null;
        }

        /// <summary>
        /// Add a new SignOffInformation - uses the passed parameters to construct a new
        /// SignOffInformation object that is then added to the list.
        /// </summary>
        /// <param name="strUserName">User Name of the signee.</param>
        /// <param name="strSignOffDate">Date of the sign off.</param>
        public void AddSignOffInformation(string strUserName, string strSignOffDate, bool bSignOff)
        {
            try
            {
                DateTime date;
                SignOffInformation signOffInfo = this.GetSignOffInfo(strUserName);

                // On a parse failure date is DateTime.MinValue, and that value is still stored.
                DateTime.TryParse(strSignOffDate, out date);

                // If signoff information is null, then create a new one and add.
                if (signOffInfo == null)
                {
                    // An N/A sign off is only added when the list is empty.
                    if (bSignOff == false && this.Count > 0) return;
                    // Adding an N/A entry is refused whenever the list already holds anything, so
                    // an N/A sign-off can only be the first entry.
                    signOffInfo = new SignOffInformation()
                    {
                        SignOffUserName = strUserName,
                        SignOffDate = date,
                        IsSignOff = bSignOff
                    };

                    this.Add(signOffInfo);
                }
                else
                {
                    // If signoff information is already there, then modify that date.
                    signOffInfo.SignOffDate = date;
                }
            }
            catch (System.Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Remove the SignOffInformation - uses the passed parameters to remove
        /// the specific SignOffInformation object that is then removed from the list.
        /// </summary>
        /// <param name="strUserName">User Name of the signee.</param>
        /// <param name="canUserDeleteAllSignOff">can user delete all signoff.</param>
        public void RemoveSignOffInformation(string strUserName, bool canUserDeleteAllSignOff)
        {
            try
            {
                SignOffInformation signOffInfo = this.GetSignOffInfo(strUserName);

                // If signoff information is found, then remove it.
                if (signOffInfo != null)
                {
                    // Removes only the first entry for this user.
                    Remove(signOffInfo);
                }
                // if user does not exist and user has privileges, then let user remove all the SignOffInformation.
                else if (canUserDeleteAllSignOff)
                {
                    // Clear runs only when the user has no entry of their own, so a privileged
                    // user who has signed off removes just their own entry.
                    this.Clear();
                }
            }
            catch (System.Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Generates a formatted string that is used while making the call to the server to save 
        /// so we can identify which users have signed off on a particular table.
        /// </summary>
        /// <returns>Formatted string informing server which users to save the sign off details against.</returns>
        public string GenerateSignOff()
        {
            string strSignOff = string.Empty;
            try
            {
                // Now fetch the formatted string.
                foreach (SignOffInformation signOffInfo in this)
                {
                    // Add separator.
                    if (!string.IsNullOrEmpty(strSignOff))
                    {
                        // The separator goes only between entries, never before the first or after
                        // the last.
                        strSignOff += Constants.FloatieSeparator.ToString();
                    }

                    // In case of N/A, we need to add "N/A".
                    if (!signOffInfo.IsSignOff)
                    {
                        strSignOff += "N/A,";
                    }
                    
                    // This rebuilds the exact format GenerateSignOffInfo reads: optional "N/A",
                    // user, sortable "s" date such as "2005-01-25T16:49:09", then the current
                    // short date pattern. A comma inside the user name or the pattern would shift
                    // the fields on reading back.
                    strSignOff = strSignOff + signOffInfo.SignOffUserName + "," + 
                        signOffInfo.SignOffDate.ToString("s") + "," + 
                        CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                }
            }
            catch (System.Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return strSignOff;
        }

        /// <summary>
        /// Generates a formatted string that is used to display to the user.
        /// </summary>
        /// <returns>Formatted string to display the sign off details against.</returns>
        public string GenerateSignOff(IEngagementData signOffSetting, string binderID)
        {
            string strSignOff = string.Empty;
            try
            {
                foreach (SignOffInformation signOffInfo in this)
                {
                    // Add separator.
                    if (!string.IsNullOrEmpty(strSignOff))
                    {
                        // Entries are joined by a single space for display, unlike the save
                        // format.
                        strSignOff += " ";
                    }

                    // In case of N/A, we need to add "N/A".
                    if (!signOffInfo.IsSignOff)
                    {
                        strSignOff += "N/A";
                        // The display settings are looked up per binder on every entry;
                        // signOffSetting must not be null when the list has entries, or the catch
                        // returns only the text built so far.
                        if (signOffSetting.GetDisplayNAInitial(binderID))
                        {
                            strSignOff = strSignOff + "," + signOffInfo.SignOffUserName;
                        }
                        if (signOffSetting.GetDisplayNADate(binderID))
                        {
                            strSignOff = strSignOff + "," + signOffInfo.SignOffDate.ToShortDateString();
                        }
                    }
                    else
                    {
                        strSignOff += signOffInfo.SignOffUserName;
                        if (signOffSetting.GetDisplaySignOffDate(binderID))
                        {
                            strSignOff = strSignOff + "," + signOffInfo.SignOffDate.ToShortDateString();
                        }
                    }
                }
            }
            catch (System.Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return strSignOff;
        }

        /// <summary>
        /// Checks whether the user has already signed off, i.e. the user is in the list.
        /// </summary>
        /// <param name="strUserName">username to check.</param>
        /// <returns>Yes/No - whether user has already signed off.</returns>
        public bool HasUserSignedOff(string strUserName)
        {
            try
            {
                if (GetSignOffInfo(strUserName) != null)
                {
                    // If a valid signoff info is found, then return true.
                    return true;
                }
            }
            catch (System.Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return false;
        }

        public void Dispose()
        {
            try
            {
                foreach (SignOffInformation signOffInfo in this)
                {
                    // Entries are disposed before the list is cleared, so they must not be used by
                    // other holders afterwards.
                    signOffInfo.Dispose();
                }
                Clear();
            }
            catch (System.Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }
    }
}
