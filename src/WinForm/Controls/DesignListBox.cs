/*
 * Design-time list box that fills a WinForms ListBox with its item texts and copies its colors,
 * border, bounds, name, font, enabled state and dock style. Property load and save wrap the base
 * and add the "dockstyle" key.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using XDesignerDom;
using XDesignerProperty;
using XDesignerDom.ControlBase;

namespace XDesigner.WinForm {
    public class DesignListBox : DesignListBoxBase, IWinFormElement {
        protected DockStyle intDockStyle = DockStyle.None;

        public Control CreateControl() {
            ListBox l = new ListBox();
            // An empty item list adds nothing to the control.
            if (myListItems.Count > 0) l.Items.AddRange(myListItems.Texts);
            l.ForeColor = this.TextColor;
            l.BackColor = this.BackColor;
            l.BorderStyle = intBorderStyle;
            l.Bounds = myBounds;
            l.Name = strID;
            l.Font = this.Font;
            l.Enabled = this.Enable;
            l.Dock = DockStyle;
            return l;
        }

        /// <summary>
        /// The dock style is read on every load, falling back to None.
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

        public DockStyle DockStyle {
            get { return intDockStyle; }
            set { intDockStyle = value; }
        }
        /// <summary>
        /// Only the ID is numbered, for example "ListBox2". Unlike the other elements, no caption
        /// text is set here.
        /// </summary>
        public override bool InitDesignProperty() {
            int iNum = (myOwnerDocument as WinFormDesignDocument).GetControlCount(this);
            strID = "ListBox" + iNum;
            return true;
        }
        public override string TagName { get { return "listbox"; } }

    }
}
