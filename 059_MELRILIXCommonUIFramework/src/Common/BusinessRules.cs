/*
 * Holds string checks for UI input and two static helpers that turn an object into UTF-8 XML text
 * and back with XmlSerializer. Each check takes one string and returns true only when it passes,
 * and most of them fail null or empty input before anything else. XMLDeSerialize reads back what
 * XMLSerialize writes when given the same type.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics.CodeAnalysis;
namespace MELRILIX.CommonUIFramework.Common
{
    /// <summary>
    /// This class is used to write common business rules which is to be used by CommonUI.
    /// </summary>
    public class BusinessRules
    {
        //gets the length from taskpanexml and passes it here
        public bool CheckTextLength(string inputData, int lengthOfData)
        {
            if (string.IsNullOrEmpty(inputData))
            {
                //if input data is null/len is zero return false
                return (false);
            }
            else
            {
                // A limit of zero fails every input rather than meaning no limit.
                if (lengthOfData == 0)
                {
                    return (false);
                }
                
                // The trimmed length is compared, so with a limit of 3, "  ab  " passes as 2
                // characters and "abcd" fails.
                if (inputData.Trim().Length > lengthOfData)
                {
                    return (false);
                }
                else
                {
                    return (true);
                }
            }
        }

        /// <summary>
        /// Checks that a mandatory field has a value.
        /// </summary>
        public bool CheckMandatoryField(string inputData)
        {
            if (string.IsNullOrEmpty(inputData))
            {
                return (false);
            }
            else
            {
                return (true);
            }
        }

        /// <summary>
        /// Check for invalid characters
        /// </summary>
        public bool CheckChar(string inputData)
        {
            if (string.IsNullOrEmpty(inputData))
            {
                return (false);
            }
            else
            {

                // These are plain substring tests, not patterns: "a[]b" fails but "a[b]" passes,
                // and any backslash fails.
                if (inputData.Contains("%"))

                    return (false);
                else if (inputData.Contains("[^]"))

                    return (false);
                else if (inputData.Contains("[]"))

                    return (false);
                else if (inputData.Contains(@"\"))

                    return (false);
                else
                    return (true);

            }
        }

        /// <summary>
        /// To validate the e-mail format.
        /// </summary>
        public bool CheckEmailFormat(string inputData)
        {
            if (string.IsNullOrEmpty(inputData))
            {
                return (false);
            }
            string strRegEx = "^[a-z0-9][a-z0-9+]*([._-][a-z0-9+]+)*@[a-z0-9]([a-z0-9-]*[a-z0-9])?(\\.[a-z0-9]([a-z0-9-]*[a-z0-9])?)*\\.[a-z][a-z0-9]*$";
            Match objMatch = Regex.Match(inputData.Trim(), strRegEx, RegexOptions.IgnoreCase);
            if (!objMatch.Success)
            {
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// To validate whether the input is numeric or not.
        /// </summary>
        /// <param name="inputData"></param>
        /// <returns></returns>
        public bool CheckNumericText(string inputData)
        {
            if (string.IsNullOrEmpty(inputData))
            {
                return (false);
            }
            // Any character outside 0-9 fails the input, so "123" passes but "-5", "1.5" and " 12"
            // don't; length has no bound.
            Regex regex = new Regex("[^0-9]");
            return !regex.IsMatch(inputData);
        }

        public bool CheckAlphabetText(string inputData)
        {
            // After trimming, only letters, commas and whitespace are allowed: "Smith, John"
            // passes and "O'Neil" fails.
            string strRegEx = @"^\s*[a-zA-Z,\s]+\s*$";
            Match objMatch = Regex.Match(inputData.Trim(), strRegEx, RegexOptions.IgnoreCase);
            if (objMatch.Success)
            {
                return (true);
            }
            return (false);
        }

        public bool CheckPhone(string inputData)
        {
            // Accepts an optional leading minus and digits with at most one dot: "123", "-12." and
            // ".5" match, while "555-1234", "(555)" and "+1" don't.
            string strRegEx = @"(^-?\d\d*\.\d*$)|(^-?\d\d*$)|(^-?\.\d\d*$)";
            Match objMatch = Regex.Match(inputData.Trim(), strRegEx, RegexOptions.IgnoreCase);
            if (objMatch.Success)
            {
                return (true);
            }
            return (false);
        }

        /// <summary>
        /// Serializes the given object as the given type
        /// </summary>
        /// <param name="serilizableObject"></param>
        /// <param name="typeOfObject"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        public static string XMLSerialize(Object serilizableObject, Type typeOfObject)
        {
            try
            {
                string output = "";
                using (MemoryStream ms = new MemoryStream())
                {
                    XmlTextWriter xw = new XmlTextWriter(ms, System.Text.Encoding.UTF8);
                    XmlSerializer xmlSerializer = new XmlSerializer(typeOfObject);
                    xmlSerializer.Serialize(ms, serilizableObject);
                    using (StreamReader sr = new StreamReader(ms, System.Text.Encoding.UTF8))
                    {
                        // Serializing leaves the position at the end, so without this rewind the
                        // reader returns an empty string. Disposing the reader also closes the
                        // memory stream.
                        ms.Seek(0, SeekOrigin.Begin);
                        output = sr.ReadToEnd();
                    }
                }
                return output;
            }
            catch
            {
                throw;

            }
        }

        public static object XMLDeSerialize(string xmldata, Type typeOfObject)
        {
            try
            {
                object derivedObject;
                string newXmlData = xmldata;
                UTF8Encoding e = new UTF8Encoding();
                Byte[] newXmlDataInBytes = e.GetBytes(newXmlData);
                using (MemoryStream ms = new MemoryStream(newXmlDataInBytes))
                {
                    XmlTextWriter xw = new XmlTextWriter(ms, System.Text.Encoding.UTF8);

                    XmlSerializer xmlSerializer = new XmlSerializer(typeOfObject);
                    // Malformed XML or a root element that doesn't match the type throws here, and
                    // the catch rethrows it unchanged; null xmldata throws earlier, in GetBytes.
                    derivedObject = xmlSerializer.Deserialize(ms);
                }
                return derivedObject;
            }
            catch
            {
                throw;

            }
        }
    }
}
