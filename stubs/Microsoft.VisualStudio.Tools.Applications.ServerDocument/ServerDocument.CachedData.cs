// Stands in for the data cache of Microsoft.VisualStudio.Tools.Applications.ServerDocument (VSTO 4 runtime):
// ServerDocument.CachedData and Save, and the cached-data classes, called by part 152
// (Galdalin.KnowledgeCoach.OpenXMLWordRenderer). No VSTO runtime stands here to read or write a document's data
// cache: every document reads with an empty cache (no host item), and Save refuses.
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Tools.Applications
{
    public partial class ServerDocument
    {
        private readonly CachedData m_cachedData = new CachedData();

        public CachedData CachedData { get { return m_cachedData; } }

        public void Save()
        {
            throw new InvalidOperationException("The document '" + m_documentPath + "' is not cache-enabled: no VSTO runtime stands here.");
        }
    }

    public sealed class CachedData
    {
        private readonly CachedDataHostItemCollection m_hostItems = new CachedDataHostItemCollection();

        public CachedDataHostItemCollection HostItems { get { return m_hostItems; } }
    }

    public sealed class CachedDataHostItemCollection
    {
        private readonly List<CachedDataHostItem> m_items = new List<CachedDataHostItem>();

        public CachedDataHostItem this[string id]
        {
            get { return m_items.Find(i => i.Id == id); }
        }
    }

    public sealed class CachedDataHostItem
    {
        private readonly CachedDataItemCollection m_cachedData = new CachedDataItemCollection();

        public string Id { get; private set; }

        public CachedDataItemCollection CachedData { get { return m_cachedData; } }
    }

    public sealed class CachedDataItemCollection
    {
        private readonly List<CachedDataItem> m_items = new List<CachedDataItem>();

        public CachedDataItem this[string id]
        {
            get { return m_items.Find(i => i.Id == id); }
        }
    }

    public sealed class CachedDataItem
    {
        public string Id { get; private set; }

        public string Xml { get; set; }
    }
}
