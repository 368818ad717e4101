// Stand-in for ICSharpCode.TextEditor's TextEditorControl (SharpDevelop's editor, not served here):
// a plain multi-line text box; SetHighlighting only records the mode, nothing is coloured.
using System.Windows.Forms;

namespace ICSharpCode.TextEditor.Document {
    public enum IndentStyle { None, Auto, Smart }
    public enum LineViewerStyle { None, FullRow }
}

namespace ICSharpCode.TextEditor {
    public class TextEditorControl : TextBox {
        protected string strHighlighting = "";
        public TextEditorControl() {
            Multiline = true; AcceptsTab = true; AcceptsReturn = true; WordWrap = false;
            ScrollBars = ScrollBars.Both; MaxLength = 0;
        }
        public void SetHighlighting(string vName) { strHighlighting = vName; }
        public System.Text.Encoding Encoding { get; set; }
        public Document.IndentStyle IndentStyle { get; set; }
        public Document.LineViewerStyle LineViewerStyle { get; set; }
        public bool ShowEOLMarkers { get; set; }
        public bool ShowInvalidLines { get; set; }
        public bool ShowSpaces { get; set; }
        public bool ShowTabs { get; set; }
        public bool ShowVRuler { get; set; }
    }
}
