/*
 * Design-time button element that adds a persisted dock style to its base and turns its fields
 * into a real WinForms Button at run time. The dock style is saved and loaded under "dockstyle"
 * after the base properties. A click on the created button asks the owning WinFormDesignDocument
 * to run this element's link.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using XDesignerGUI;
using XDesignerDom.ControlBase;
using XDesignerProperty;

namespace XDesigner.WinForm {
    public class DesignButton : XDesignerDom.ControlBase.DesignButtonBase, IWinFormElement {
        protected DockStyle intDockStyle = DockStyle.None;

        /// <summary>
        /// Copies the design fields onto a new Button and wires its Click back to this element, so
        /// the live control stays tied to the design object that built it.
        /// </summary>
        public Control CreateControl() {
            Button b = new Button();
            b.Text = strText;
            b.Name = strID;
            b.BackColor = intBackColor;
            b.ForeColor = intTextColor;
            b.Bounds = myBounds;
            b.Enabled = Enable;
            b.Dock = intDockStyle;
            b.Click += new EventHandler(b_Click);
            return b;
        }

        public override bool LoadProperties(IPropertyPackage Loader) {
            base.LoadProperties(Loader);
            // Read after the base load. The None fallback matches the default passed to SetEnum in
            // SaveProperties.
            intDockStyle = (DockStyle)Loader.GetEnum("dockstyle", DockStyle.None);
            return true;
        }

        public override bool SaveProperties(IPropertyPackage Saver) {
            base.SaveProperties(Saver);
            Saver.SetEnum("dockstyle", intDockStyle, DockStyle.None);
            return true;
        }

        /// <summary>
        /// The direct cast requires the owner document to be a WinFormDesignDocument; any other
        /// owner makes it throw InvalidCastException.
        /// </summary>
        private void b_Click(object sender, EventArgs e) => ((WinFormDesignDocument)myOwnerDocument).ExecuteLink(this);

        /// <summary>
        /// Numbers the new element from the document's count for it. For example, a count of 3
        /// gives the ID "Button3" and a caption ending in 3.
        /// </summary>
        public override bool InitDesignProperty() {
            int iNum = (myOwnerDocument as WinFormDesignDocument).GetControlCount(this);
            strID = "Button" + iNum;
            strText = "按钮" + iNum;
            return true;
        }
        public override string TagName { get { return "button"; } }
        public DockStyle DockStyle {
            get { return intDockStyle; }
            set { intDockStyle = value; }
        }

    }
}
