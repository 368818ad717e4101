/*
 * Lays out a parent's children by dock style, in the manner of WinForms docking. It walks the
 * children in order, carves each docked child out of the still-free client rectangle, and shrinks
 * that rectangle for the children that follow. Children with DockStyle.None keep their bounds.
 * Each moved child is invalidated before and after its bounds change, and the base layout runs at
 * the end.
 */
using System.Drawing;
using System.Windows.Forms;
using XDesignerDom;

namespace XDesigner.WinForm {
    public class DesignFormLayout : DesignLayoutManager, IWinFormElement {
        //重载排列元素
        public override void Layout() {
            //计算空白客户区域
            Rectangle myClientRectangle = new Rectangle(0, 0, myParent.ClientWidth, myParent.ClientHeight);
            Rectangle BeginBount;
            Rectangle Targetbount;

            // Order matters because earlier children claim edge space first. For example, in a
            // 400x300 client area a Top child of height 50 takes (0,0,400,50) and leaves
            // (0,50,400,250) for the rest.
            foreach (DesignRectangleElement child in myParent.Items) {
                // Once earlier docks or a Fill leave no free width or height, the remaining
                // children are not positioned at all.
                if (myClientRectangle.Width <= 0 || myClientRectangle.Height <= 0) {
                    break;
                }
                // Children hidden at run time take up no space.
                if (child.InvisibleAtRuntime) continue;
                BeginBount = child.Bounds;
                Targetbount = Rectangle.Empty;
                // Clamps the child's size to the free area so that a docked child never extends
                // past it.
                if (BeginBount.Width > myClientRectangle.Width)
                    BeginBount.Width = myClientRectangle.Width;
                if (BeginBount.Height > myClientRectangle.Height)
                    BeginBount.Height = myClientRectangle.Height;
                // The dock style is read through IWinFormElement, so every visible child is
                // expected to implement it.
                switch ((child as IWinFormElement).DockStyle) {
                    case DockStyle.Left:
                        Targetbount = new Rectangle(myClientRectangle.Left, myClientRectangle.Top,
                            BeginBount.Width, myClientRectangle.Height);
                        // The free area now starts to the right of this child and narrows by its
                        // width. Right and Bottom only shrink the size, because their space is
                        // taken from the far edge.
                        myClientRectangle.X += BeginBount.Width;
                        myClientRectangle.Width -= BeginBount.Width;
                        break;
                    case DockStyle.Top:
                        Targetbount = new Rectangle(myClientRectangle.Left, myClientRectangle.Top,
                            myClientRectangle.Width, BeginBount.Height);
                        myClientRectangle.Y += BeginBount.Height;
                        myClientRectangle.Height -= BeginBount.Height;
                        break;
                    case DockStyle.Right:
                        Targetbount = new Rectangle(myClientRectangle.Right - BeginBount.Width, myClientRectangle.Top,
                            BeginBount.Width, myClientRectangle.Height);
                        myClientRectangle.Width -= BeginBount.Width;
                        break;
                    case DockStyle.Bottom:
                        Targetbount = new Rectangle(myClientRectangle.Left, myClientRectangle.Bottom - BeginBount.Height,
                            myClientRectangle.Width, BeginBount.Height);
                        myClientRectangle.Height -= BeginBount.Height;
                        break;
                    // Fill takes all the remaining space. The empty rectangle then makes the size
                    // check end the loop at the next child.
                    case DockStyle.Fill:
                        Targetbount = myClientRectangle;
                        myClientRectangle = Rectangle.Empty;
                        break;
                    case DockStyle.None:
                        break;
                }
                // Bounds are reassigned only when docking produced a different rectangle.
                // Invalidating before and after repaints both the old area and the new one.
                if (!Targetbount.IsEmpty && !Targetbount.Equals(BeginBount)) {
                    myOwnerDocument.InvalidateElement(child);
                    child.Bounds = Targetbount;
                    myOwnerDocument.InvalidateElement(child);
                }
            }
            base.Layout();
        }

        /// <summary>
        /// The layout itself never docks, and the setter ignores any assignment.
        /// </summary>
        public DockStyle DockStyle {
            get { return DockStyle.None; }
            set { }
        }

        /// <summary>
        /// Produces no WinForms control of its own.
        /// </summary>
        public Control CreateControl() => null;
    }
}
