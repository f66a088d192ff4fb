/*
 * Maps string keys to ContainerList objects and carries its own Key, which BinderDataObjectsList
 * sets to the normalised major container list name. ToList copies the values into a new list in
 * the dictionary's enumeration order.
 */
using System;
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class BinderDataObjects : Dictionary<string, ContainerList>, IDisposable
    {
        public BinderDataObjects()
        {
            Key = string.Empty;
        }
        #region Properties

        public string Key { get; set; }
        
        #endregion Properties

        #region public methods

        public List<ContainerList> ToList()
        {
            List<ContainerList> retVal = new List<ContainerList>();
            try
            {
                foreach (KeyValuePair<string, ContainerList> keyVal in this)
                {
                    retVal.Add(keyVal.Value);
                }
            }
            catch(Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return retVal;
        }
        
        /// <summary>
        /// Disposes each container list and then empties the dictionary. If one Dispose throws, the
        /// rest are skipped and the entries remain; the exception is only traced.
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (KeyValuePair<string, ContainerList> keyVal in this)
                {
                    keyVal.Value.Dispose();
                }

                Clear();
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }

        #endregion public methods
    }
}
