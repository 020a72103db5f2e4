// Stand-in for the DevExpress WinForms tree list (DevExpress.XtraTreeList: TreeList, TreeListColumn, TreeListNode),
// built on System.Windows.Forms: a TreeView showing the first column's value of each node, under a header label
// with the first column's caption.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsBehavior
    {
        /// <summary>
        /// Stored only; no filtering is offered, as DevExpress would.
        /// </summary>
        public bool EnableFiltering { get; set; }
    }

    public class TreeListOptionsView
    {
        /// <summary>
        /// Stored only. ShowColumns just hides the header label, because the tree shows only the
        /// first column.
        /// </summary>
        public bool EnableAppearanceOddRow { get; set; }
        public bool ShowColumns { get; set; } = true;
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) { OldNode = oldNode; Node = node; }
        public TreeListNode OldNode { get; }
        public TreeListNode Node { get; }
    }

    /// <summary>
    /// A tree of nodes holding a value per column. A mouse click first focuses the node under the mouse, then raises
    /// MouseClick; the first node added is focused, as in the original control.
    /// </summary>
    public class TreeList : Control, ISupportInitialize
    {
        internal readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false, FullRowSelect = true };
        internal readonly Label header = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft, BorderStyle = BorderStyle.FixedSingle };
        TreeListNode focusedNode;
        int nextId;

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this, null);
            Controls.Add(tree);
            Controls.Add(header);
            tree.MouseDown += (s, e) => { TreeNode n = NodeAt(e.Y); if (n != null) tree.SelectedNode = n; };
            tree.AfterSelect += (s, e) => SetFocused(e.Node?.Tag as TreeListNode);
            // Coordinates are shifted from the TreeView's space to the TreeList's, so handlers
            // read points on the TreeList itself.
            tree.MouseClick += (s, e) => OnMouseClick(new MouseEventArgs(e.Button, e.Clicks, e.X + tree.Left, e.Y + tree.Top, e.Delta));
            tree.MouseDoubleClick += (s, e) => OnMouseDoubleClick(new MouseEventArgs(e.Button, e.Clicks, e.X + tree.Left, e.Y + tree.Top, e.Delta));
            tree.KeyDown += (s, e) => OnKeyDown(e);
        }

        public TreeListColumnCollection Columns { get; }
        public TreeListNodes Nodes { get; }
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        public TreeListNode FocusedNode
        {
            get { return focusedNode; }
            set { tree.SelectedNode = value?.treeNode; SetFocused(value); }
        }

        /// <summary>Adds a node; nodeData is an array of column values (or a single value for the first column).</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            object[] values = nodeData as object[] ?? new[] { nodeData };
            var node = new TreeListNode(this, parentNode, nextId++, values) { Tag = tag };
            (parentNode?.Nodes ?? Nodes).Add(node);
            // Setting FocusedNode selects the new TreeNode, so FocusedNodeChanged fires on the
            // first append.
            if (focusedNode == null) FocusedNode = node;
            return node;
        }

        public void ClearNodes()
        {
            Nodes.Clear();
            SetFocused(null);
        }

        public void ExpandAll() { tree.ExpandAll(); }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { UpdateHeader(); }

        internal void UpdateHeader()
        {
            header.Text = Columns.Count > 0 ? Columns[0].Caption : "";
            header.Visible = OptionsView.ShowColumns && header.Text.Length > 0;
        }

        void SetFocused(TreeListNode node)
        {
            if (node == focusedNode) return;
            TreeListNode old = focusedNode;
            focusedNode = node;
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
        }

        // The node on the row under the mouse (anywhere across the row).
        TreeNode NodeAt(int y)
        {
            for (TreeNode n = tree.TopNode; n != null; n = n.NextVisibleNode)
                if (y >= n.Bounds.Top && y < n.Bounds.Bottom) return n;
            return null;
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowMove { get; set; } = true;
    }

    public class TreeListColumn : Component
    {
        string caption = "";
        internal TreeList treeList;
        public string Caption { get { return caption; } set { caption = value ?? ""; treeList?.UpdateHeader(); } }
        public string FieldName { get; set; } = "";
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        /// <summary>
        /// Width, Visible and VisibleIndex are stored only; no column layout follows them.
        /// </summary>
        public int Width { get; set; } = 75;
        public int AbsoluteIndex { get { return treeList?.Columns.IndexOf(this) ?? -1; } }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public TreeList TreeList { get { return treeList; } }
    }

    public class TreeListColumnCollection : IEnumerable<TreeListColumn>
    {
        readonly TreeList owner;
        readonly List<TreeListColumn> list = new List<TreeListColumn>();
        internal TreeListColumnCollection(TreeList owner) { this.owner = owner; }
        public int Count { get { return list.Count; } }
        public TreeListColumn this[int index] { get { return list[index]; } }
        public TreeListColumn this[string fieldName] { get { return list.Find(c => c.FieldName == fieldName); } }
        public void Add(TreeListColumn column) { column.treeList = owner; list.Add(column); owner.UpdateHeader(); }
        public void AddRange(TreeListColumn[] columns) { foreach (TreeListColumn c in columns) Add(c); }
        public void Clear() { list.Clear(); owner.UpdateHeader(); }
        public int IndexOf(TreeListColumn column) { return list.IndexOf(column); }
        public IEnumerator<TreeListColumn> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A tree node with a value per column and a Tag.</summary>
    public class TreeListNode
    {
        internal readonly TreeNode treeNode;
        readonly object[] values;

        internal TreeListNode(TreeList treeList, TreeListNode parent, int id, object[] values)
        {
            TreeList = treeList;
            ParentNode = parent;
            Id = id;
            this.values = values;
            Nodes = new TreeListNodes(treeList, this);
            // The shown text is taken from the first value once, at creation, and is not updated
            // later.
            treeNode = new TreeNode(GetDisplayText(0)) { Tag = this };
        }

        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; }
        public TreeListNodes Nodes { get; }
        public int Id { get; }
        public object Tag { get; set; }
        public bool Expanded { get { return treeNode.IsExpanded; } set { if (value) treeNode.Expand(); else treeNode.Collapse(); } }

        public object GetValue(int columnIndex) { return columnIndex >= 0 && columnIndex < values.Length ? values[columnIndex] : null; }
        public object GetValue(TreeListColumn column) { return GetValue(column.AbsoluteIndex); }
        public string GetDisplayText(int columnIndex) { return GetValue(columnIndex)?.ToString() ?? ""; }
        public string GetDisplayText(TreeListColumn column) { return GetDisplayText(column.AbsoluteIndex); }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly TreeList treeList;
        readonly TreeListNode owner;
        readonly List<TreeListNode> list = new List<TreeListNode>();
        internal TreeListNodes(TreeList treeList, TreeListNode owner) { this.treeList = treeList; this.owner = owner; }
        TreeNodeCollection Target { get { return owner == null ? treeList.tree.Nodes : owner.treeNode.Nodes; } }
        public int Count { get { return list.Count; } }
        public TreeListNode this[int index] { get { return list[index]; } }
        internal void Add(TreeListNode node) { list.Add(node); Target.Add(node.treeNode); }
        public void Clear() { list.Clear(); Target.Clear(); }
        public IEnumerator<TreeListNode> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
}
