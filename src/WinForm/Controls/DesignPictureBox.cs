/*
 * Design-time picture box built on the text control base. It becomes a WinForms PictureBox with
 * its border, size mode, bounds, back color and dock style, and in the designer it draws only its
 * background and border. It persists its own keys instead of using the base load and save.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using XDesignerGUI;
using XDesignerDom.ControlBase;
using XDesignerProperty;
using XDesignerDom;

namespace XDesigner.WinForm {
    public class DesignPictureBox : DesignTextControl, IWinFormElement {
        /// <summary>
        /// Starts with a 3D frame, which matches the Fixed3D fallback used on load and save.
        /// </summary>
        public DesignPictureBox() { intBorderStyle = BorderStyle.Fixed3D; }
        protected PictureBoxSizeMode intSizeMode = PictureBoxSizeMode.Normal;
        protected DockStyle intDockStyle = DockStyle.None;
        public Control CreateControl() {
            PictureBox pb = new PictureBox();
            pb.BorderStyle = intBorderStyle;
            pb.SizeMode = intSizeMode;
            pb.Bounds = this.Bounds;
            pb.BackColor = this.BackColor;
            pb.Dock = intDockStyle;
            return pb;
        }
        /// <summary>
        /// The border and size mode change only when modified. The dock style is read every time
        /// with a None fallback.
        /// </summary>
        public override bool LoadProperties(IPropertyPackage Loader) {
            if (Loader.HasModified("borderstyle"))
                intBorderStyle = (BorderStyle)Loader.GetEnum("borderstyle", BorderStyle.Fixed3D);
            if (Loader.HasModified("sizemode"))
                intSizeMode = (PictureBoxSizeMode)Loader.GetEnum("sizemode", PictureBoxSizeMode.Normal);
            base.ReadBounds(Loader);
            if (Loader.HasModified("id")) strID = Loader.GetString("id");
            intDockStyle = (DockStyle)Loader.GetEnum("dockstyle", DockStyle.None);
            return true;
        }
        /// <summary>
        /// Fixed3D, Normal and None are passed as the defaults here, the same values used as
        /// fallbacks on load.
        /// </summary>
        public override bool SaveProperties(IPropertyPackage Saver) {
            Saver.SetString("id", strID);
            Saver.SetEnum("borderstyle", intBorderStyle, BorderStyle.Fixed3D);
            Saver.SetEnum("sizemode", intSizeMode, PictureBoxSizeMode.Normal);
            Saver.SetEnum("dockstyle", intDockStyle, DockStyle.None);
            base.WriteBounds(Saver);
            Saver.SetString("id", strID);
            return true;
        }

        public PictureBoxSizeMode SizeMode {
            get { return intSizeMode; }
            set { intSizeMode = value; }
        }

        public override string TagName { get { return "picturebox"; } }

        /// <summary>
        /// Passes false to the 3D border drawing, as the panel does.
        /// </summary>
        protected override bool RaiseBorder { get { return false; } }

        public DockStyle DockStyle {
            get { return intDockStyle; }
            set { intDockStyle = value; }
        }

        /// <summary>
        /// Draws the background first and then the border over it.
        /// </summary>
        protected override void CustomDraw(DesignPaintEventArgs e) {
            this.DrawBackGround(e);
            this.DrawBorder(e);
        }
    }
}
