/*
 * Holds a container's back colour and frame width, white and 1 pixel by default. A width of 0 or
 * less draws no frame.
 */
using System.Drawing;

namespace XDesignerDom {
    public class DesignBorder {
        public Color BackColor { get; set; } = Color.White;
        public int BorderWidth { get; set; } = 1;
    }
}
