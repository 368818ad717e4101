/*
 * Callback signature pairing a tree node with a design element, returning a flag.
 */
using System.Windows.Forms;
using XDesignerDom;

namespace XDesigner
{
	public delegate bool RefreshTreeNodeHandler(TreeNode node, DesignElement element);
}
