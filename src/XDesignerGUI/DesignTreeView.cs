/*
 * Mirrors the document's element tree in a TreeView, with each node's Tag holding its element.
 * Lookups match nodes by reference in a depth-first search. Assigning Document rebuilds the whole
 * tree. AddElement, UpdateElement and RemoveElement patch single nodes, and do nothing when the
 * node they need is not in the tree.
 */
using System.Windows.Forms;
using XDesignerDom;

namespace XDesignerGUI {
    // the document tree, a node per element with the icon of its kind
    public class DesignTreeView : TreeView {
        protected DesignDocument myDocument;
        public DesignDocument Document { set { myDocument = value; RefreshView(); } }
        /// <summary>
        /// Builds the whole subtree recursively; the same image index is used selected and
        /// unselected, so the icon does not change on selection.
        /// </summary>
        TreeNode CreateNode(DesignElement element) {
            int intIndex = myDocument.GetImageIndex(element);
            TreeNode node = new TreeNode(element.LabelText) { Tag = element, ImageIndex = intIndex, SelectedImageIndex = intIndex };
            if (element is DesignElementContainer)
                foreach (DesignElement child in ((DesignElementContainer)element).Items) node.Nodes.Add(CreateNode(child));
            return node;
        }
        public void RefreshView() {
            // Updates are suspended during the rebuild; afterwards the root is expanded and
            // selected, so each rebuild puts the selection back on the document.
            BeginUpdate();
            Nodes.Clear();
            if (myDocument != null) Nodes.Add(CreateNode(myDocument));
            if (Nodes.Count > 0) Nodes[0].Expand();
            EndUpdate();
            if (Nodes.Count > 0) SelectedNode = Nodes[0];
        }
        /// <summary>
        /// Depth-first and by reference, so one call may visit every node.
        /// </summary>
        static TreeNode Find(TreeNodeCollection nodes, DesignElement element) {
            foreach (TreeNode node in nodes) {
                if (node.Tag == element) return node;
                TreeNode child = Find(node.Nodes, element);
                if (child != null) return child;
            }
            return null;
        }
        public TreeNode GetNode(DesignElement element) { return Find(Nodes, element); }
        public void AddElement(DesignElement element) {
            // If the parent is not in the tree, nothing is added; otherwise the new node arrives
            // with its whole subtree.
            TreeNode parent = GetNode(element.Parent);
            if (parent == null) return;
            parent.Nodes.Add(CreateNode(element));
            parent.Expand();
        }
        public void UpdateElement(DesignElement element) {
            TreeNode node = GetNode(element);
            if (node != null) node.Text = element.LabelText;
        }
        public void RemoveElement(DesignElement element) {
            TreeNode node = GetNode(element);
            if (node != null) node.Remove();
        }
        public DesignElement SelectedElement {
            get { return SelectedNode == null ? null : SelectedNode.Tag as DesignElement; }
            // Assigning an element that is not in the tree leaves the selection unchanged.
            set { TreeNode node = GetNode(value); if (node != null) SelectedNode = node; }
        }
    }
}
