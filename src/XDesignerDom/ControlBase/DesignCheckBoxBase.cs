/*
 * Loads, saves and paints a check box or radio button with a "checked" flag, handing text, colour,
 * font and bounds to the base class. CheckBoxStyle picks a square or a round mark.
 */
using System.Drawing;
using XDesignerProperty;

namespace XDesignerDom.ControlBase {
    // a check box, or a radio button when CheckBoxStyle is false
    public class DesignCheckBoxBase : DesignTextControl {
        protected bool bolChecked;
        public bool Checked { get { return bolChecked; } }
        public virtual bool CheckBoxStyle { get { return true; } }
        /// <summary>
        /// Only a stored "checked" value replaces the field. The base call then reads bounds and
        /// the text properties.
        /// </summary>
        public override bool LoadProperties(IPropertyPackage Loader) {
            if (Loader.HasModified("checked")) bolChecked = Loader.GetBoolean("checked", false);
            return base.LoadProperties(Loader);
        }
        public override bool SaveProperties(IPropertyPackage Saver) {
            Saver.SetBoolean("checked", bolChecked, false);
            return base.SaveProperties(Saver);
        }
        protected override void CustomDraw(DesignPaintEventArgs e) {
            DrawBackGround(e);
            Rectangle r = e.ViewBounds;
            // A 12-pixel mark 2 pixels in from the left, centred vertically. For a control 20
            // pixels high it starts at Y+4.
            Rectangle box = new Rectangle(r.X + 2, r.Y + r.Height / 2 - 6, 12, 12);
            Graphics g = e.Graphics;
            if (CheckBoxStyle) {
                g.FillRectangle(Brushes.White, box);
                g.DrawRectangle(SystemPens.ControlDark, box);
                // Three points form the tick inside the 12-pixel square.
                if (bolChecked) g.DrawLines(SystemPens.ControlText, new[] { new Point(box.X + 3, box.Y + 6), new Point(box.X + 5, box.Y + 9), new Point(box.X + 9, box.Y + 3) });
            } else {
                g.FillEllipse(Brushes.White, box);
                g.DrawEllipse(SystemPens.ControlDark, box);
                // A 5-pixel dot, inset 4 pixels, fills the middle of the 12-pixel circle.
                if (bolChecked) g.FillEllipse(SystemBrushes.ControlText, box.X + 4, box.Y + 4, 5, 5);
            }
            // Text starts 18 pixels in, which leaves 4 pixels after the mark that ends at X+14.
            DrawText(e, strText, new Rectangle(r.X + 18, r.Y, r.Width - 18, r.Height), StringAlignment.Near, StringAlignment.Center);
        }
    }
}
