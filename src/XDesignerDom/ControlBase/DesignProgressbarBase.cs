/*
 * Paints a progress bar whose filled part is Value's share of the Minimum to Maximum range.
 */
using System;
using System.Drawing;

namespace XDesignerDom.ControlBase {
    public class DesignProgressbarBase : DesignRectangleElement {
        protected int intMaximum = 100, intMinimum = 0, intValue = 0;
        protected override void CustomDraw(DesignPaintEventArgs e) {
            Rectangle r = e.ViewBounds;
            e.Graphics.FillRectangle(SystemBrushes.Control, r);
            int intRange = Math.Max(1, intMaximum - intMinimum);
            // The value is clamped to the range, and the range is at least 1, so the division
            // can't fail. For example, a 104-pixel bar with range 0 to 100 and value 50 gives (100
            // × 50) / 100 = 50 pixels. The long product avoids overflow.
            int w = (int)((long)(r.Width - 4) * Math.Max(0, Math.Min(intRange, intValue - intMinimum)) / intRange);
            e.Graphics.FillRectangle(SystemBrushes.Highlight, r.X + 2, r.Y + 2, w, r.Height - 4);
            DrawUtil.DrawBorder3D(e.Graphics, r, false);
        }
    }
}
