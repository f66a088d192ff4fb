/*
 * Holds BaseData items with a side dictionary keyed by trimmed, upper-cased name, so AddData
 * admits each name only once. Searching by reference tag walks the items and their ChildDatas
 * depth-first.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Exceptions;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class DataList : List<BaseData>, IDisposable
    {
        private Dictionary<string, string> m_List;

        public DataList()
        {
            m_List = new Dictionary<string, string>();
        }
        public void Reset()
        {
            try
            {
                m_List.Clear();
                this.Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Returns null straight away if the top-level list is empty. Otherwise each item is
        /// checked before its children, so a match anywhere under the first item beats a match on
        /// the second. Exceptions pass up to the public overload, which traces them and returns
        /// null.
        /// </summary>
        private BaseData SearchBasedOnRefTag(DataList contentList, string reftag)
        {
            try
            {
                if (!(this.Count > 0))
                {
                    return null;
                }
                BaseData baseData = null;
                foreach (BaseData item in contentList)
                {
                    if (item.Name.IsStringEqual(reftag))
                    {
                        return item;
                    }
                    baseData = SearchBasedOnRefTag(item.ChildDatas, reftag);
                    if (baseData != null)
                    {
                        return baseData;
                    }
                }
                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public BaseData SearchBasedOnRefTag(string refTag)
        {
            try
            {
                return SearchBasedOnRefTag(this, refTag);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// " Cash" and "CASH" share the key CASH, so the second is ignored silently. Items added
        /// with List.Add bypass this index and are not checked.
        /// </summary>
        public void AddData(BaseData data)
        {
            try
            {
                if (!this.m_List.ContainsKey(data.Name.Trim().ToUpper()))
                {
                    this.m_List.Add(data.Name.Trim().ToUpper(), data.ID);
                    this.Add(data);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Leaves the name index null, so AddData afterwards throws and is traced without adding
        /// anything, and Reset traces an exception without clearing.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (m_List != null)
                {
                    m_List.Clear();
                }
                m_List = null;
                foreach (BaseData baseData in this)
                {
                    baseData.Dispose();
                }
                this.Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }
}
