/*
 * Checks saving, reopening and image export of the demo document, and that the property list
 * follows whichever document is loaded. Documents are compared as the XML text XmlOf produces, so
 * any change in elements, properties or links between save and reopen shows up. The
 * unsaved-changes prompt and the open dialog are answered through Designer.AnswerDialog.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XDesigner.WinForm;
using XDesignerDom;
using XDesignerProperty;
using Xunit;

namespace XDesigner.Tests {
    public class FileTests {
        /// <summary>
        /// With ForXSLTFlag off, LoadAndTransform(null) leaves the document's XML text in Result.
        /// </summary>
        static string XmlOf(DesignDocument doc) {
            var t = new DocumentXSLTransform { Document = doc };
            doc.ForXSLTFlag = false;
            t.LoadAndTransform(null);
            return t.Result;
        }

        [Fact]
        public void SavedDesignOpensAgainWithTheSameElementsPropertiesAndLinks() {
            using (var form = Designer.Start()) {
                var doc = Designer.Get<WinFormDesignDocument>(form, "myDesignDocument");
                var control = Designer.Get<DesignerViewControl>(form, "myControl");
                string strFile = Path.GetTempFileName();
                control.FileName = strFile;
                Designer.Click(form, "save");
                // Saving clears the modified flag.
                Assert.False(doc.Modified);
                string strSaved = XmlOf(doc);
                // A link is stored by the IDs of its ends, with a nested element written as a
                // window/element path.
                Assert.Contains("<link element1=\"NewWindow1/Button1\" element2=\"NewWindow2\"", File.ReadAllText(strFile));
                doc.Modified = true;
                // With changes pending, new asks first: Cancel keeps the document and No discards
                // it without saving.
                Designer.AnswerDialog(() => Designer.Click(form, "new"), System.Windows.Forms.DialogResult.Cancel);
                Assert.NotEmpty(doc.Items);
                Designer.AnswerDialog(() => Designer.Click(form, "new"), System.Windows.Forms.DialogResult.No);
                Assert.Empty(doc.Items);
                control.FileName = strFile;
                control.ReOpenFile();
                // Reopening reproduces the saved XML exactly and resolves the link ends back to
                // the loaded elements.
                Assert.Equal(strSaved, XmlOf(doc));
                var link = doc.Items.OfType<DesignFormLink>().Single();
                Assert.Equal("Button1", ((DesignButton)link.Element1).ID);
                Assert.Same(doc.Items[1], link.Element2);
                File.Delete(strFile);
            }
        }

        [Fact]
        public void DesignIsWrittenAsPngAndEmfWithoutGrid() {
            using (var form = Designer.Start()) {
                var doc = Designer.Get<WinFormDesignDocument>(form, "myDesignDocument");
                doc.DesignMode = false;
                using (Bitmap bmp = doc.CreateBMP(1, 10)) {
                    // The bitmap has 10 extra pixels on each side of the document, so its width is
                    // doc.Width + 20.
                    Assert.Equal(doc.Width + 20, bmp.Width);
                    Point o = ((DesignWinForm)doc.Items[0]).ClientOrigin;
                    // Samples 33 pixels of one row at client x 8..40, y 96, shifted by the 10
                    // margin. The row spans several multiples of 8, the step aligngrid snaps to,
                    // and a single distinct colour shows no grid was drawn there.
                    Assert.Single(Enumerable.Range(8, 33).Select(x => bmp.GetPixel(o.X + x + 10, o.Y + 96 + 10)).Distinct());
                }
                var stream = new MemoryStream();
                // CreateMetaImage writes an EMF into the stream and reports success.
                Assert.True(doc.CreateMetaImage(stream));
                stream.Position = 0;
                using (var img = Image.FromStream(stream)) Assert.Equal(ImageFormat.Emf, img.RawFormat);
            }
        }

        [Fact]
        public void PropertyListShowsTheDocumentAfterStartNewAndOpen() {
            using (var form = Designer.Start()) {
                var list = Designer.Get<PropertyList>(form, "myPropertyList");
                var control = Designer.Get<DesignerViewControl>(form, "myControl");
                // Reads the title and description rows as the list shows them.
                string[] Shown() { return new[] { list.Items["title"].ValueText, list.Items["desc"].ValueText }; }
                Assert.Equal(new[] { "演示窗体", "两个窗体，按钮链接到第二个窗体" }, Shown());
                string strFile = Path.GetTempFileName();
                control.FileName = strFile;
                Designer.Click(form, "save");
                Designer.Click(form, "new");
                // After new, both rows show the new document's default text.
                Assert.Equal(new[] { "新增文档", "新增文档" }, Shown());
                Designer.AnswerDialog(() => Designer.Click(form, "open"), DialogResult.OK, dlg => {
                    // The editable plain ComboBox in the open dialog is its file name box; the
                    // path is typed there and the Open button clicked.
                    All(dlg).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = strFile;
                    All(dlg).OfType<Button>().First(b => b.Text == "Open").PerformClick();
                });
                Assert.Equal(new[] { "演示窗体", "两个窗体，按钮链接到第二个窗体" }, Shown());
                File.Delete(strFile);
            }
        }
        /// <summary>
        /// Yields every control below c depth-first, each child before its own children.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> All(Control c) {
            foreach (Control child in c.Controls) { yield return child; foreach (Control d in All(child)) yield return d; }
        }
    }
}
