/*
 * Builds a window with nested containers and a link, turns it into a real Form with CreateControl,
 * and clicks the generated button. Checks that nesting, property values, docking and control names
 * survive the conversion, and that the link makes the button open the second window.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using XDesigner.WinForm;
using XDesignerProperty;
using Xunit;

namespace XDesigner.Tests {
    public class RunTests {
        [Fact]
        public void DesignedWindowRunsAsFormWithNestedControlsAndItsLinkOpensTheSecondWindow() {
            using (var form = Designer.Start()) {
                var doc = Designer.Get<WinFormDesignDocument>(form, "myDesignDocument");
                var list = Designer.Get<PropertyList>(form, "myPropertyList");
                Designer.Click(form, "new");
                Designer.Click(form, "window");
                Designer.Drag(form, 0, 0, 400, 300);
                Designer.Click(form, "groupbox");
                Designer.Drag(form, 14, 34, 194, 154);
                Designer.Click(form, "checkbox");
                Designer.Drag(form, 24, 64, 124, 88);
                list.ChangeValue(list.Items["checked"], true);
                Designer.Click(form, "panel");
                Designer.Drag(form, 204, 34, 384, 154);
                Designer.Click(form, "button");
                Designer.Drag(form, 214, 44, 294, 68);
                Designer.Click(form, "picturebox");
                Designer.Drag(form, 14, 170, 114, 250);
                // The picture box is docked to the bottom through the property list right after it
                // is drawn.
                list.ChangeValue(list.Items["dockstyle"], DockStyle.Bottom);
                Designer.Click(form, "window");
                Designer.Drag(form, 500, 0, 700, 200);
                list.ChangeValue(list.Items["caption"], "第二个窗体");
                Designer.Click(form, "link");
                // The drag starts in the button (214..294, 44..68) and ends in the second window
                // (500..700, 0..200).
                Designer.Drag(form, 250, 50, 600, 100);
                doc.SetCurrentObject(doc.Items[0]);
                // The run command is enabled while a window is the current object.
                Assert.True(form.myToolbar.GetButton("run").Enable);

                using (Form run = (Form)((DesignWinForm)doc.Items[0]).CreateControl()) {
                    GroupBox group = run.Controls.OfType<GroupBox>().Single();
                    CheckBox check = (CheckBox)group.Controls[0];
                    Assert.True(check.Checked);
                    // The check box sits 10 right and 30 down from the group box's corner: 24-14
                    // and 64-34.
                    Assert.Equal(new Point(7 + 3, 14 + 16), check.Location);
                    Button button = (Button)run.Controls.OfType<Panel>().Single().Controls[0];
                    // Generated controls take the element ID as their Name.
                    Assert.Equal("Button1", button.Name);
                    Assert.Equal(DockStyle.Bottom, run.Controls.OfType<PictureBox>().Single().Dock);
                    string strOpened = null;
                    Timer timer = new Timer { Interval = 50 };
                    // The tick can only fire while a message loop runs inside OnClick, so the
                    // second window must be shown modally. The handler records its caption and
                    // closes it so OnClick returns.
                    timer.Tick += (s, e) => {
                        Form opened = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "NewWindow2");
                        if (opened != null) { strOpened = opened.Text; opened.Close(); }
                    };
                    timer.Start();
                    Designer.Call(button, "OnClick", EventArgs.Empty);
                    timer.Stop();
                    Assert.Equal("第二个窗体", strOpened);
                }
            }
        }
    }
}
