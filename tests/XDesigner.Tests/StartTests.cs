/*
 * Checks the main form right after startup: toolbar commands, the pushed pointer tool, the tree
 * rooted at the document, the three tab captions, the demo's two windows and the loaded script.
 */
using System.Linq;
using System.Windows.Forms;
using XDesignerDom;
using XDesignerGUI;
using Xunit;

namespace XDesigner.Tests {
    public class StartTests {
        [Fact]
        public void MainFormStartsWithToolbarTreeTabsDemoAndScript() {
            using (var form = Designer.Start()) {
                string[] commands = form.myToolbar.Buttons.Select(b => b.Command).ToArray();
                foreach (string c in new[] { "point", "move", "window", "button", "link", "new", "open", "save", "saveimage", "delete", "paste",
                    "aligngrid", "sortposition", "zoomin", "preview", "font", "textcolor", "about", "run", "runscript" })
                    Assert.Contains(c, commands);
                // The link tool belongs to the create group.
                Assert.Equal("create", form.myToolbar.GetButton("link").Group);
                Assert.True(form.myToolbar.GetPushed("point"));
                TreeView tree = Designer.Get<DesignTreeView>(form, "myTreeView");
                DesignDocument doc = Designer.Get<DesignDocument>(form, "myDesignDocument");
                Assert.Same(doc, tree.Nodes[0].Tag);
                Assert.Equal(0, tree.Nodes[0].ImageIndex);
                Assert.Equal(new[] { "设计面板", "输出代码", "脚本" }, Designer.Get<TabControl>(form, "myTab").TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal(2, doc.Items.OfType<WinForm.DesignWinForm>().Count());
                Assert.Equal("脚本已加载", form.Status);
                // The shipped script's ZoomOut runs without a manual compile, so the script is
                // compiled during startup.
                form.HandleCommand("vbs:ZoomOut");
                Assert.True(doc.ViewScale.XZoom > 1);
            }
        }
    }
}
