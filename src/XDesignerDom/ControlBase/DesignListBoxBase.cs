/*
 * Paints a list box with one line of text per item under a sunken border. It stores the items as
 * one comma-separated "items" property, with Fixed3D as the default border.
 */
using System.Drawing;
using System.Windows.Forms;
using XDesignerProperty;

namespace XDesignerDom.ControlBase {
    public class DesignListBoxBase : DesignTextControl {
        protected DesignListItems myListItems = new DesignListItems();
        public DesignListBoxBase() { intBorderStyle = BorderStyle.Fixed3D; }
        protected override Color DefaultBackColor { get { return SystemColors.Window; } }
        protected override bool RaiseBorder { get { return false; } }
        public override bool LoadProperties(IPropertyPackage Loader) {
            if (Loader.HasModified("items")) myListItems.Value = Loader.GetString("items");
            // Fixed3D here matches the constructor, so a package without "borderstyle" keeps the
            // sunken frame.
            if (Loader.HasModified("borderstyle")) intBorderStyle = (BorderStyle)Loader.GetEnum("borderstyle", BorderStyle.Fixed3D);
            return base.LoadProperties(Loader);
        }
        public override bool SaveProperties(IPropertyPackage Saver) {
            Saver.SetString("items", myListItems.Value);
            Saver.SetEnum("borderstyle", intBorderStyle, BorderStyle.Fixed3D);
            return base.SaveProperties(Saver);
        }
        protected override void CustomDraw(DesignPaintEventArgs e) {
            DrawBackGround(e);
            Rectangle r = e.ViewBounds;
            // Each item gets a row one font height tall, starting 2 pixels down. With a 13-pixel
            // font, item 2 starts at Y+28. Rows aren't limited to the control's height here.
            for (int i = 0; i < myListItems.Count; i++)
                DrawText(e, myListItems[i], new Rectangle(r.X + 3, r.Y + 2 + i * myFont.Height, r.Width - 6, myFont.Height), StringAlignment.Near, StringAlignment.Near);
            DrawBorder(e);
        }
    }
}
