/*
 * Base of every design element. It links an element to its document and its parent container, and
 * writes its properties as XML attributes through a property package. Drawing goes from DrawTo to
 * the overridable CustomDraw using AbsBounds. Repaint, resize and scroll requests go through the
 * owner document and do nothing while no document is set.
 */
using System.Drawing;
using System.Xml;
using XDesignerProperty;

namespace XDesignerDom {
    // an element of the design document
    public class DesignElement {
        protected DesignDocument myOwnerDocument;
        protected DesignElementContainer myParent;
        public DesignDocument OwnerDocument { get { return myOwnerDocument; } set { myOwnerDocument = value; } }
        public DesignElementContainer Parent { get { return myParent; } set { myParent = value; } }
        public virtual string TagName { get { return "element"; } }
        public virtual bool LoadProperties(IPropertyPackage Loader) { return true; }
        public virtual bool SaveProperties(IPropertyPackage Saver) { return true; }
        public virtual bool InitDesignProperty() { return true; }
        // the properties as attributes; every value when the document asks for XSLT
        public virtual bool ToXML(XmlElement RootElement) {
            // AllValues is set when the document asks for XSLT output. Without a document it stays
            // false.
            PropertyPackage p = new PropertyPackage { AllValues = myOwnerDocument != null && myOwnerDocument.ForXSLTFlag };
            SaveProperties(p);
            p.WriteXML(RootElement);
            return true;
        }
        // bounds in document coordinates
        public virtual Rectangle AbsBounds { get { return Rectangle.Empty; } }
        public virtual bool HitTest(Point p) { return AbsBounds.Contains(p); }
        protected virtual void CustomDraw(DesignPaintEventArgs e) { }
        /// <summary>
        /// AbsBounds becomes the view bounds that CustomDraw paints into.
        /// </summary>
        public void DrawTo(Graphics g) { CustomDraw(new DesignPaintEventArgs(g, AbsBounds)); }
        public void Invalidate() { if (myOwnerDocument != null) myOwnerDocument.InvalidateElement(this); }
        // re-lays a container and fits the document around its elements
        public void RefreshSize() {
            // A container is laid out first, so the document fits its bounds to the new positions.
            if (this is DesignElementContainer) ((DesignElementContainer)this).ExecuteLayout();
            if (myOwnerDocument != null) myOwnerDocument.FixBounds(false);
        }
        public void ScrollToView() { if (myOwnerDocument != null && myOwnerDocument.myView != null) myOwnerDocument.myView.ScrollToView(AbsBounds); }
        public virtual string LabelText { get { return TagName; } }
        /// <summary>
        /// Walks up from the given element through its parents. This is true when this element is
        /// that element or one of its ancestors, and false for null.
        /// </summary>
        public bool EqualsOrContains(DesignElement element) {
            for (; element != null; element = element.Parent) if (element == this) return true;
            return false;
        }
    }
}
