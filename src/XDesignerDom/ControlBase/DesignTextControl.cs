/*
 * Base for text-bearing controls. It keeps text colour, back colour, font, an enabled flag and a
 * border style, loads and saves them with the bounds, and offers the drawing steps that the
 * subclasses combine. The subclasses change only DefaultBackColor and RaiseBorder, and chain their
 * own load and save before these.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XDesignerProperty;

namespace XDesignerDom.ControlBase {
    // a control with text, colours, font and a border
    public class DesignTextControl : DesignRectangleElement, IFontable {
        protected Color intTextColor = SystemColors.ControlText;
        protected Color intBackColor;
        protected Font myFont = Control.DefaultFont;
        protected bool bolEnable = true;
        protected BorderStyle intBorderStyle = BorderStyle.None;
        /// <summary>
        /// The virtual DefaultBackColor is read here, so a subclass override decides the starting
        /// back colour.
        /// </summary>
        public DesignTextControl() { intBackColor = DefaultBackColor; }
        protected virtual Color DefaultBackColor { get { return SystemColors.Control; } }
        public Color TextColor { get { return intTextColor; } set { intTextColor = value; } }
        public Color BackColor { get { return intBackColor; } set { intBackColor = value; } }
        public Font Font { get { return myFont; } set { myFont = value; } }
        public bool Enable { get { return bolEnable; } }
        /// <summary>
        /// When true, a Fixed3D border is drawn raised; the text box, list box and combo box return
        /// false to get a sunken one.
        /// </summary>
        protected virtual bool RaiseBorder { get { return true; } }

        /// <summary>
        /// Bounds are read first. Each other field changes only when its key is marked modified,
        /// and the method always returns true.
        /// </summary>
        public override bool LoadProperties(IPropertyPackage Loader) {
            ReadBounds(Loader);
            if (Loader.HasModified("id")) strID = Loader.GetString("id");
            if (Loader.HasModified("text")) strText = Loader.GetString("text");
            if (Loader.HasModified("textcolor")) intTextColor = Loader.GetColor("textcolor", SystemColors.ControlText);
            // A missing or unreadable colour falls back to the subclass's own default, not to
            // SystemColors.Control.
            if (Loader.HasModified("backcolor")) intBackColor = Loader.GetColor("backcolor", DefaultBackColor);
            // The font travels as FontConverter's invariant string, the same form SaveProperties
            // writes, so the format doesn't depend on culture.
            if (Loader.HasModified("font")) myFont = (Font)new FontConverter().ConvertFromInvariantString(Loader.GetString("font"));
            if (Loader.HasModified("enable")) bolEnable = Loader.GetBoolean("enable", true);
            return true;
        }
        /// <summary>
        /// The id and text are written without a default, so they appear whenever the package
        /// writes set values.
        /// </summary>
        public override bool SaveProperties(IPropertyPackage Saver) {
            Saver.SetString("id", strID);
            Saver.SetString("text", strText);
            Saver.SetColor("textcolor", intTextColor, SystemColors.ControlText);
            Saver.SetColor("backcolor", intBackColor, DefaultBackColor);
            Saver.SetString("font", new FontConverter().ConvertToInvariantString(myFont));
            Saver.SetBoolean("enable", bolEnable, true);
            WriteBounds(Saver);
            return true;
        }

        protected void DrawBackGround(DesignPaintEventArgs e) {
            // FillDrawRects decides which areas get painted. The brush is disposed after the call.
            using (SolidBrush b = new SolidBrush(BackColor)) e.FillDrawRects(b);
        }
        protected void DrawBorder(DesignPaintEventArgs e) {
            Rectangle r = e.ViewBounds;
            // Width and height less one keep the right and bottom lines inside the bounds, since
            // DrawRectangle draws one pixel past them.
            if (intBorderStyle == BorderStyle.FixedSingle) e.Graphics.DrawRectangle(SystemPens.WindowFrame, r.X, r.Y, r.Width - 1, r.Height - 1);
            else if (intBorderStyle == BorderStyle.Fixed3D) DrawUtil.DrawBorder3D(e.Graphics, r, RaiseBorder);
        }
        /// <summary>
        /// A disabled control draws its text in GrayText whatever its text colour.
        /// </summary>
        protected void DrawText(DesignPaintEventArgs e, string strValue, Rectangle r, StringAlignment h, StringAlignment v) {
            using (StringFormat sf = new StringFormat { Alignment = h, LineAlignment = v })
            using (SolidBrush b = new SolidBrush(bolEnable ? intTextColor : SystemColors.GrayText))
                e.Graphics.DrawString(strValue, myFont, b, r, sf);
        }
        // a box with its text on the left
        protected void DrawTextBox(DesignPaintEventArgs e, string strValue, StringAlignment h, int intRightSpace) {
            // The text is inset 3 pixels at the sides and 2 at the top and bottom, and kept off
            // intRightSpace pixels at the right. The combo box passes 16 there for its button.
            DrawBackGround(e);
            Rectangle r = e.ViewBounds;
            DrawText(e, strValue, new Rectangle(r.X + 3, r.Y + 2, r.Width - 6 - intRightSpace, r.Height - 4), h, StringAlignment.Center);
            DrawBorder(e);
        }
    }
}
