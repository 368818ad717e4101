/*
 * Pairs a script source text with an engine; StartScript compiles the current text and returns the
 * result.
 */
using XDesignerScript;

namespace XDesignerDom {
    // the document's script
    public class DesignVBAElement {
        public VBAEngineBase Engine { get; } = new VBAEngineBase();
        public string SourceText { get; set; }
        public bool StartScript() { return Engine.Compile(SourceText); }
    }
}
