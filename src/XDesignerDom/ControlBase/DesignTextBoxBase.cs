/*
 * Paints a text box, masked with asterisks when the password flag is set. It loads and saves its
 * border style, multiline and password flags and text alignment before the shared text properties.
 */
using System.Drawing;
using System.Windows.Forms;
using XDesignerProperty;

namespace XDesignerDom.ControlBase {
    public class DesignTextBoxBase : DesignTextControl {
        protected bool bolMultiline, bolPasswordStyle;
        protected StringAlignment intAlign = StringAlignment.Near;
        public DesignTextBoxBase() { intBorderStyle = BorderStyle.Fixed3D; }
        protected override Color DefaultBackColor { get { return SystemColors.Window; } }
        protected override bool RaiseBorder { get { return false; } }
        public bool PasswordStyle { get { return bolPasswordStyle; } }
        public StringAlignment Align { get { return intAlign; } }
        public override bool LoadProperties(IPropertyPackage Loader) {
            // Each key is read only when the package marks it modified, so absent keys keep the
            // constructor's values.
            if (Loader.HasModified("borderstyle")) intBorderStyle = (BorderStyle)Loader.GetEnum("borderstyle", BorderStyle.Fixed3D);
            if (Loader.HasModified("multiline")) bolMultiline = Loader.GetBoolean("multiline", false);
            if (Loader.HasModified("password")) bolPasswordStyle = Loader.GetBoolean("password", false);
            if (Loader.HasModified("align")) intAlign = (StringAlignment)Loader.GetEnum("align", StringAlignment.Near);
            return base.LoadProperties(Loader);
        }
        /// <summary>
        /// The defaults given here match the ones used when loading, so a value saved at its
        /// default reads back the same.
        /// </summary>
        public override bool SaveProperties(IPropertyPackage Saver) {
            Saver.SetEnum("borderstyle", intBorderStyle, BorderStyle.Fixed3D);
            Saver.SetBoolean("multiline", bolMultiline, false);
            Saver.SetBoolean("password", bolPasswordStyle, false);
            Saver.SetEnum("align", intAlign, StringAlignment.Near);
            return base.SaveProperties(Saver);
        }
        protected override void CustomDraw(DesignPaintEventArgs e) {
            // One asterisk per character hides the text but keeps its length. A right space of 0
            // lets the text use the full inner width.
            DrawTextBox(e, bolPasswordStyle ? new string('*', strText.Length) : strText, intAlign, 0);
        }
    }
}
