/*
 * Paints a fitted rendering of the whole document into a bound control on each Paint, with design
 * mode off. It asks for a repaint when the control resizes. After each resize the drawing area
 * follows the control's client rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using XDesignerDom;

namespace XDesignerGUI {
    // the whole document drawn small in the bound control
    public class DocumentScaleViewer {
        protected Control myBindControl;
        protected DesignDocument myDocument;
        protected Rectangle myViewBounds;
        public Control BindControl {
            set {
                myBindControl = value;
                myBindControl.Paint += (s, e) => Draw(e.Graphics);
                myBindControl.Resize += (s, e) => { myViewBounds = myBindControl.ClientRectangle; RefreshView(); };
            }
        }
        public DesignDocument Document { set { myDocument = value; } }
        public Rectangle ViewBounds { set { myViewBounds = value; } }
        public void RefreshView() { if (myBindControl != null && myBindControl.Visible) myBindControl.Invalidate(); }
        void Draw(Graphics g) {
            if (myDocument == null || myViewBounds.Width <= 0 || myViewBounds.Height <= 0) return;
            // One scale for both axes keeps proportions and the smaller ratio wins: a 200x100 view
            // of an 800x800 document gives min(0.25, 0.125) = 0.125.
            float s = Math.Min((float)myViewBounds.Width / myDocument.Width, (float)myViewBounds.Height / myDocument.Height);
            g.TranslateTransform(myViewBounds.X, myViewBounds.Y);
            g.ScaleTransform(s, s);
            bool bolDesignMode = myDocument.DesignMode;
            // DesignMode is switched off only for DrawTo and then put back, so the editor's own
            // mode is unchanged.
            myDocument.DesignMode = false;
            myDocument.DrawTo(g);
            myDocument.DesignMode = bolDesignMode;
        }
    }
}
