// Stand-in for DevExpress.XtraTreeList: a TreeView filled from a list data source, each record
// a node under the record whose key (KeyFieldName) is its parent's (ParentFieldName); the columns
// are the records' properties, the node text the first column's value. A find filter keeps the
// nodes whose text contains it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum FilterMode { Default, Standard, Smart, Extended, ParentBranch, EntireBranch }

    public class TreeListOptionsBehavior { public bool Editable { get; set; } = true; }

    /// <summary>
    /// FilterMode is stored here but never read, so a find filter always puts the matching nodes at
    /// the top level whatever the mode; DevExpress applies the mode.
    /// </summary>
    public class TreeListOptionsFilter { public FilterMode FilterMode { get; set; } }

    public class TreeListOptionsFind
    {
        public bool AllowIncrementalSearch { get; set; }
        public bool ExpandNodesOnIncrementalSearch { get; set; }
    }

    public class TreeListOptionsView
    {
        public bool ShowColumns { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
    }

    public class TreeList : TreeView, ISupportInitialize
    {
        private object _dataSource;
        private string _keyFieldName, _parentFieldName, _findFilter = string.Empty;

        public TreeList()
        {
            HideSelection = false;
            AfterSelect += (s, e) => FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(e.Node as TreeListNode));
        }

        public object DataSource { get => _dataSource; set { _dataSource = value; Rebuild(); } }
        public string KeyFieldName { get => _keyFieldName; set { _keyFieldName = value; Rebuild(); } }
        public string ParentFieldName { get => _parentFieldName; set { _parentFieldName = value; Rebuild(); } }
        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();
        /// <summary>
        /// This hides the TreeView border style, and the value is kept but never applied.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }
        /// <summary>
        /// This is stored only. Rebuild copies a GetStateImage handler's index into each node, but
        /// the TreeView draws that index from its own StateImageList, not from this property as
        /// DevExpress does.
        /// </summary>
        public object StateImageList { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        /// <summary>
        /// None of the behaviour, find or view options is read, so editing, column headers, lines
        /// and the indicator follow the plain TreeView and not these settings.
        /// </summary>
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();

        /// <summary>The selected node, as a list of at most one.</summary>
        public List<TreeListNode> Selection => SelectedNode is TreeListNode node ? new List<TreeListNode> { node } : new List<TreeListNode>();

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event GetStateImageEventHandler GetStateImage;

        public object GetDataRecordByNode(TreeListNode node) => node?.Record;

        public void ApplyFindFilter(string text)
        {
            _findFilter = text ?? string.Empty;
            Rebuild();
        }

        public void BeginInit() { }

        public void EndInit() { }

        private void Rebuild()
        {
            BeginUpdate();
            Nodes.Clear();
            List<object> records = (_dataSource as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
            if (records.Count > 0 && Columns.Count == 0)
                foreach (PropertyInfo property in records[0].GetType().GetProperties())
                    Columns.Add(new TreeListColumn { FieldName = property.Name, Caption = property.Name, Visible = true });
            var nodes = records.Select(r => new TreeListNode(r, Columns.Count > 0 ? Convert.ToString(Value(r, Columns[0].FieldName)) : r.ToString())).ToList();
            foreach (TreeListNode node in nodes.Where(n => _findFilter.Length == 0 || n.Text.IndexOf(_findFilter, StringComparison.CurrentCultureIgnoreCase) >= 0))
            {
                object parentKey = _parentFieldName == null ? null : Value(node.Record, _parentFieldName);
                TreeListNode parent = _keyFieldName == null || parentKey == null || _findFilter.Length > 0 ? null
                    : nodes.FirstOrDefault(p => p != node && Equals(Convert.ToString(Value(p.Record, _keyFieldName)), Convert.ToString(parentKey)));
                (parent?.Nodes ?? Nodes).Add(node);
            }
            foreach (TreeListNode node in nodes)
            {
                var args = new GetStateImageEventArgs(node);
                GetStateImage?.Invoke(this, args);
                node.StateImageIndex = args.NodeImageIndex;
            }
            EndUpdate();
        }

        internal static object Value(object record, string field) => record?.GetType().GetProperty(field)?.GetValue(record);
    }

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode node) { Node = node; }

        public TreeListNode Node { get; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class GetStateImageEventArgs : EventArgs
    {
        public GetStateImageEventArgs(TreeListNode node) { Node = node; }

        public TreeListNode Node { get; }
        public int NodeImageIndex { get; set; } = -1;
    }

    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class TreeListColumnCollection : Collection<TreeListColumn> { }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode : TreeNode
    {
        public TreeListNode(object record, string text) : base(text) { Record = record; }

        public object Record { get; }
        public new TreeList TreeList => (TreeList)TreeView;

        public object GetValue(TreeListColumn column) => TreeList.Value(Record, column.FieldName);
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}
