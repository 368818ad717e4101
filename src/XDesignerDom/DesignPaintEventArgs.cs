/*
 * Holds the Graphics to draw on and the element's view rectangle, plus a helper that fills that
 * rectangle with a brush.
 */
using System.Drawing;

namespace XDesignerDom {
    public class DesignPaintEventArgs {
        public DesignPaintEventArgs(Graphics g, Rectangle ViewBounds) { Graphics = g; this.ViewBounds = ViewBounds; }
        public Graphics Graphics { get; }
        // the element's bounds in document coordinates
        public Rectangle ViewBounds { get; }
        public void FillDrawRects(Brush b) { Graphics.FillRectangle(b, ViewBounds); }
    }
}
