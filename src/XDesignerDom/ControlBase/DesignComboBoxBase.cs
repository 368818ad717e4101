/*
 * Paints a combo box as a sunken text box with a drop-down button. It stores its items as one
 * comma-separated "items" property.
 */
using System.Drawing;
using System.Windows.Forms;
using XDesignerProperty;

namespace XDesignerDom.ControlBase {
    public class DesignComboBoxBase : DesignTextControl {
        protected DesignListItems myListItems = new DesignListItems();
        protected ComboBoxStyle intDropdownStyle = ComboBoxStyle.DropDown;
        /// <summary>
        /// DefaultBackColor is overridden, and the base constructor reads it, so a new combo box
        /// starts with the window colour.
        /// </summary>
        public DesignComboBoxBase() { intBorderStyle = BorderStyle.Fixed3D; }
        protected override Color DefaultBackColor { get { return SystemColors.Window; } }
        protected override bool RaiseBorder { get { return false; } }
        public override bool LoadProperties(IPropertyPackage Loader) {
            if (Loader.HasModified("items")) myListItems.Value = Loader.GetString("items");
            return base.LoadProperties(Loader);
        }
        public override bool SaveProperties(IPropertyPackage Saver) {
            Saver.SetString("items", myListItems.Value);
            return base.SaveProperties(Saver);
        }
        protected override void CustomDraw(DesignPaintEventArgs e) {
            // The last 16 pixels are left free of text, so the caption doesn't run under the
            // button.
            DrawTextBox(e, strText, StringAlignment.Near, 16);
            Rectangle r = e.ViewBounds;
            // The button is 16 pixels wide, 2 pixels in from the right edge and 2 pixels from the
            // top and bottom.
            Rectangle btn = new Rectangle(r.Right - 18, r.Y + 2, 16, r.Height - 4);
            e.Graphics.FillRectangle(SystemBrushes.Control, btn);
            DrawUtil.DrawBorder3D(e.Graphics, btn, true);
            int x = btn.X + btn.Width / 2, y = btn.Y + btn.Height / 2;
            // A downward arrow 8 pixels wide and 4 high, centred on the button.
            e.Graphics.FillPolygon(SystemBrushes.ControlText, new[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) });
        }
    }
}
