// Stands in for Microsoft.VisualStudio.Tools.Applications.Runtime.ServerDocument and its cached-data classes
// (the VSTO runtime's access to a document's data cache, called by part 061, Galdalin.TorreZa.DataAccess).
// No VSTO runtime stands here to read or write a document's data cache: every existing document reads as
// not cache-enabled with an empty cache, and Save refuses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public partial class ServerDocument : IDisposable
    {
        private readonly string m_documentPath;
        private readonly CachedData m_cachedData = new CachedData();

        public ServerDocument(string documentPath)
        {
            if (!File.Exists(documentPath))
                throw new FileNotFoundException("Document not found.", documentPath);
            m_documentPath = documentPath;
        }

        public static bool IsCacheEnabled(string documentPath)
        {
            if (!File.Exists(documentPath))
                throw new FileNotFoundException("Document not found.", documentPath);
            // Every existing file reads as not cache-enabled here, whatever it holds; the VSTO
            // runtime reads the document to decide.
            return false;
        }

        public CachedData CachedData { get { return m_cachedData; } }

        public void Save()
        {
            throw new InvalidOperationException("The document '" + m_documentPath + "' is not cache-enabled: no VSTO runtime stands here.");
        }

        /// <summary>
        /// Holds no file open, so there is nothing to release; the VSTO runtime's ServerDocument
        /// releases the document it opened.
        /// </summary>
        public void Close()
        {
        }

        public void Dispose()
        {
            Close();
        }
    }

    public sealed class CachedData
    {
        private readonly CachedDataHostItemCollection m_hostItems = new CachedDataHostItemCollection();

        public CachedDataHostItemCollection HostItems { get { return m_hostItems; } }
    }

    public sealed class CachedDataHostItemCollection : IEnumerable
    {
        private readonly List<CachedDataHostItem> m_items = new List<CachedDataHostItem>();

        public int Count { get { return m_items.Count; } }

        public CachedDataHostItem this[string id]
        {
            get { return m_items.Find(i => i.Id == id); }
        }

        public CachedDataHostItem Add(string id)
        {
            CachedDataHostItem item = new CachedDataHostItem(id);
            m_items.Add(item);
            return item;
        }

        public IEnumerator GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }

    public sealed class CachedDataHostItem
    {
        private readonly CachedDataItemCollection m_cachedData = new CachedDataItemCollection();

        internal CachedDataHostItem(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }

        public CachedDataItemCollection CachedData { get { return m_cachedData; } }
    }

    public sealed class CachedDataItemCollection : IEnumerable
    {
        private readonly List<CachedDataItem> m_items = new List<CachedDataItem>();

        public CachedDataItem this[string id]
        {
            get { return m_items.Find(i => i.Id == id); }
        }

        public CachedDataItem Add(string id, string dataType)
        {
            CachedDataItem item = new CachedDataItem(id, dataType);
            m_items.Add(item);
            return item;
        }

        public IEnumerator GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }

    public sealed class CachedDataItem
    {
        internal CachedDataItem(string id, string dataType)
        {
            Id = id;
            DataType = dataType;
        }

        public string Id { get; private set; }

        public string DataType { get; set; }

        public string Xml { get; set; }

        public void SerializeDataInstance(object value)
        {
            XmlNode node = value as XmlNode;
            if (node != null)
            {
                Xml = node.OuterXml;
                return;
            }
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(value.GetType()).Serialize(writer, value);
                Xml = writer.ToString();
            }
        }
    }
}
