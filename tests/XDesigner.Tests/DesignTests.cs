/*
 * Drives the designer through its toolbar and simulated mouse drags, then checks the element tree,
 * bounds and selection that result. Each test starts the main form and runs "new". It then picks a
 * tool and drags in document coordinates through Designer.Drag. Bounds are relative to the parent
 * window's client area, while AbsBounds are in document space. The two differ by the window's
 * position plus a client offset of (4,24), which the expected numbers reflect.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using XDesigner.WinForm;
using XDesignerDom;
using XDesignerGUI;
using Xunit;

namespace XDesigner.Tests {
    // creating, linking, selecting and moving with the tools on the design panel
    public class DesignTests {
        /// <summary>
        /// Runs "new" first, so the test starts from an empty document whose IDs count from 1.
        /// </summary>
        static WinFormDesignDocument NewDocument(frmFormDesigner2 form) {
            Designer.Click(form, "new");
            return Designer.Get<WinFormDesignDocument>(form, "myDesignDocument");
        }

        [Fact]
        public void CreateToolsDrawElementsInTheirContainers() {
            using (var form = Designer.Start()) {
                var doc = NewDocument(form);
                // A button dragged where no window lies is not created, so doc.Items stays empty.
                Designer.Click(form, "button");
                Designer.Drag(form, 20, 20, 100, 50);
                Assert.Empty(doc.Items);
                Designer.Click(form, "window");
                Designer.Drag(form, 20, 20, 380, 300);
                DesignWinForm win = Assert.IsType<DesignWinForm>(Assert.Single(doc.Items));
                // Bounds run from the drag start to its end: 380-20 = 360 wide and 300-20 = 280
                // high.
                Assert.Equal(new Rectangle(20, 20, 360, 280), win.Bounds);
                // After one element is drawn the toolbar falls back to the pointer tool, so each
                // further shape needs its tool clicked again.
                Assert.True(form.myToolbar.GetPushed("point"));
                Assert.False(form.myToolbar.GetPushed("window"));
                Designer.Click(form, "groupbox");
                Designer.Drag(form, 40, 60, 240, 200);
                // The first button lies inside the group box (x 40 to 240) and the second, at x
                // 260, lies outside it, so each goes to the innermost container under it.
                Designer.Click(form, "button");
                Designer.Drag(form, 60, 100, 140, 124);
                Designer.Click(form, "button");
                Designer.Drag(form, 260, 60, 340, 84);
                var group = Assert.IsType<DesignGroupBox>(win.Items[0]);
                var inner = Assert.IsType<DesignButton>(Assert.Single(group.Items));
                // IDs count in creation order within the window, so the nested button is Button1
                // and the later one Button2.
                Assert.Equal("Button1", inner.ID);
                Assert.Equal("Button2", win.Items.OfType<DesignButton>().Single().ID);
                Assert.Same(win, doc.GetOwnerForm(inner));
                Assert.Same(inner.Parent, group);
                // AbsBounds is in document space, so it equals the drag start even though the
                // button sits two containers deep.
                Assert.Equal(new Point(60, 100), inner.AbsBounds.Location);
                // The last drawn element becomes the current object.
                Assert.Same(win.Items[1], doc.CurrentObject);
                TreeNode node = Designer.Get<DesignTreeView>(form, "myTreeView").GetNode(inner);
                Assert.Equal(3, node.ImageIndex);
                Assert.Same(group, node.Parent.Tag);
                Assert.StartsWith("Button1", node.Text);
            }
        }

        [Fact]
        public void LinkJoinsButtonToWindowAndFollowsMoves() {
            using (var form = Designer.Start()) {
                var doc = NewDocument(form);
                Designer.Click(form, "window");
                Designer.Drag(form, 0, 0, 200, 150);
                Designer.Click(form, "button");
                Designer.Drag(form, 20, 40, 100, 64);
                Designer.Click(form, "window");
                Designer.Drag(form, 300, 0, 500, 150);
                DesignButton button = (DesignButton)((DesignWinForm)doc.Items[0]).Items[0];
                Designer.Click(form, "link");
                // The drag starts inside the button (20..100, 40..64) and ends inside the second
                // window (300..500, 0..150), which become Element1 and Element2.
                Designer.Drag(form, 50, 50, 400, 100);
                var link = Assert.IsType<DesignFormLink>(doc.Items.Last());
                Assert.Same(button, link.Element1);
                Assert.Same(doc.Items[1], link.Element2);
                // The link runs from the button's centre (60,52) to the second window's centre
                // (400,75). Both end pixels count, so width is 400-60+1 = 341 and height 75-52+1 =
                // 24.
                Assert.Equal(new Rectangle(60, 52, 341, 24), link.AbsBounds);
                Designer.Drag(form, 400, 10, 400, 110);
                Assert.Equal(100, ((DesignWinForm)doc.Items[1]).Bounds.Top);
                // The moved window's centre drops to y 175, so the height grows to 175-52+1 = 124
                // while the start stays at the button.
                Assert.Equal(new Rectangle(60, 52, 341, 124), link.AbsBounds);
            }
        }

        [Fact]
        public void ClickSelectsDragMovesWithinParentHandleResizesTreeSelectsAndMoveToolPans() {
            using (var form = Designer.Start()) {
                var doc = NewDocument(form);
                var tree = Designer.Get<DesignTreeView>(form, "myTreeView");
                Designer.Click(form, "window");
                Designer.Drag(form, 0, 0, 300, 200);
                Designer.Click(form, "button");
                Designer.Drag(form, 20, 40, 100, 64);
                var win = (DesignWinForm)doc.Items[0];
                var button = (DesignButton)win.Items[0];
                // A drag with equal ends acts as a click; (150,150) lies in the window but on no
                // control.
                Designer.Drag(form, 150, 150, 150, 150);
                Assert.Same(win, doc.CurrentObject);
                Assert.Same(win, tree.SelectedElement);
                // The button is dragged 500 right but stays inside its window. The client area is
                // 292 wide, so x stops at 292-80 = 212, and y in client terms is 40-24 = 16.
                Designer.Drag(form, 30, 50, 530, 50);
                Assert.Same(button, doc.CurrentObject);
                Assert.Equal(new Rectangle(212, 16, 80, 24), button.Bounds);
                // (296,64) is the button's bottom-right corner in document space, 4+212+80 and
                // 24+16+24, so dragging it 20 down resizes it to height 44 instead of moving it.
                Designer.Drag(form, 296, 64, 296, 84);
                Assert.Equal(new Rectangle(212, 16, 80, 44), button.Bounds);
                // Selecting a node in the tree sets the document's current object.
                tree.SelectedNode = tree.GetNode(win);
                Assert.Same(win, doc.CurrentObject);
                Designer.Click(form, "window");
                // A far-off second window makes the document larger than the view so it can
                // scroll.
                Designer.Drag(form, 900, 700, 1100, 850);
                Designer.Click(form, "move");
                // The move tool pans the view by the drag vector, shown as AutoScrollPosition
                // (-100,-50), and leaves the elements where they are.
                Designer.Drag(form, 300, 300, 200, 250);
                Assert.Equal(new Point(-100, -50), Designer.Get<DesignEditControl>(form, "ctlDesign").AutoScrollPosition);
                Assert.Equal(new Rectangle(0, 0, 300, 200), win.Bounds);
            }
        }
    }
}
