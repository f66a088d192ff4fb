/*
 * Builds a tree of tab view models for a selected binder, reading it inside a using block over
 * Context.Instance. Top-level tabs (those without a parent) go under a root node, and their
 * children are added recursively. Trashed tabs are skipped at every level, and siblings are sorted
 * by Index and then by Name, both as case-insensitive ordinal strings, so "10" sorts before "2".
 */
using System;
using System.Linq;
using PostSharp.Aspects;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.BinderContentView;

namespace Galdalin.Engagement.UI.Shared
{
    public class SimpleTabTreeBuilder : ISimpleTabTreeBuilder
    {
        public SimpleTabViewModel BuildTabsTree(SelectedBinder selectedBinder)
        {
            using (var context = Context.Instance)
            {
                var tabEntitites = context.GetBinder(selectedBinder.FileRoomId, selectedBinder.BinderId).Tabs
                    .Where(t => t.ParentTab == null && !t.IsTrash)
                    .OrderBy(t => t.Index, StringComparer.OrdinalIgnoreCase)
                    .ThenBy(t => t.Name, StringComparer.OrdinalIgnoreCase);

                var root = SimpleTabViewModel.TabRoot();
                foreach (var tab in tabEntitites)
                    AddTab(tab, root);
                return root;
            }
        }

        private void AddTab(ITabEntity tab, SimpleTabViewModel parentTabViewModel)
        {
            // Each node stores its parent's Id, which is the root's Id for top-level tabs. A
            // trashed tab's whole subtree is left out, because the recursion never reaches its
            // children.
            var vm = new SimpleTabViewModel(parentTabViewModel.Id, tab.TabGuid, tab.Index, tab.Name);
            parentTabViewModel.Tabs.Add(vm);
            foreach (var subTab in tab.Tabs.Where(t => !t.IsTrash)
                .OrderBy(t => t.Index, StringComparer.OrdinalIgnoreCase)
                .ThenBy(t => t.Name, StringComparer.OrdinalIgnoreCase))
            {
                AddTab(subTab, vm);
            }
        }
    }
}
