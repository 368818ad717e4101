/*
 * Paints a design-time window: a raised outer frame, a caption bar with icon, title and caption
 * buttons, a client area in the back colour, the grid dots and the child controls. The margins
 * depend on the dialog flag, and they fix the client area that layout and drawing use.
 */
using System.Drawing;
using System.Windows.Forms;

namespace XDesignerDom.ControlBase {
    // a window: frame, caption bar with icon and text, client area with its controls
    public class DesignWinFormBase : DesignElementContainer {
        protected Color intBackColor = SystemColors.Control;
        protected bool bolDialogStyle;
        protected Image myIcon;
        public DesignWinFormBase() {
            // Only containers with a grid draw dots and can snap to it, so a window gets one here.
            myGrid = new DesignGrid();
            myBounds.Size = new Size(300, 200);
            SetMargins();
        }
        void SetMargins() {
            // For example, a normal window gets 4-pixel side margins and a 24-pixel top margin. A
            // dialog gets 3 and 23.
            intLeftMargin = intRightMargin = intBottomMargin = bolDialogStyle ? 3 : 4;
            // The 20 extra pixels hold the 19-pixel caption bar.
            intTopMargin = intLeftMargin + 20;
        }
        /// <summary>
        /// Margins must be recomputed before layout, since layout works in the client area they
        /// define. The repaint comes last.
        /// </summary>
        public void Resize() {
            SetMargins();
            ExecuteLayout();
            Invalidate();
        }
        protected override void CustomDraw(DesignPaintEventArgs e) {
            Rectangle r = e.ViewBounds;
            Graphics g = e.Graphics;
            g.FillRectangle(SystemBrushes.Control, r);
            DrawUtil.DrawBorder3D(g, r, true);
            // The caption bar is inset by the side margin on every side it touches.
            Rectangle caption = new Rectangle(r.X + intLeftMargin, r.Y + intLeftMargin, r.Width - intLeftMargin * 2, 19);
            g.FillRectangle(SystemBrushes.ActiveCaption, caption);
            Image icon = myIcon;
            // Without its own icon, the window shows the document image list's picture for this
            // element.
            if (icon == null && myOwnerDocument != null && myOwnerDocument.ImageList != null)
                icon = myOwnerDocument.ImageList.GetImage(myOwnerDocument.GetImageIndex(this));
            if (icon != null && !bolDialogStyle) g.DrawImage(icon, caption.X + 2, caption.Y + 2, 16, 16);
            using (Font f = new Font(Control.DefaultFont, FontStyle.Bold))
                g.DrawString(strText, f, SystemBrushes.ActiveCaptionText, caption.X + (bolDialogStyle ? 2 : 20), caption.Y + 3);
            // A dialog gets one caption button and other windows three. Each button is 16 pixels
            // wide, placed 18 pixels apart from the right end.
            for (int i = 0; i < (bolDialogStyle ? 1 : 3); i++) {
                Rectangle btn = new Rectangle(caption.Right - 18 * (i + 1), caption.Y + 2, 16, 14);
                g.FillRectangle(SystemBrushes.Control, btn);
                DrawUtil.DrawBorder3D(g, btn, true);
            }
            // The client area is painted over the frame fill, so only the margins show the control
            // colour.
            using (SolidBrush b = new SolidBrush(intBackColor)) g.FillRectangle(b, ClientBounds);
            DrawGrid(e);
            DrawChildren(e);
        }
    }
}
