/*
 * Design-time group box that becomes a WinForms GroupBox holding controls built from its child
 * elements. It persists its bounds, back color, ID, text and dock style itself instead of calling
 * the base property load and save. It also adds its client offsets to the XML output.
 */
using System;
using System.Resources;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using XDesignerDom;
using XDesignerGUI;
using XDesignerDom.ControlBase;
using XDesignerProperty;

namespace XDesigner.WinForm {
    public class DesignGroupBox : DesignGroupBoxBase, IWinFormElement {
        protected DockStyle intDockStyle = DockStyle.None;

        public Control CreateControl() {
            GroupBox pb = new GroupBox();
            pb.BackColor = this.BackColor;
            pb.Name = this.ID;
            pb.Text = this.strText;
            pb.Bounds = myBounds;
            pb.Enabled = this.Enable;
            pb.Dock = DockStyle;
            // Creates the child controls inside the group box from the child elements before they
            // are shifted below.
            WinFormDesignDocument.CreateWindowsControls(pb, this.myItems);
            // Shifts each created child by the client offsets. For example, a child at (10,10)
            // with ClientLeft 2 and ClientTop 15 ends up at (12,25).
            foreach (Control childControl in pb.Controls) {
                childControl.Left += this.ClientLeft;
                childControl.Top += this.ClientTop;
            }
            return pb;
        }

        /// <summary>
        /// Each key is applied only when the package marks it as modified, so a partial update
        /// leaves the other fields unchanged. Bounds are always read through ReadBounds.
        /// </summary>
        public override bool LoadProperties(IPropertyPackage Loader) {
            base.ReadBounds(Loader);
            if (Loader.HasModified("backcolor")) intBackColor = Loader.GetColor("backcolor", SystemColors.Control);
            if (Loader.HasModified("id")) strID = Loader.GetString("id");
            if (Loader.HasModified("text")) strText = Loader.GetString("text");
            if (Loader.HasModified("dockstyle")) intDockStyle = (DockStyle)Loader.GetEnum("dockstyle", DockStyle.None);
            return true;
        }

        public override bool SaveProperties(IPropertyPackage Saver) {
            base.WriteBounds(Saver);
            Saver.SetColor("backcolor", intBackColor, SystemColors.Control);
            Saver.SetString("id", strID);
            Saver.SetString("text", strText);
            Saver.SetEnum("dockstyle", intDockStyle, DockStyle.None);
            return true;
        }
        public override bool ToXML(XmlElement RootElement) {
            // Adds clientleft and clienttop only when the base serialization succeeds. Otherwise
            // it returns false without them.
            if (base.ToXML(RootElement)) {
                RootElement.SetAttribute("clientleft", this.ClientLeft.ToString());
                RootElement.SetAttribute("clienttop", this.ClientTop.ToString());
                return true;
            } else return false;
        }
        public DockStyle DockStyle {
            get { return intDockStyle; }
            set { intDockStyle = value; }
        }

        public override string TagName { get { return "groupbox"; } }
        public override bool InitDesignProperty() {
            // For example, a count of 1 gives the ID "Groupbox1" and a caption ending in 1.
            int iNum = (myOwnerDocument as WinFormDesignDocument).GetControlCount(this);
            strID = "Groupbox" + iNum;
            strText = "组合框" + iNum;
            return true;
        }
    }
}
