// Stand-in for DevExpress Blazor's DxTreeView: nested lists of Data (children and text read through the
// given expressions); a click on a node opens or closes it.
using System.Collections;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor
{
    public class DxTreeView : ComponentBase
    {
        [Parameter] public IEnumerable Data { get; set; }
        [Parameter] public bool AllowSelectNodes { get; set; }
        [Parameter] public TreeViewNodeExpandCollapseAction NodeExpandCollapseAction { get; set; }
        [Parameter] public Expression<Func<object, bool>> HasChildrenExpression { get; set; }
        [Parameter] public Expression<Func<object, IEnumerable>> ChildrenExpression { get; set; }
        [Parameter] public Expression<Func<object, string>> TextExpression { get; set; }
        [Parameter] public RenderFragment<ITreeViewNodeInfo> NodeTemplate { get; set; }

        private readonly HashSet<object> expanded = new(ReferenceEqualityComparer.Instance);
        private Func<object, bool> hasChildren;
        private Func<object, IEnumerable> children;
        private Func<object, string> text;

        protected override void OnParametersSet()
        {
            hasChildren = HasChildrenExpression?.Compile() ?? (item => children(item) != null);
            children = ChildrenExpression?.Compile() ?? (_ => null);
            text = TextExpression?.Compile() ?? (item => item?.ToString());
        }

        /// <summary>Opens the parents of every node the predicate picks.</summary>
        public void ExpandToNode(Func<ITreeViewNodeInfo, bool> predicate)
        {
            var changed = false;
            foreach (var (node, parents) in Nodes(Data, 0, Array.Empty<object>()))
                if (predicate(node))
                    foreach (var parent in parents) changed |= expanded.Add(parent);
            if (changed) StateHasChanged();
        }

        public bool GetNodeExpanded(Func<ITreeViewNodeInfo, bool> predicate) =>
            Nodes(Data, 0, Array.Empty<object>()).FirstOrDefault(n => predicate(n.Node)).Node is { } node && expanded.Contains(node.DataItem);

        private IEnumerable<(NodeInfo Node, object[] Parents)> Nodes(IEnumerable items, int level, object[] parents)
        {
            foreach (var item in items ?? Array.Empty<object>())
            {
                yield return (new NodeInfo(item, level), parents);
                if (hasChildren(item))
                    foreach (var child in Nodes(children(item), level + 1, parents.Append(item).ToArray())) yield return child;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder) => AddList(builder, Data, 0);

        private void AddList(RenderTreeBuilder builder, IEnumerable items, int level)
        {
            if (items == null) return;
            builder.OpenElement(0, "ul");
            builder.AddAttribute(1, "class", level == 0 ? "list-unstyled" : "list-unstyled pl-3");
            foreach (var item in items)
            {
                builder.OpenElement(2, "li");
                builder.OpenElement(3, "div");
                // Any click toggles the node, whatever NodeExpandCollapseAction says, and
                // AllowSelectNodes is never read, so no node is ever selected; DevExpress's
                // DxTreeView honors both settings.
                builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Toggle(item)));
                if (NodeTemplate != null) builder.AddContent(5, NodeTemplate(new NodeInfo(item, level)));
                else builder.AddContent(6, text(item));
                builder.CloseElement();
                if (expanded.Contains(item) && hasChildren(item))
                {
                    builder.OpenRegion(7);
                    AddList(builder, children(item), level + 1);
                    builder.CloseRegion();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        private void Toggle(object item)
        {
            if (!expanded.Remove(item)) expanded.Add(item);
        }

        private record NodeInfo(object DataItem, int Level) : ITreeViewNodeInfo;
    }
}
