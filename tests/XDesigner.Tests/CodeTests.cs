/*
 * Runs the designer form and checks its code view: the template entries, the alert shown while the
 * document itself is selected, the C# code generated for one selected window, that saving the
 * transform's result writes the same text, and the XML view of the design.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XDesigner.WinForm;
using XDesignerDom;
using Xunit;

namespace XDesigner.Tests {
    public class CodeTests {
        [Fact]
        public void TemplateWritesCodeForTheSelectedWindowAndXmlViewShowsTheDesign() {
            using (var form = Designer.Start()) {
                var doc = Designer.Get<WinFormDesignDocument>(form, "myDesignDocument");
                var combo = Designer.Get<ComboBox>(form, "cboTemplate");
                var text = Designer.Get<TextBox>(form, "myText");
                Assert.Equal(new object[] { "查看XML", "frm_CSharp" }, combo.Items.Cast<object>());
                doc.SetCurrentObject(doc);
                combo.SelectedIndex = 1;
                Assert.Equal(XDesigner.AppResource.Instance.GetStringRes("selectwindowalert"), text.Text);
                // Selects the fourth item of the first top-level container before generating code.
                doc.SetCurrentObject(((DesignElementContainer)doc.Items[0]).Items[3]);
                Designer.Call(form, "cmdCreateCode_Click", null, null);
                Assert.Contains("[%C#%]", text.Text);
                Assert.Contains("public class NewWindow1 : Form", text.Text);
                Assert.Contains("this.Button1.Text = \"下一步\";", text.Text);
                Assert.Contains("this.Button1.Bounds = new Rectangle(150, 120, 90, 26);", text.Text);
                var transform = Designer.Get<DocumentXSLTransform>(form, "myTransform");
                string strFile = Path.GetTempFileName();
                transform.SaveResult(strFile);
                // The saved file must match the shown text exactly.
                Assert.Equal(text.Text, File.ReadAllText(strFile));
                File.Delete(strFile);
                // Switching back to the first entry shows the design as XML, including the link
                // from a button to the second window.
                combo.SelectedIndex = 0;
                Assert.Contains("<winformdesign title=\"演示窗体\"", text.Text);
                Assert.Contains("<link element1=\"NewWindow1/Button1\" element2=\"NewWindow2\"", text.Text);
                Assert.Contains("dockstyle=\"None\"", text.Text);
            }
        }
    }
}
