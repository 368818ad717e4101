/*
 * Base container element that owns a background color and a border style and keeps its four inner
 * margins equal to the border's thickness. Subclasses call DrawBackGround and DrawBorder from
 * their own drawing, and they choose the 3D edge look through RaiseBorder.
 */
using System.Windows.Forms;
using System.Drawing;
using XDesignerDom;
using XDesignerProperty;

namespace XDesigner.WinForm {
    public class DesignContainerControl : DesignElementContainer {
        protected Color intBackColor = SystemColors.Control;
        protected BorderStyle intBorderStyle = BorderStyle.None;
        public DesignContainerControl() { }

        public Color BackColor {
            get { return intBackColor; }
            set { intBackColor = value; this.UIPropertyChange(); }
        }
        /// <summary>
        /// Derives one margin from the border style and applies it to all four sides. Fixed3D uses
        /// the system 3D border width, FixedSingle uses 1 pixel, and any other style uses 0.
        /// </summary>
        protected void RefreshMargin() {
            if (intBorderStyle == BorderStyle.Fixed3D)
                intLeftMargin = SystemInformation.Border3DSize.Width;
            else if (intBorderStyle == BorderStyle.FixedSingle) intLeftMargin = 1;
            else intLeftMargin = 0;
            intTopMargin = intLeftMargin;
            intRightMargin = intLeftMargin;
            intBottomMargin = intLeftMargin;
        }
        public BorderStyle BorderStyle {
            get { return intBorderStyle; }
            // Setting the style recomputes the margins at once, so they always match the current
            // border.
            set { intBorderStyle = value; RefreshMargin(); }
        }

        /// <summary>
        /// Passed to DrawUtil.DrawBorder3D for Fixed3D borders. This class returns true, and
        /// subclasses may override it.
        /// </summary>
        protected virtual bool RaiseBorder { get { return true; } }

        protected void DrawBackGround(DesignPaintEventArgs e) {
            using (SolidBrush sb = new SolidBrush(BackColor)) {
                e.FillDrawRects(sb);
            }
        }
        /// <summary>
        /// Draws a single-pixel window-text rectangle for FixedSingle and a 3D edge for Fixed3D.
        /// Any other style draws nothing.
        /// </summary>
        protected void DrawBorder(Graphics g, Rectangle ViewBounds) {
            if (intBorderStyle == BorderStyle.FixedSingle) {
                g.DrawRectangle(SystemPens.WindowText, ViewBounds);
            } else if (intBorderStyle == BorderStyle.Fixed3D) {
                DrawUtil.DrawBorder3D(g, ViewBounds, RaiseBorder);
            }
        }
    }
}
