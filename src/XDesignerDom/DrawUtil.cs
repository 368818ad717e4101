/*
 * Draws a 3D border around a rectangle, raised when the flag is set, otherwise sunken.
 */
using System.Drawing;
using System.Windows.Forms;

namespace XDesignerDom {
    public class DrawUtil {
        public static void DrawBorder3D(Graphics g, Rectangle r, bool bolRaised) {
            ControlPaint.DrawBorder3D(g, r, bolRaised ? Border3DStyle.Raised : Border3DStyle.Sunken);
        }
    }
}
