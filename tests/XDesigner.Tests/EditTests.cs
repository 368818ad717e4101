/*
 * Exercises edit commands sent through HandleCommand: copy, cut, paste and delete on the demo
 * document, and align, spacing and centring commands on three buttons. It also covers drawing
 * order, zoom limits, preview, the font and colour dialogs and the about box. Most tests build
 * their layout with ThreeButtons, while the copy test uses the demo's two windows, whose first
 * window holds a button linked to the second. Selection order matters: SetCurrentObject sets the
 * reference element and AddSelection adds the rest.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using XDesigner.WinForm;
using XDesignerDom;
using XDesignerGUI;
using Xunit;

namespace XDesigner.Tests {
    // delete, cut, copy, paste, align, order and view commands
    public class EditTests {
        [Fact]
        public void CopyPastesWithNewIdsCutMovesAndDeleteTakesItsLinks() {
            using (var form = Designer.Start()) {
                var doc = Designer.Get<WinFormDesignDocument>(form, "myDesignDocument");
                var tree = Designer.Get<DesignTreeView>(form, "myTreeView");
                // The demo document opens with two windows; the first holds one button linked to
                // the second window.
                DesignWinForm win1 = (DesignWinForm)doc.Items[0], win2 = (DesignWinForm)doc.Items[1];
                DesignButton button = win1.Items.OfType<DesignButton>().Single();
                doc.SetCurrentObject(button);
                form.HandleCommand("copy");
                form.HandleCommand("paste");
                DesignButton copy = (DesignButton)win1.Items.Last();
                // The copy gets a fresh ID, the same text and an offset of 8 in both directions.
                Assert.Equal("Button2", copy.ID);
                Assert.Equal(((Button)button.CreateControl()).Text, ((Button)copy.CreateControl()).Text);
                Assert.Equal(new Point(button.Bounds.X + 8, button.Bounds.Y + 8), copy.Bounds.Location);
                Assert.NotNull(tree.GetNode(copy));
                doc.SetCurrentObject(copy);
                form.HandleCommand("cut");
                Assert.DoesNotContain(copy, win1.Items);
                Assert.Null(tree.GetNode(copy));
                doc.SetCurrentObject(win2);
                // Pasting the cut copy into the second window names it Button1 although the first
                // window still holds a Button1, so numbering runs per window.
                form.HandleCommand("paste");
                Assert.Equal("Button1", win2.Items.OfType<DesignButton>().Single().ID);
                doc.SetCurrentObject(button);
                // Deleting the linked button also removes the link that used it.
                form.HandleCommand("delete");
                Assert.DoesNotContain(button, win1.Items);
                Assert.Empty(doc.Items.OfType<DesignFormLink>());
            }
        }

        /// <summary>
        /// Builds a 400x300 window with three buttons whose client bounds are (10,10,80,24),
        /// (100,50,60,30) and (200,120,40,20). Each drag adds the client offset (4,24), so the
        /// first button is dragged from (14,34) to (94,58).
        /// </summary>
        static (DesignWinForm, DesignButton[]) ThreeButtons(frmFormDesigner2 form, WinFormDesignDocument doc) {
            Designer.Click(form, "new");
            Designer.Click(form, "window");
            Designer.Drag(form, 0, 0, 400, 300);
            foreach (int[] r in new[] { new[] { 10, 10, 80, 24 }, new[] { 100, 50, 60, 30 }, new[] { 200, 120, 40, 20 } }) {
                Designer.Click(form, "button");
                Designer.Drag(form, r[0] + 4, r[1] + 24, r[0] + r[2] + 4, r[1] + r[3] + 24);
            }
            DesignWinForm win = (DesignWinForm)doc.Items[0];
            return (win, win.Items.Cast<DesignButton>().ToArray());
        }

        /// <summary>
        /// Expected bounds after each command, with buttons[0] as reference. aligncenter puts each
        /// centre at 10+40 = 50, giving x 50-30 = 20 and 50-20 = 30. alignbottom uses bottom 34,
        /// giving y 4 and 14. aligngrid moves positions to multiples of 8 (10→8, 100→96, 50→48),
        /// and aligngridsize does the same to sizes (60→64, 30→32, 20→16).
        /// </summary>
        [Theory]
        [InlineData("alignleft", "10,10,80,24 10,50,60,30 10,120,40,20")]
        [InlineData("aligncenter", "10,10,80,24 20,50,60,30 30,120,40,20")]
        [InlineData("alignright", "10,10,80,24 30,50,60,30 50,120,40,20")]
        [InlineData("aligntop", "10,10,80,24 100,10,60,30 200,10,40,20")]
        [InlineData("alignlinecenter", "10,10,80,24 100,7,60,30 200,12,40,20")]
        [InlineData("alignbottom", "10,10,80,24 100,4,60,30 200,14,40,20")]
        [InlineData("alignwidth", "10,10,80,24 100,50,80,30 200,120,80,20")]
        [InlineData("alignheight", "10,10,80,24 100,50,60,24 200,120,40,24")]
        [InlineData("alignsize", "10,10,80,24 100,50,80,24 200,120,80,24")]
        [InlineData("aligngrid", "8,8,80,24 96,48,60,30 200,120,40,20")]
        [InlineData("aligngridsize", "10,10,80,24 100,50,64,32 200,120,40,16")]
        [InlineData("alignlinedis", "10,10,80,24 115,50,60,30 200,120,40,20")]
        [InlineData("biglinedis", "10,10,80,24 108,50,60,30 216,120,40,20")]
        [InlineData("smalllinedis", "10,10,80,24 92,50,60,30 184,120,40,20")]
        [InlineData("removelinedis", "10,10,80,24 90,50,60,30 150,120,40,20")]
        [InlineData("alignupdowndis", "10,10,80,24 100,62,60,30 200,120,40,20")]
        [InlineData("bigupdowndis", "10,10,80,24 100,58,60,30 200,136,40,20")]
        [InlineData("smallupdowndis", "10,10,80,24 100,42,60,30 200,104,40,20")]
        [InlineData("removeupdowndis", "10,10,80,24 100,34,60,30 200,64,40,20")]
        [InlineData("boundscenter", "81,10,80,24 171,50,60,30 271,120,40,20")]
        [InlineData("boundslinecenter", "10,71,80,24 100,111,60,30 200,181,40,20")]
        public void AlignCommandsUseTheFirstSelectedAndTheGrid(string strCommand, string strExpected) {
            using (var form = Designer.Start()) {
                var doc = Designer.Get<WinFormDesignDocument>(form, "myDesignDocument");
                var (win, buttons) = ThreeButtons(form, doc);
                doc.SetCurrentObject(buttons[0]);
                doc.AddSelection(buttons[1]);
                doc.AddSelection(buttons[2]);
                // alignlinedis keeps the outer buttons and splits the free width evenly. Here 230
                // of span minus 180 of widths leaves two gaps of 25, so the middle x is 90+25 =
                // 115. The big and small commands change each gap by 8, moving later buttons by 8
                // and 16, and the remove command closes the gaps (90, then 150). boundscenter
                // centres the group in the 392-wide client: (392-230)/2 = 81, a shift of 71.
                form.HandleCommand(strCommand);
                Assert.Equal(strExpected, string.Join(" ", buttons.Select(b => $"{b.Bounds.X},{b.Bounds.Y},{b.Bounds.Width},{b.Bounds.Height}")));
            }
        }

        [Fact]
        public void OrderCommandsChangeTheDrawingOrderAndSortByPosition() {
            using (var form = Designer.Start()) {
                var doc = Designer.Get<WinFormDesignDocument>(form, "myDesignDocument");
                var (win, b) = ThreeButtons(form, doc);
                doc.SetCurrentObject(b[1]);
                form.HandleCommand("bringfront");
                // bringfront moves the current element to the end of its container's list, and
                // sendtoback moves it to the start.
                Assert.Equal(new DesignElement[] { b[0], b[2], b[1] }, win.Items);
                doc.SetCurrentObject(b[1]);
                form.HandleCommand("sendtoback");
                Assert.Equal(new DesignElement[] { b[1], b[0], b[2] }, win.Items);
                // sortposition restores the order by position, and the tree's child nodes follow
                // the same order.
                form.HandleCommand("sortposition");
                Assert.Equal(b, win.Items);
                Assert.Equal(b, Designer.Get<DesignTreeView>(form, "myTreeView").GetNode(win).Nodes.Cast<TreeNode>().Select(n => n.Tag));
            }
        }

        [Fact]
        public void ZoomStopsAtItsLimitsAndPreviewHidesTheScaleView() {
            using (var form = Designer.Start()) {
                var doc = Designer.Get<WinFormDesignDocument>(form, "myDesignDocument");
                // Each zoomin multiplies the scale by 0.75; after four steps (about 0.316) its
                // button is disabled.
                for (int i = 0; i < 4; i++) form.HandleCommand("zoomin");
                Assert.False(form.myToolbar.GetButton("zoomin").Enable);
                Assert.Equal(0.75f * 0.75f * 0.75f * 0.75f, doc.ViewScale.XZoom, 4);
                // The scroll area shrinks with the scale, below the document's unscaled width.
                Assert.True(Designer.Get<DesignEditControl>(form, "ctlDesign").AutoScrollMinSize.Width < doc.Width);
                form.HandleCommand("clearzoom");
                Assert.True(form.myToolbar.GetButton("zoomin").Enable);
                Assert.Equal(1f, doc.ViewScale.XZoom);
                // Preview hides the scale viewer panel.
                Designer.Click(form, "preview");
                Assert.False(Designer.Get<Panel>(form, "pnlScaleViewer").Visible);
            }
        }

        [Fact]
        public void FontAndTextColorGoToEverySelectedElementWithText() {
            using (var form = Designer.Start()) {
                var doc = Designer.Get<WinFormDesignDocument>(form, "myDesignDocument");
                var (win, b) = ThreeButtons(form, doc);
                var list = Designer.Get<XDesignerProperty.PropertyList>(form, "myPropertyList");
                doc.SetCurrentObject(b[0]);
                // Values go in through the property list as typed text and colour; the font string
                // becomes a 14 pt font.
                list.ChangeValue(list.Items["font"], "Serif, 14pt");
                list.ChangeValue(list.Items["textcolor"], Color.Red);
                doc.AddSelection(b[1]);
                // Both dialogs are closed with OK and no changes, yet b[1] ends with b[0]'s size
                // and colour. So the dialogs start from the current element and apply to every
                // selected one, while unselected b[2] keeps the default font.
                Designer.AnswerDialog(() => form.HandleCommand("font"), DialogResult.OK);
                Designer.AnswerDialog(() => form.HandleCommand("textcolor"), DialogResult.OK);
                Assert.Equal(14f, b[1].Font.Size);
                Assert.Equal(Color.Red.ToArgb(), b[1].TextColor.ToArgb());
                Assert.Equal(Control.DefaultFont, b[2].Font);
            }
        }

        [Fact]
        public void AboutShowsNameIconAndText() {
            using (var form = Designer.Start()) {
                string strText = null;
                // The title, the label texts and whether the picture box has an image are joined
                // with | for a single comparison.
                Designer.AnswerDialog(() => form.HandleCommand("about"), DialogResult.OK,
                    dlg => strText = dlg.Text + "|" + string.Join("|", dlg.Controls.OfType<Label>().Select(l => l.Text)) + "|" + (dlg.Controls.OfType<PictureBox>().Single().Image != null));
                Assert.Equal("XDesigner 窗体设计器|XDesigner 窗体设计器|" + AppResource.Instance.GetStringRes("about") + "|True", strText);
            }
        }
    }
}
