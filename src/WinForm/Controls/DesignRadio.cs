/*
 * Design-time radio button that shares the check box base and becomes a WinForms RadioButton with
 * its text, ID, check state, colors, bounds, enabled flag and dock style. The dock style is added
 * on top of the base property load and save under "dockstyle".
 */
using System;
using System.Resources;
using System.Windows.Forms;
using XDesignerGUI;
using XDesignerDom.ControlBase;
using XDesignerProperty;

namespace XDesigner.WinForm {
    public class DesignRadio : DesignCheckBoxBase, IWinFormElement {
        protected DockStyle intDockStyle = DockStyle.None;
        /// <summary>
        /// Starts the element from the standard WinForms control font.
        /// </summary>
        public DesignRadio() => this.myFont = Control.DefaultFont;

        public Control CreateControl() {
            RadioButton c = new RadioButton();
            c.Text = strText;
            c.Name = strID;
            c.Checked = this.Checked;
            c.ForeColor = this.TextColor;
            c.BackColor = this.BackColor;
            c.Bounds = this.Bounds;
            c.Enabled = this.Enable;
            c.Dock = DockStyle;
            return c;
        }

        public override bool LoadProperties(IPropertyPackage Loader) {
            base.LoadProperties(Loader);
            // Read after the base load with a None fallback, the same default passed on save.
            intDockStyle = (DockStyle)Loader.GetEnum("dockstyle", DockStyle.None);
            return true;
        }

        public override bool SaveProperties(IPropertyPackage Saver) {
            base.SaveProperties(Saver);
            Saver.SetEnum("dockstyle", intDockStyle, DockStyle.None);
            return true;
        }

        public DockStyle DockStyle {
            get { return intDockStyle; }
            set { intDockStyle = value; }
        }

        public override string TagName { get { return "radio"; } }

        /// <summary>
        /// Fixed to false, which sends InitDesignProperty down the radio naming branch.
        /// </summary>
        public override bool CheckBoxStyle {
            get {
                return false;
            }
        }

        public override bool InitDesignProperty() {
            int iNum = (myOwnerDocument as WinFormDesignDocument).GetControlCount(this);
            // Only the else branch runs in this class because CheckBoxStyle always returns false.
            // For example, a count of 3 gives the ID "Radio3".
            if (this.CheckBoxStyle) {
                strID = "CheckBox" + iNum;
                strText = "复选框" + iNum;
            } else {
                strID = "Radio" + iNum;
                strText = "单选框" + iNum;
            }
            return true;
        }
    }
}
