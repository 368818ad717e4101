/*
 * Paints a label with text placed by a ContentAlignment and an optional border. It loads and saves
 * the border style and alignment before the shared text properties.
 */
using System.Drawing;
using System.Windows.Forms;
using XDesignerProperty;

namespace XDesignerDom.ControlBase {
    public class DesignLabelControlBase : DesignTextControl {
        protected ContentAlignment intContentAlign = ContentAlignment.TopLeft;
        public ContentAlignment ContentAlign { get { return intContentAlign; } }
        public override bool LoadProperties(IPropertyPackage Loader) {
            if (Loader.HasModified("borderstyle")) intBorderStyle = (BorderStyle)Loader.GetEnum("borderstyle", BorderStyle.None);
            if (Loader.HasModified("contentalign")) intContentAlign = (ContentAlignment)Loader.GetEnum("contentalign", ContentAlignment.TopLeft);
            return base.LoadProperties(Loader);
        }
        public override bool SaveProperties(IPropertyPackage Saver) {
            Saver.SetEnum("borderstyle", intBorderStyle, BorderStyle.None);
            Saver.SetEnum("contentalign", intContentAlign, ContentAlignment.TopLeft);
            return base.SaveProperties(Saver);
        }
        // ContentAlignment is a bit per cell of a 3 by 4 grid: rows at 0, 4, 8; columns 1, 2, 4
        protected override void CustomDraw(DesignPaintEventArgs e) {
            // The row comes from which hex digit holds the bit. For example, MiddleRight (0x40) is
            // row 1.
            int intAlign = (int)intContentAlign, intRow = intAlign >= 0x100 ? 2 : intAlign >= 0x10 ? 1 : 0;
            // Shifting the row out leaves 1, 2 or 4, which map to Near, Center and Far. For
            // example, 0x40 >> 4 = 4 gives column 2, Far, and TopCenter (2) gives 1, Center.
            int intColumn = (intAlign >> (intRow * 4)) == 4 ? 2 : (intAlign >> (intRow * 4)) - 1;
            DrawBackGround(e);
            DrawText(e, strText, e.ViewBounds, (StringAlignment)intColumn, (StringAlignment)intRow);
            // The border is drawn last, so it lies over the text.
            DrawBorder(e);
        }
    }
}
