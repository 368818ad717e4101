/*
 * Checks that edits made in the property list reach the selected element at once. That covers its
 * generated control, its tree node text and the document's modified flag. It also checks that a
 * link's start follows its button however the button moves. Edit hands a value to the named row
 * through ChangeValue, as if typed.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using XDesigner.WinForm;
using XDesignerGUI;
using XDesignerProperty;
using Xunit;

namespace XDesigner.Tests {
    public class PropertyTests {
        static void Edit(PropertyList list, string strName, object Value) { list.ChangeValue(list.Items[strName], Value); }

        [Fact]
        public void EditingInThePropertyListChangesTheElementAtOnce() {
            using (var form = Designer.Start()) {
                Designer.Click(form, "new");
                var doc = Designer.Get<WinFormDesignDocument>(form, "myDesignDocument");
                var list = Designer.Get<PropertyList>(form, "myPropertyList");
                var tree = Designer.Get<DesignTreeView>(form, "myTreeView");
                Designer.Click(form, "window");
                Designer.Drag(form, 0, 0, 300, 200);
                Designer.Click(form, "progressbar");
                Designer.Drag(form, 20, 100, 200, 120);
                Designer.Click(form, "button");
                Designer.Drag(form, 20, 40, 100, 64);
                var win = (DesignWinForm)doc.Items[0];
                var button = (DesignButton)win.Items[1];
                // The last drawn element becomes the object the property list shows.
                Assert.Same(button, list.Items.OwnerObject);
                Assert.Contains(Designer.Get<Panel>(form, "pnlPropertyList").Controls.OfType<Label>(), l => l.Text == "背景色");
                Edit(list, "text", "确定");
                Edit(list, "backcolor", Color.Red);
                Edit(list, "enable", false);
                var b = (Button)button.CreateControl();
                // The control built by CreateControl carries the edited text, colour and enabled
                // state.
                Assert.Equal(new object[] { "确定", Color.Red, false }, new object[] { b.Text, b.BackColor, b.Enabled });
                // The tree node shows the ID followed by the text in parentheses.
                Assert.Equal("Button1 (确定)", tree.GetNode(button).Text);
                Assert.True(doc.Modified);
                Edit(list, "dockstyle", DockStyle.Top);
                // Docking to the top puts the button at the client origin across the full client
                // width, keeping its height of 24.
                Assert.Equal(new Rectangle(0, 0, win.ClientWidth, 24), button.Bounds);
                doc.SetCurrentObject(win.Items[0]);
                Edit(list, "value", 40);
                Assert.Equal(40, ((ProgressBar)((DesignProgressbar)win.Items[0]).CreateControl()).Value);
                doc.SetCurrentObject(win);
                Edit(list, "caption", "主窗体");
                Assert.Equal("主窗体", win.CreateControl().Text);
                Assert.Equal("NewWindow1 (主窗体)", tree.GetNode(win).Text);
            }
        }

        [Fact]
        public void LinkEndFollowsButtonMovedByPropertiesAndAlign() {
            using (var form = Designer.Start()) {
                var doc = Designer.Get<WinFormDesignDocument>(form, "myDesignDocument");
                var list = Designer.Get<PropertyList>(form, "myPropertyList");
                var win = (DesignWinForm)doc.Items[0];
                var button = win.Items.OfType<DesignButton>().Single();
                var link = doc.Items.OfType<DesignFormLink>().Single();
                // A link's AbsBounds location is the centre of Element1, here the demo's button.
                Point Center() { Rectangle r = button.AbsBounds; return new Point(r.X + r.Width / 2, r.Y + r.Height / 2); }
                doc.SetCurrentObject(button);
                // The button is moved first by its top property, then by alignleft against
                // win.Items[0], then with its window through the window's left property. The link
                // start must match the new centre each time.
                Edit(list, "top", 20);
                Assert.Equal(Center(), link.AbsBounds.Location);
                doc.SetCurrentObject(win.Items[0]);
                doc.AddSelection(button);
                Designer.Click(form, "alignleft");
                Assert.Equal(Center(), link.AbsBounds.Location);
                doc.SetCurrentObject(win);
                Edit(list, "left", 60);
                Assert.Equal(Center(), link.AbsBounds.Location);
            }
        }
    }
}
