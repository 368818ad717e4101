/*
 * Link element for the WinForms designer that differs from its base only by returning the "link"
 * tag name.
 */
using System.Windows.Forms;
using XDesignerDom;
using XDesignerDom.ControlBase;

namespace XDesigner.WinForm {
    public class DesignFormLink : DesignLinkElement {
        public override string TagName { get { return "link"; } }
    }
}
