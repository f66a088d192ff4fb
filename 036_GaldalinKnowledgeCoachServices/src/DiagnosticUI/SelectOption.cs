// One choosable entry (a tab or a workpaper) in the diagnostic summary's filter lists; declared nowhere in the tree.
namespace Galdalin.KnowledgeCoach.Services.DiagnosticUI
{
    public class SelectOption
    {
        public SelectOption(string name, string index, string tag)
        {
            Name = name;
            Index = index;
            Tag = tag;
        }

        public string Name { get; set; }

        /// <summary>The tab index (e.g. "A1a"), indented by leading spaces for sub tabs; empty when there is none.</summary>
        public string Index { get; set; }

        /// <summary>The id of the tab or workpaper.</summary>
        public string Tag { get; set; }

        /// <summary>The id of the parent tab.</summary>
        public string ParentTag { get; set; }

        public bool Select { get; set; }

        public bool Visible { get; set; }

        /// <summary>Index and name as listed, e.g. "A1a - Planning"; the name alone when there is no index.</summary>
        public string IndexName
        {
            get { return string.IsNullOrEmpty(Index) ? Name : Index + " - " + Name; }
        }
    }
}
