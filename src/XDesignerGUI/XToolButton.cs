using System.Drawing;

namespace XDesignerGUI {
    // a command button of the toolbar; push buttons of a group act as one radio group, toggles keep their state
    public class XToolButton {
        public string Command { get; set; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public string Group { get; set; }
        public bool IsPushButton { get; set; }
        public bool IsToggle { get; set; }
        internal XToolbar myOwner;
        protected bool bolPushed;
        // pushing a push button releases the others of its group
        public bool Pushed {
            get { return bolPushed; }
            set {
                bolPushed = value;
                if (value && IsPushButton && myOwner != null)
                    foreach (XToolButton b in myOwner.Buttons) if (b != this && b.Group == Group && b.IsPushButton) b.bolPushed = false;
            }
        }
        public bool Enable { get; set; } = true;
        public Rectangle Bounds { get; set; }
    }
}
