/*
 * Design-time combo box element whose list items, drop-down style and dock style are carried into
 * a WinForms ComboBox by CreateControl. Unlike the other elements here, it handles its own keys
 * before calling the base load or save, and it returns the base result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using XDesignerProperty;
using XDesignerDom;
using XDesignerDom.ControlBase;

namespace XDesigner.WinForm {
    public class DesignComboBox : DesignComboBoxBase, IWinFormElement {
        protected DockStyle intDockStyle = DockStyle.None;

        public Control CreateControl() {
            ComboBox d = new ComboBox();
            // Items are copied only when the list has entries, so an empty list adds nothing to
            // the control.
            if(myListItems.Count > 0) d.Items.AddRange(myListItems.Texts);
            d.Name = strID;
            d.Text = strText;
            d.DropDownStyle = intDropdownStyle;
            d.ForeColor = this.TextColor;
            d.BackColor = this.BackColor;
            d.Bounds = myBounds;
            d.Enabled = this.Enable;
            d.Dock = this.DockStyle;
            return d;
        }

        public override bool LoadProperties(IPropertyPackage Loader) {
            // The drop-down style changes only when the package marks the key as modified. The
            // dock style below is read every time and falls back to None.
            if (Loader.HasModified("dropdownstyle"))
                intDropdownStyle = (ComboBoxStyle)Loader.GetEnum("dropdownstyle", ComboBoxStyle.DropDown);
            intDockStyle = (DockStyle)Loader.GetEnum("dockstyle", DockStyle.None);
            // The base result becomes this method's result, so a base failure is reported to the
            // caller.
            return base.LoadProperties(Loader);
        }

        public override bool SaveProperties(IPropertyPackage Saver) {
            Saver.SetEnum("dropdownstyle", intDropdownStyle, ComboBoxStyle.DropDown);
            Saver.SetEnum("dockstyle", intDockStyle, DockStyle.None);
            return base.SaveProperties(Saver);
        }

        public override string TagName { get { return "combobox"; } }

        public DockStyle DockStyle {
            get { return intDockStyle; }
            set { intDockStyle = value; }
        }

        public override bool InitDesignProperty() {
            int iNum = (myOwnerDocument as WinFormDesignDocument).GetControlCount(this);
            // The ID uses a lowercase prefix. For example, a count of 4 gives "combobox4".
            strID = "combobox" + iNum;
            strText = "下拉列表" + iNum;
            return true;
        }
    }
}
