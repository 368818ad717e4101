/*
 * Grid settings: a span of 8 and a dim gray color.
 */
using System.Drawing;

namespace XDesignerDom {
    public class DesignGrid {
        public int GridSpan { get; set; } = 8;
        public Color Color { get; set; } = Color.DimGray;
    }
}
