/*
 * Design-time check box element that adds a persisted dock style to its base. It builds a WinForms
 * CheckBox from its stored text, ID, check state, bounds, colors, enabled flag and dock style.
 * LoadProperties and SaveProperties run the base first and then handle the "dockstyle" key.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using XDesignerGUI;
using XDesignerDom.ControlBase;
using XDesignerProperty;

namespace XDesigner.WinForm {
    public class DesignCheckBox : DesignCheckBoxBase, IWinFormElement {
        protected DockStyle intDockStyle = DockStyle.None;
        /// <summary>
        /// Starts the element from the standard WinForms control font.
        /// </summary>
        public DesignCheckBox() => this.myFont = Control.DefaultFont;

        public Control CreateControl() {
            CheckBox c = new CheckBox();
            c.Text = strText;
            c.Name = strID;
            c.Checked = this.Checked;
            c.Bounds = this.Bounds;
            c.ForeColor = this.TextColor;
            c.BackColor = this.BackColor;
            c.Enabled = this.Enable;
            c.Dock = intDockStyle;
            return c;
        }
        /// <summary>
        /// Fixed to true, which makes InitDesignProperty take the check box naming branch.
        /// </summary>
        public override bool CheckBoxStyle {
            get {
                return true;
            }
        }

        public override string TagName { get { return "checkbox"; } }

        public override bool InitDesignProperty() {
            int iNum = (myOwnerDocument as WinFormDesignDocument).GetControlCount(this);
            // Only the first branch can run in this class because CheckBoxStyle always returns
            // true. For example, a count of 2 gives the ID "CheckBox2".
            if (this.CheckBoxStyle) {
                strID = "CheckBox" + iNum;
                strText = "复选框" + iNum;
            } else {
                strID = "Radio" + iNum;
                strText = "单选框" + iNum;
            }
            return true;
        }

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

        public DockStyle DockStyle {
            get { return intDockStyle; }
            set { intDockStyle = value; }
        }
    }
}
