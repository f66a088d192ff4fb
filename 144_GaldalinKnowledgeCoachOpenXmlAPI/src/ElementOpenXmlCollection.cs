/*
 * Keeps the ElementOpenXml entries gathered from a template and looks one up by its bookmark name,
 * tracing any failure before rethrowing it.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.OpenXmlAPI
{
    public class ElementOpenXmlCollection : List<ElementOpenXml>
    {
        #region Public Methods

        /// <summary>
        /// Finds the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public ElementOpenXml Find(string id)
        {
            try
            {
                // Calls List<T>.Find with a predicate, which returns the first entry whose id
                // matches exactly (case-sensitive) or null when none does.
                return Find(eoxml => eoxml.UniqueElementReferenceId == id);
            }
            catch (Exception ex)
            {                
                GaldalinTrace.WriteException(ex);
                throw;
            }
            
        }

        #endregion
    }
}
