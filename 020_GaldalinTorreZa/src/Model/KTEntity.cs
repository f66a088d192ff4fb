/*
 * Represents a file-system entry, a folder or a file identified by Path, with a name derived from
 * that path and a child list that is created on demand. The first read of Name while it is empty
 * fills both Name and DisplayName from Path. The SubList getter builds its list through the
 * virtual CreateSubList, so each subclass picks the list type. ToString returns Name, which is the
 * text the viewer's tree nodes show.
 */
using System;
using System.IO;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Model
{
    /// <summary>
    /// TorreZa entity,stored in file system
    /// </summary>
    public class KTEntity
    {
        private string m_EntityPath = string.Empty;//isfolder?category:template
        private string m_EntityName = string.Empty;//file name
        /// <summary>
        /// Filled from Path by the Name getter, not by setting Path; it stays empty until Name is
        /// read or DisplayName is set.
        /// </summary>
        private string m_EntityDisplayName = string.Empty;
        private KTEntityList m_SubList;

        public KTEntity()
        {
        }

        /// <summary>
        /// Path of this PTF file
        /// </summary>
        public string Path
        {
            get { return m_EntityPath; }
            set { m_EntityPath = value; }
        }

        /// <summary>
        /// Name of this PTF file
        /// </summary>
        public string Name
        {
            get 
            {
                using (FunctionTimer ft = new FunctionTimer(3))
                {
                    try
                    {
                        // Example: Path "Reports\Sales.ptf" gives Name "Sales.ptf" and DisplayName
                        // "Sales". A name given through the setter is kept, and DisplayName is
                        // then left as it is. An empty Path gives an empty Name, so the derivation
                        // runs again on every read.
                        if (m_EntityName == string.Empty)
                        {
                            m_EntityName = System.IO.Path.GetFileName(m_EntityPath);
                            m_EntityDisplayName = System.IO.Path.GetFileNameWithoutExtension(m_EntityPath);
                        }
                        return m_EntityName;
                    }
                    catch (Exception ex)
                    {
                        // The Path methods can throw on a malformed path; the error is logged and
                        // an empty name is returned.
                        GaldalinTrace.WriteException(ex);
                        return string.Empty;
                    }
                }
            }
            set { m_EntityName = value; }
        }

        public string DisplayName
        {
            get { return m_EntityDisplayName; }
            set { m_EntityDisplayName = value; }
        }

        /// <summary>
        /// Sub template is category
        /// </summary>
        public KTEntityList SubList
        {
            get
            {
                using (FunctionTimer ft = new FunctionTimer(3))
                {
                    try
                    {
                        // Created on first read, so a null assigned through the setter is replaced
                        // by a fresh list on the next read.
                        if (m_SubList == null)
                            m_SubList = CreateSubList();
                        return m_SubList;
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        return null;
                    }
                }
            }
            set
            {
                m_SubList = value;
            }
        }

        /// <summary>
        /// Base entities get a plain KTEntityList; KTEntityCategory overrides this to return a
        /// KTEntityTemplateList.
        /// </summary>
        protected virtual KTEntityList CreateSubList()
        {
            return new KTEntityList();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
