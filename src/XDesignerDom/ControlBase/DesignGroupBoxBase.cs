/*
 * Paints a group box: back colour, an etched frame, a caption that breaks the frame's top line,
 * then its children clipped to the client area.
 */
using System.Drawing;
using System.Windows.Forms;

namespace XDesignerDom.ControlBase {
    // a frame with its caption; the client area lies inside the frame
    public class DesignGroupBoxBase : DesignElementContainer {
        protected Color intBackColor = SystemColors.Control;
        protected bool bolEnable = true;
        public DesignGroupBoxBase() {
            // The 16-pixel top margin keeps children below the caption.
            intLeftMargin = 3; intTopMargin = 16; intRightMargin = 3; intBottomMargin = 3;
            myBounds.Size = new Size(200, 100);
        }
        public Color BackColor { get { return intBackColor; } }
        public bool Enable { get { return bolEnable; } }
        protected override void CustomDraw(DesignPaintEventArgs e) {
            Rectangle r = e.ViewBounds;
            Graphics g = e.Graphics;
            using (SolidBrush b = new SolidBrush(intBackColor)) g.FillRectangle(b, r);
            // The frame starts 7 pixels down, so its top line runs through the middle of the
            // caption text.
            ControlPaint.DrawBorder3D(g, new Rectangle(r.X, r.Y + 7, r.Width, r.Height - 7), Border3DStyle.Etched);
            SizeF size = g.MeasureString(strText, Control.DefaultFont);
            // Filling behind the caption erases the frame line under the text.
            using (SolidBrush b = new SolidBrush(intBackColor)) g.FillRectangle(b, r.X + 6, r.Y, size.Width + 2, size.Height);
            g.DrawString(strText, Control.DefaultFont, bolEnable ? SystemBrushes.ControlText : SystemBrushes.GrayText, r.X + 7, r.Y);
            DrawChildren(e);
        }
    }
}
