using System.Collections.Generic;

namespace XDesignerDom.ControlBase {
    // the items of a list or combo box, saved as one comma separated value
    public class DesignListItems : List<string> {
        public object[] Texts { get { return ToArray(); } }
        public string Value {
            get { return string.Join(",", this); }
            set { Clear(); if (value.Length > 0) AddRange(value.Split(',')); }
        }
    }
}
