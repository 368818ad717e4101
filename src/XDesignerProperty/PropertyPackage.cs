/*
 * Stores named values as a flat list of items and serves both directions. Elements save through
 * the typed setters and load through the typed getters. The getters accept either a typed value or
 * the string text ReadXML stores. Lookups are linear by name, and only modified items count for
 * HasModified and HasReadValue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace XDesignerProperty {
    // the properties of one element, for the property list and for XML files
    public class PropertyPackage : IPropertyPackage {
        public List<PropertyListItem> Items = new List<PropertyListItem>();
        public object OwnerObject;
        public bool FromUI { get; set; }
        // write values equal to their default too
        public bool AllValues;
        public bool HasReadValue { get; set; }
        public bool SetFlag { get; set; }

        /// <summary>
        /// Null for an unknown name; with duplicate names the first wins.
        /// </summary>
        public PropertyListItem this[string strName] { get { return Items.Find(i => i.Name == strName); } }
        public bool HasModified(string strName) { PropertyListItem item = this[strName]; return item != null && item.Modified; }
        public bool HasModified() { return Items.Exists(i => i.Modified); }

        object Read(string strName) {
            PropertyListItem item = this[strName];
            if (item == null) return null;
            // Only a modified item sets HasReadValue, and nothing here resets it.
            if (item.Modified) HasReadValue = true;
            return item.Value;
        }
        void Write(string strName, object Value, object DefaultValue) {
            SetFlag = true;
            PropertyListItem item = this[strName];
            if (item == null) {
                // A new value equal to its default is dropped unless AllValues is set, while an
                // existing item is always overwritten. SetInteger("width", 0, 0) adds nothing to a
                // package without AllValues.
                if (!AllValues && Equals(Value, DefaultValue)) return;
                // Booleans get PropertyBooleanItem so their text follows CompressXML.
                item = Value is bool ? new PropertyBooleanItem() : new PropertyListItem();
                item.Name = strName; item.OwnerObject = OwnerObject;
                Items.Add(item);
            }
            item.Value = Value;
        }
        public string GetString(string strName) { return Convert.ToString(Read(strName)); }
        /// <summary>
        /// Null is stored as an empty string, and with a null default the value is always written.
        /// </summary>
        public void SetString(string strName, string strValue) { Write(strName, strValue ?? "", null); }
        public Color GetColor(string strName, Color DefaultValue) {
            object v = Read(strName);
            // Text is parsed as an HTML color, which covers the known names and #RRGGBB that
            // ValueText writes.
            if (v is string) return ColorTranslator.FromHtml((string)v);
            return v is Color ? (Color)v : DefaultValue;
        }
        public void SetColor(string strName, Color Value, Color DefaultValue) { Write(strName, Value, DefaultValue); }
        public bool GetBoolean(string strName, bool DefaultValue) {
            object v = Read(strName);
            // Text is true when it is 1 or, ignoring case, true; any other text gives false, not
            // the default.
            if (v is string) return (string)v == "1" || string.Compare((string)v, "true", true) == 0;
            return v is bool ? (bool)v : DefaultValue;
        }
        public void SetBoolean(string strName, bool Value, bool DefaultValue) { Write(strName, Value, DefaultValue); }
        public int GetInteger(string strName, int DefaultValue) {
            object v = Read(strName);
            // Converts a stored int or its XML text; text that is not a number throws a
            // FormatException.
            return v == null ? DefaultValue : Convert.ToInt32(v);
        }
        public void SetInteger(string strName, int Value, int DefaultValue) { Write(strName, Value, DefaultValue); }
        public Enum GetEnum(string strName, Enum DefaultValue) {
            object v = Read(strName);
            // Parsing ignores case and uses the default's enum type, so the default must not be
            // null when the value is text.
            if (v is string) return (Enum)Enum.Parse(DefaultValue.GetType(), (string)v, true);
            return v as Enum ?? DefaultValue;
        }
        public void SetEnum(string strName, Enum Value, Enum DefaultValue) { Write(strName, Value, DefaultValue); }
        // XML: every attribute is a modified value, every value an attribute
        public void ReadXML(XmlElement element) {
            // Items are appended, not merged, and each is marked modified so loaders take them.
            foreach (XmlAttribute attr in element.Attributes)
                Items.Add(new PropertyListItem { Name = attr.Name, Value = attr.Value, Modified = true, OwnerObject = OwnerObject });
        }
        public void WriteXML(XmlElement element) {
            // Writes each item's ValueText, so colors become names or #RRGGBB and booleans follow
            // CompressXML.
            foreach (PropertyListItem item in Items) element.SetAttribute(item.Name, item.ValueText);
        }
    }
}
