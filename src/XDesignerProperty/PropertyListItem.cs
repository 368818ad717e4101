using System;
using System.Drawing;

namespace XDesignerProperty {
    // one property: its key, its value (typed, or the text read from XML) and whether it was modified
    public class PropertyListItem {
        public string Name;
        public object Value;
        public bool Modified;
        public object OwnerObject { get; set; }
        public virtual string ValueText {
            get {
                if (Value is Color) {
                    Color c = (Color)Value;
                    return c.IsKnownColor ? c.Name : "#" + (c.ToArgb() & 0xFFFFFF).ToString("X6");
                }
                return Convert.ToString(Value);
            }
        }
    }
}
