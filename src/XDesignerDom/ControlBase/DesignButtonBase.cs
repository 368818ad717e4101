/*
 * Paints a button at design time: background, then text centred both ways, then a raised 3D frame
 * on top.
 */
using System.Drawing;

namespace XDesignerDom.ControlBase {
    public class DesignButtonBase : DesignTextControl {
        protected override void CustomDraw(DesignPaintEventArgs e) {
            DrawBackGround(e);
            DrawText(e, strText, e.ViewBounds, StringAlignment.Center, StringAlignment.Center);
            DrawUtil.DrawBorder3D(e.Graphics, e.ViewBounds, true);
        }
    }
}
