/*
 * Design-time panel container that draws its background, grid, children and border in the designer
 * and becomes a WinForms Panel holding controls for its child elements. It defaults to a sunken 3D
 * border and keeps its own enabled flag. It persists its ID, border, color, enabled state, dock
 * style and bounds itself, and it recomputes its margins after every load.
 */
using System;
using System.Resources;
using System.Drawing;
using XDesignerGUI;
using XDesignerDom;
using XDesignerProperty;
using System.Windows.Forms;

namespace XDesigner.WinForm {
    public class DesignPanelControl : DesignContainerControl, IWinFormElement {
        protected DockStyle intDockStyle = DockStyle.None;
        /// <summary>
        /// This flag is both persisted under "enable" and copied to the created panel through
        /// Enable.
        /// </summary>
        protected bool bolEnable = true;
        public DesignPanelControl() {
            this.intBackColor = SystemColors.Control;
            this.intBorderStyle = BorderStyle.Fixed3D;
            // Sets the width of myBorder to 0. The frame the panel draws comes from the border
            // style in DrawBorder.
            this.myBorder.BorderWidth = 0;
            this.myGrid = new DesignGrid();
            // Needed because the border style was assigned to the field directly, which bypasses
            // the setter that recomputes the margins.
            RefreshMargin();
        }

        protected override bool RaiseBorder { get { return false; } }

        #region IWinFormElement 成员
        /// <summary>
        /// Virtual, so a subclass may return a different control. Child controls are created into
        /// the panel by WinFormDesignDocument.CreateWindowsControls.
        /// </summary>
        public virtual Control CreateControl() {
            Panel pb = new Panel();
            pb.BorderStyle = intBorderStyle;
            pb.BackColor = this.BackColor;
            pb.Name = strID;
            pb.Bounds = myBounds;
            pb.Enabled = this.Enable;
            pb.Dock = DockStyle;
            WinFormDesignDocument.CreateWindowsControls(pb, this.myItems);
            return pb;
        }
        #endregion

        /// <summary>
        /// Keys are applied only when marked as modified. RefreshMargin runs last because the
        /// border style may have just changed through the field rather than the property.
        /// </summary>
        public override bool LoadProperties(IPropertyPackage Loader) {
            if (Loader.HasModified("id")) strID = Loader.GetString("id");
            if (Loader.HasModified("borderstyle")) intBorderStyle = (BorderStyle)Loader.GetEnum("borderstyle", BorderStyle.Fixed3D);
            if (Loader.HasModified("backcolor")) intBackColor = Loader.GetColor("backcolor", SystemColors.Control);
            if (Loader.HasModified("enable")) bolEnable = Loader.GetBoolean("enable", true);
            if (Loader.HasModified("dockstyle")) intDockStyle = (DockStyle)Loader.GetEnum("dockstyle", DockStyle.None);

            base.ReadBounds(Loader);
            RefreshMargin();
            return true;
        }

        public override bool SaveProperties(IPropertyPackage Saver) {
            Saver.SetString("id", strID);
            // Fixed3D, Control, true and None here match the fallbacks used on load.
            Saver.SetEnum("borderstyle", intBorderStyle, BorderStyle.Fixed3D);
            Saver.SetColor("backcolor", intBackColor, SystemColors.Control);
            Saver.SetBoolean("enable", bolEnable, true);
            Saver.SetEnum("dockstyle", intDockStyle, DockStyle.None);
            base.WriteBounds(Saver);
            return true;
        }

        public override bool InitDesignProperty() {
            int iNum = (myOwnerDocument as WinFormDesignDocument).GetControlCount(this);
            strID = "Panel" + iNum;
            return true;
        }
        public bool Enable {
            get { return bolEnable; }
            set { bolEnable = value; }
        }

        public DockStyle DockStyle {
            get { return intDockStyle; }
            set { intDockStyle = value; }
        }

        public override string TagName { get { return "panel"; } }

        /// <summary>
        /// The paint order sets the layering: background, then grid, then children, with the border
        /// drawn last on top of them.
        /// </summary>
        protected override void CustomDraw(DesignPaintEventArgs e) {
            DrawBackGround(e);
            this.DrawGrid(e);
            this.DrawChildren(e);
            DrawBorder(e.Graphics, e.ViewBounds);

        }

        public override bool NeedDragBar { get { return true; } }
    }
}
