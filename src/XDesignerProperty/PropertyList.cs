/*
 * Builds a property editor for one object. SetObject has the element save its properties into a
 * fresh package, then adds a label and a typed editor per item to the bound control. An edit
 * stores the value, marks the item modified, sets the document's Modified flag and raises
 * ValueChanged, so a handler can find the edited value with HasModified; the marks are then
 * cleared. Refresh copies values into the editors with edits suppressed, so filling them never
 * counts as a change.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using XDesignerDom;

namespace XDesignerProperty {
    // rows of name and editor in the bound control, one per property of the selected element
    public class PropertyList {
        protected Control myBindControl;
        protected NameValueCollection myNames = new NameValueCollection();
        protected List<Control> myEditors = new List<Control>();
        protected bool bolUpdating;
        /// <summary>
        /// AllValues makes the element write every property, even ones at their default.
        /// </summary>
        public PropertyPackage Items { get; private set; } = new PropertyPackage { FromUI = true, AllValues = true };
        public event PropertyListItemHandler ValueChanged;
        public Control BindControl {
            set { myBindControl = value; myBindControl.Resize += (s, e) => RefreshSize(); }
        }
        public void AddStringConvert(NameValueCollection table) { if (table != null) myNames.Add(table); }
        /// <summary>
        /// A key with no entry shows as is; if two added tables name the same key, the collection
        /// joins their names with commas.
        /// </summary>
        public string GetDisplayName(string strName) { return myNames[strName] ?? strName; }

        public void SetObject(object obj) {
            Items = new PropertyPackage { FromUI = true, AllValues = true, OwnerObject = obj };
            // A non-element object gets an empty package and so no rows.
            if (obj is DesignElement) ((DesignElement)obj).SaveProperties(Items);
            // Cleared after the save, so it reports only writes made after loading.
            Items.SetFlag = false;
            if (myBindControl == null) return;
            // Disposing a control removes it from its parent, so the loop ends when none are left;
            // layout is suspended while rows are rebuilt.
            myBindControl.SuspendLayout();
            while (myBindControl.Controls.Count > 0) myBindControl.Controls[0].Dispose();
            myEditors.Clear();
            // Rows are 24 pixels apart, with the label at x 2 and the editor at x 82: the third
            // row's editor sits at y 50.
            int y = 2;
            foreach (PropertyListItem item in Items.Items) {
                myBindControl.Controls.Add(new Label { Text = GetDisplayName(item.Name), Location = new Point(2, y + 3), Size = new Size(78, 18) });
                Control editor = CreateEditor(item);
                editor.Location = new Point(82, y);
                myBindControl.Controls.Add(editor);
                myEditors.Add(editor);
                y += 24;
            }
            RefreshSize();
            // Values go in only after every editor exists, with bolUpdating on, so their change
            // events are not taken as edits.
            Refresh();
            myBindControl.ResumeLayout();
        }

        Control CreateEditor(PropertyListItem item) {
            object v = item.Value;
            Control editor;
            // The editor follows the runtime type of the current value. bool, int, Enum and Color
            // get typed editors; anything else, including text read from XML, gets a TextBox.
            if (v is bool) {
                CheckBox chk = new CheckBox();
                chk.CheckedChanged += (s, e) => ChangeValue(item, chk.Checked);
                editor = chk;
            } else if (v is int) {
                // Refresh assigns the value directly, so it must lie in -100000..100000 or
                // NumericUpDown throws.
                NumericUpDown num = new NumericUpDown { Minimum = -100000, Maximum = 100000 };
                num.ValueChanged += (s, e) => ChangeValue(item, (int)num.Value);
                editor = num;
            } else if (v is Enum) {
                ComboBox cbo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                // The list holds the enum's names, and Refresh selects the value's ToString among
                // them.
                cbo.Items.AddRange(Enum.GetNames(v.GetType()));
                cbo.SelectedIndexChanged += (s, e) => ChangeValue(item, Enum.Parse(v.GetType(), (string)cbo.SelectedItem));
                editor = cbo;
            } else if (v is Color) {
                Button btn = new Button { FlatStyle = FlatStyle.Flat };
                // Opens at the current color; on OK the new color is applied, and Refresh repaints
                // the button with it as its back color.
                btn.Click += (s, e) => {
                    using (ColorDialog dlg = new ColorDialog { Color = (Color)item.Value })
                        if (dlg.ShowDialog() == DialogResult.OK) { ChangeValue(item, dlg.Color); Refresh(); }
                };
                editor = btn;
            } else {
                TextBox txt = new TextBox();
                // Text is committed on leaving the box or on Enter, and only when it differs from
                // the item's text, so an unchanged box makes no edit.
                txt.Validated += (s, e) => { if (txt.Text != item.ValueText) ChangeValue(item, txt.Text); };
                txt.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && txt.Text != item.ValueText) ChangeValue(item, txt.Text); };
                editor = txt;
            }
            // Refresh finds each editor's item through this Tag.
            editor.Tag = item;
            return editor;
        }

        // an edit: the value is marked modified while ValueChanged runs
        public void ChangeValue(PropertyListItem item, object Value) {
            // Ignored while Refresh fills the editors.
            if (bolUpdating) return;
            item.Value = Value;
            item.Modified = true;
            DesignElement element = Items.OwnerObject as DesignElement;
            if (element != null && element.OwnerDocument != null) element.OwnerDocument.Modified = true;
            if (ValueChanged != null) ValueChanged(this, item);
            // Clearing every mark means the next edit starts with none set.
            foreach (PropertyListItem i in Items.Items) i.Modified = false;
        }

        public void Refresh() {
            bolUpdating = true;
            foreach (Control editor in myEditors) {
                PropertyListItem item = (PropertyListItem)editor.Tag;
                if (editor is CheckBox) ((CheckBox)editor).Checked = (bool)item.Value;
                else if (editor is NumericUpDown) ((NumericUpDown)editor).Value = (int)item.Value;
                else if (editor is ComboBox) ((ComboBox)editor).SelectedItem = item.Value.ToString();
                else {
                    // Text boxes and color buttons both land here: each shows ValueText, and a
                    // color also becomes the back color.
                    editor.Text = item.ValueText;
                    if (item.Value is Color) editor.BackColor = (Color)item.Value;
                }
            }
            bolUpdating = false;
        }

        public void RefreshSize() {
            if (myBindControl == null) return;
            // Editors take the width after the 82-pixel label column and margins, never below 40:
            // a 300-wide control gives 196.
            foreach (Control editor in myEditors) editor.Width = Math.Max(40, myBindControl.ClientSize.Width - 104);
        }
    }
}
