/*
 * Holds workpaper element data items, finds one by the string form of its template's element ID,
 * and disposes every item when the list itself is disposed. Serialize returning null and the empty
 * Deserialize are virtual so that derived lists can supply real conversions.
 */
using System;
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class BaseWorkpaperElementList : List<IWorkpaperElementData>, IDisposable
    {
        #region Public Properties
        /// <summary>
        /// Compares the string form of each item's ElementTemplate.ElementId with the given ID and
        /// returns the first match or null. An item with a null ElementTemplate makes the lookup
        /// throw.
        /// </summary>
        public IWorkpaperElementData this[string elementId]
        {
            get
            {
                return (Find(delegate(IWorkpaperElementData workpaperElement)
                {
                    return (ExtentionMethods.IsStringEqual(workpaperElement.ElementTemplate.ElementId.ToString(), elementId));
                }));
            }

        }
        #endregion Public Properties
        public virtual System.Xml.XmlNode Serialize(System.Xml.XmlDocument xDocument)
        {
            return null;
        }
        public virtual void Deserialize(System.Xml.XmlNode node)
        { }
        #region IDisposable Member

        /// <summary>
        /// If an item's Dispose throws, the later items are not disposed and the list is not
        /// cleared; the exception is only traced.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                foreach (IWorkpaperElementData item in this)
                {
                    item.Dispose();
                }
                Clear();
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }


        #endregion

    }
}
