/*
 * Design-time text label that becomes a WinForms Label carrying its alignment, border, font,
 * colors, bounds, name, enabled state and dock style. The dock style is persisted under
 * "dockstyle" after the base properties.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using XDesignerDom.ControlBase;
using XDesignerProperty;

namespace XDesigner.WinForm {
    public class DesignLabelControl : DesignLabelControlBase, IWinFormElement {
        public Control CreateControl() {
            Label l = new Label();
            l.Text = strText;
            l.TextAlign = this.ContentAlign;
            l.BorderStyle = intBorderStyle;
            l.Font = this.Font;
            l.ForeColor = this.TextColor;
            l.BackColor = this.BackColor;
            l.Bounds = myBounds;
            l.Name = strID;
            l.Enabled = this.Enable;
            l.Dock = DockStyle;
            return l;
        }
        /// <summary>
        /// The base properties load first. The dock style is then read every time with a None
        /// fallback, whether or not the key was modified.
        /// </summary>
        public override bool LoadProperties(IPropertyPackage Loader) {
            base.LoadProperties(Loader);
            intDockStyle = (DockStyle)Loader.GetEnum("dockstyle", DockStyle.None);
            return true;
        }

        public override bool SaveProperties(IPropertyPackage Saver) {
            base.SaveProperties(Saver);
            Saver.SetEnum("dockstyle", intDockStyle, DockStyle.None);
            return true;
        }

        /// <summary>
        /// For example, a count of 5 gives the ID "Label5" plus a caption ending in 5.
        /// </summary>
        public override bool InitDesignProperty() {
            int iNum = (myOwnerDocument as WinFormDesignDocument).GetControlCount(this);
            strID = "Label" + iNum;
            strText = "文本标签" + iNum;
            return true;
        }
         /// <summary>
         /// This field is declared after the methods but is still initialised when the object is
         /// created, so it holds None until it is set.
         /// </summary>
         protected DockStyle intDockStyle = DockStyle.None;
        public DockStyle DockStyle {
            get { return intDockStyle; }
            set { intDockStyle = value; }
        }
        public override string TagName { get { return "label"; } }
    }
}
