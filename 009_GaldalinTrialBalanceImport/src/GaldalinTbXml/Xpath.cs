/*
 * Maps each element type to the XPath used to find its XML nodes, turns a type into its upper-case
 * tag name, and turns a tag name back into a type.
 */
using System;

namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
    public class Xpath
    {
        /// <summary>
        /// Every listed type except Uadjbl gets an absolute "//" path that matches its nodes
        /// anywhere in the document; Uadjbl's "./UADJBL" is relative and only finds a direct child
        /// of the node it is evaluated against.
        /// </summary>
        public static string GetXpath(GaldalinTbElementType elementType)
        {
            switch (elementType)
            {
                case GaldalinTbElementType.Period:
                    return "//PERIODS/PERIOD";
                case GaldalinTbElementType.Account:
                    return "//ACCOUNTS/ACCOUNT";
                case GaldalinTbElementType.Lead:
                    return "//LEADS/LEAD";
                case GaldalinTbElementType.Sublead:
                    return "//SUBLEADS/SUBLEAD";
                case GaldalinTbElementType.TaxLine:
                    return "//TAXLINES/TAXLINE";
                case GaldalinTbElementType.Classification:
                    return "//CLASSIFICATIONS/CLASSIFICATION";
                case GaldalinTbElementType.Aje:
                    return "//AJES/AJE";
                case GaldalinTbElementType.Paje:
                    return "//PAJES/PAJE";
                case GaldalinTbElementType.Rje:
                    return "//RJES/RJE";                
                case GaldalinTbElementType.Tje:
                    return "//TJES/TJE";                
                case GaldalinTbElementType.Eje:
                    return "//EJES/EJE";
                case GaldalinTbElementType.AjeDetail:
                    return "//AJEDETAILS/AJEDETAIL";
                case GaldalinTbElementType.PajeDetail:
                    return "//PAJEDETAILS/PAJEDETAIL";
                case GaldalinTbElementType.RjeDetail:
                    return "//RJEDETAILS/RJEDETAIL";               
                case GaldalinTbElementType.TjeDetail:
                    return "//TJEDETAILS/TJEDETAIL";                               
                case GaldalinTbElementType.EjeDetail:
                    return "//EJEDETAILS/EJEDETAIL";
                case GaldalinTbElementType.Uadjbl:
                    return "./UADJBL";
            }
            // Reached for any type without a case, such as Unknown, so callers get an empty string
            // rather than an exception.
            return String.Empty;
        }
        /// <summary>
        /// For example, Sublead gives "SUBLEAD" and AjeDetail gives "AJEDETAIL".
        /// </summary>
        public static string GetName(GaldalinTbElementType elementType)
        {
            return elementType.ToString().ToUpper();
        }

        /// <summary>
        /// Matching ignores case, so a name from GetName maps back to the same type (for example,
        /// "TAXLINE" gives TaxLine); any text that does not parse gives Unknown.
        /// </summary>
        public static GaldalinTbElementType GetNodeType(string name)
        {
            return Enum.TryParse(name, true, out GaldalinTbElementType tag) ? tag : GaldalinTbElementType.Unknown;
        }
    }
}
