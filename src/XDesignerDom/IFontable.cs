/*
 * Contract for elements whose text font and colour can be read and set.
 */
using System.Drawing;

namespace XDesignerDom {
    public interface IFontable {
        Font Font { get; set; }
        Color TextColor { get; set; }
    }
}
